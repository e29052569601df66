<%@ Page Language="C#" AutoEventWireup="false" Inherits="solneren.admin2006.store_manager" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8" /><title>分店订单管理员</title></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:Panel id="Panel1" runat="server" Visible="False">分店: <asp:DropDownList id="DropDownList1" runat="server" AutoPostBack="True"></asp:DropDownList></asp:Panel>
<p>管理员: <asp:TextBox id="TextBox2" runat="server"></asp:TextBox> <asp:Button id="Button2" runat="server" Text="查找"></asp:Button></p>
<asp:DataGrid id="DataGrid1" runat="server" AutoGenerateColumns="False" DataKeyField="id" AllowPaging="True">
<Columns>
<asp:BoundColumn DataField="admin_name" HeaderText="管理员" ReadOnly="True"></asp:BoundColumn>
<asp:BoundColumn DataField="admin_limit" HeaderText="分店" ReadOnly="True"></asp:BoundColumn>
<asp:TemplateColumn HeaderText="新密码">
<ItemTemplate>******</ItemTemplate>
<EditItemTemplate><asp:TextBox id="TextBox1" runat="server"></asp:TextBox></EditItemTemplate>
</asp:TemplateColumn>
<asp:EditCommandColumn EditText="编辑" UpdateText="更新" CancelText="取消"></asp:EditCommandColumn>
<asp:ButtonColumn CommandName="Delete" Text="删除"></asp:ButtonColumn>
</Columns>
</asp:DataGrid>
<p>添加管理员: <asp:TextBox id="TextBox3" runat="server"></asp:TextBox> 密码: <asp:TextBox id="TextBox4" runat="server" TextMode="Password"></asp:TextBox>
<asp:Button id="Button1" runat="server" Text="添加"></asp:Button></p>
</form>
</body>
</html>
