<%@ Page Language="C#" AutoEventWireup="false" Inherits="solneren.admin2006.user_manage" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8" /><title>会员管理</title></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:Panel id="Panel1" runat="server" Visible="False">分店: <asp:DropDownList id="DropDownList1" runat="server" AutoPostBack="True"></asp:DropDownList></asp:Panel>
<p>用户名: <asp:TextBox id="TextBox1" runat="server"></asp:TextBox> <asp:Button id="Button1" runat="server" Text="查找"></asp:Button>
真实姓名: <asp:TextBox id="TextBox2" runat="server"></asp:TextBox> <asp:Button id="Button2" runat="server" Text="查找"></asp:Button></p>
<asp:DataGrid id="DataGrid1" runat="server" AutoGenerateColumns="False" DataKeyField="id" AllowPaging="True">
<Columns>
<asp:TemplateColumn HeaderText="用户名">
<ItemTemplate><asp:HyperLink id="HyperLink1" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"username") %>' NavigateUrl='<%# "./userIfo.aspx?userid="+Server.UrlEncode(DataBinder.Eval(Container.DataItem,"username").ToString()) %>'></asp:HyperLink></ItemTemplate>
</asp:TemplateColumn>
<asp:BoundColumn DataField="u_intrue" HeaderText="真实姓名" ReadOnly="True"></asp:BoundColumn>
<asp:BoundColumn DataField="u_tel" HeaderText="电话" ReadOnly="True"></asp:BoundColumn>
<asp:BoundColumn DataField="u_add" HeaderText="地址" ReadOnly="True"></asp:BoundColumn>
<asp:BoundColumn DataField="store_name" HeaderText="分店" ReadOnly="True"></asp:BoundColumn>
<asp:TemplateColumn HeaderText="餐币">
<ItemTemplate><%# DataBinder.Eval(Container.DataItem,"u_money") %></ItemTemplate>
<EditItemTemplate><asp:TextBox id="TextBox3" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"u_money") %>'></asp:TextBox></EditItemTemplate>
</asp:TemplateColumn>
<asp:TemplateColumn HeaderText="积分">
<ItemTemplate><%# DataBinder.Eval(Container.DataItem,"u_cent") %></ItemTemplate>
<EditItemTemplate><asp:TextBox id="TextBox4" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"u_cent") %>'></asp:TextBox></EditItemTemplate>
</asp:TemplateColumn>
<asp:EditCommandColumn EditText="编辑" UpdateText="更新" CancelText="取消"></asp:EditCommandColumn>
<asp:ButtonColumn CommandName="Delete" Text="删除"></asp:ButtonColumn>
</Columns>
</asp:DataGrid>
</form>
</body>
</html>
