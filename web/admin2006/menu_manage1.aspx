<%@ Page Language="C#" AutoEventWireup="false" Inherits="solneren.admin2006.menu_manage1" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8" /><title>所有菜单</title></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:DataGrid id="DataGrid1" runat="server" AutoGenerateColumns="False" DataKeyField="id" AllowSorting="True" AllowPaging="True" PageSize="20">
<Columns>
<asp:BoundColumn DataField="veg_name" HeaderText="菜名" SortExpression="veg_name"></asp:BoundColumn>
<asp:BoundColumn DataField="veg_price" HeaderText="价格" SortExpression="veg_price"></asp:BoundColumn>
<asp:BoundColumn DataField="id" HeaderText="编号" SortExpression="id"></asp:BoundColumn>
<asp:BoundColumn DataField="veg_lei" HeaderText="类别" SortExpression="veg_lei" ReadOnly="True"></asp:BoundColumn>
<asp:EditCommandColumn EditText="编辑" UpdateText="更新" CancelText="取消"></asp:EditCommandColumn>
<asp:ButtonColumn CommandName="Delete" Text="删除"></asp:ButtonColumn>
</Columns>
</asp:DataGrid>
</form>
</body>
</html>
