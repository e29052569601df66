<%@ Page Language="C#" AutoEventWireup="false" Inherits="solneren.admin2006.statistics1" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8" /><title>销售统计</title></head>
<body>
<form id="Form1" method="post" runat="server">
年份: <asp:DropDownList id="DropDownList1" runat="server" AutoPostBack="True"></asp:DropDownList>
分店: <asp:DropDownList id="DropDownList2" runat="server" AutoPostBack="True"></asp:DropDownList>
<asp:Repeater id="Repeater1" runat="server">
<ItemTemplate><br /><%# iframeFUN() %></ItemTemplate>
</asp:Repeater>
</form>
</body>
</html>
