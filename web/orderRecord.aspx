<%@ Page Language="C#" AutoEventWireup="false" Inherits="solneren.orderRecord" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8" /><title>我的餐车</title></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:DataGrid id="DataGrid1" runat="server" AutoGenerateColumns="False">
<Columns>
<asp:BoundColumn DataField="veg_name" HeaderText="菜名"></asp:BoundColumn>
<asp:BoundColumn DataField="veg_price" HeaderText="价格"></asp:BoundColumn>
<asp:TemplateColumn HeaderText="食客账户"><ItemTemplate><%# Server.HtmlEncode(DataBinder.Eval(Container.DataItem,"user_name").ToString()) %></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
<a href="./buyRecord.aspx">修改餐车</a>
</form>
</body>
</html>
