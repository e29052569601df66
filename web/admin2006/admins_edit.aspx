<%@ Page Language="C#" AutoEventWireup="false" Inherits="solneren.admin2006.admins_edit" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8" /><title>管理员管理</title></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:DataGrid id="DataGrid1" runat="server" AutoGenerateColumns="False" DataKeyField="id">
<Columns>
<asp:BoundColumn DataField="id" HeaderText="编号" ReadOnly="True"></asp:BoundColumn>
<asp:BoundColumn DataField="admin_name" HeaderText="管理员" ReadOnly="True"></asp:BoundColumn>
<asp:TemplateColumn HeaderText="新密码">
<ItemTemplate>******</ItemTemplate>
<EditItemTemplate><asp:TextBox id="TextBox1" runat="server"></asp:TextBox></EditItemTemplate>
</asp:TemplateColumn>
<asp:TemplateColumn HeaderText="分店或职务">
<ItemTemplate><%# DataBinder.Eval(Container.DataItem,"admin_limit") %></ItemTemplate>
<EditItemTemplate><asp:DropDownList id="DropDownList1" runat="server" DataSource='<%# rong_fun(DataBinder.Eval(Container.DataItem,"admin_limit").ToString()) %>'></asp:DropDownList></EditItemTemplate>
</asp:TemplateColumn>
<asp:EditCommandColumn EditText="编辑" UpdateText="更新" CancelText="取消"></asp:EditCommandColumn>
<asp:ButtonColumn CommandName="Delete" Text="删除"></asp:ButtonColumn>
</Columns>
</asp:DataGrid>
</form>
</body>
</html>
