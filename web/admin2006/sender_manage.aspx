<%@ Page Language="C#" AutoEventWireup="false" Inherits="solneren.admin2006.sender_manage" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8" /><title>送餐员管理</title></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:Panel id="Panel1" runat="server" Visible="False">分店: <asp:DropDownList id="DropDownList1" runat="server" AutoPostBack="True"></asp:DropDownList></asp:Panel>
<p>送餐员: <asp:TextBox id="TextBox2" runat="server"></asp:TextBox> <asp:Button id="Button2" runat="server" Text="查找"></asp:Button></p>
<asp:DataGrid id="DataGrid1" runat="server" AutoGenerateColumns="False" DataKeyField="id" AllowPaging="True">
<Columns>
<asp:BoundColumn DataField="id" HeaderText="编号" ReadOnly="True"></asp:BoundColumn>
<asp:BoundColumn DataField="sender_name" HeaderText="送餐员"></asp:BoundColumn>
<asp:BoundColumn DataField="true_name" HeaderText="真实姓名"></asp:BoundColumn>
<asp:BoundColumn DataField="store_name" HeaderText="分店" ReadOnly="True"></asp:BoundColumn>
<asp:EditCommandColumn EditText="编辑" UpdateText="更新" CancelText="取消"></asp:EditCommandColumn>
<asp:ButtonColumn CommandName="Delete" Text="删除"></asp:ButtonColumn>
</Columns>
</asp:DataGrid>
<p>添加送餐员: <asp:TextBox id="TextBox1" runat="server"></asp:TextBox> 真实姓名: <asp:TextBox id="TextBox3" runat="server"></asp:TextBox>
<asp:Button id="Button1" runat="server" Text="添加"></asp:Button></p>
</form>
</body>
</html>
