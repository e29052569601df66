<%@ Page Language="C#" AutoEventWireup="false" Inherits="solneren.admin2006.allOrder" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8" /><title>订单明细</title></head>
<body>
<asp:Repeater id="Repeater2" runat="server">
<ItemTemplate>
订单号：<%# DataBinder.Eval(Container.DataItem,"ord_num") %>
用户名：<%# DataBinder.Eval(Container.DataItem,"userid") %>
分店：<%# DataBinder.Eval(Container.DataItem,"shop_id") %>
送餐地址：<%# DataBinder.Eval(Container.DataItem,"user_add") %>
送达时间：<%# DataBinder.Eval(Container.DataItem,"arr_time") %>
合计：<%# DataBinder.Eval(Container.DataItem,"veg_price") %>
付款方式：<%# DataBinder.Eval(Container.DataItem,"pay_lei") %>
送餐员：<%# DataBinder.Eval(Container.DataItem,"sender_name") %><br />
</ItemTemplate>
</asp:Repeater>
<table border="1" cellspacing="0" cellpadding="2">
<tr><td>订餐者</td><td>菜名</td><td>价格</td></tr>
<asp:Repeater id="Repeater1" runat="server">
<ItemTemplate>
<tr><td><%# Server.HtmlEncode(DataBinder.Eval(Container.DataItem,"user_name").ToString()) %></td><td><%# DataBinder.Eval(Container.DataItem,"veg_name") %></td><td><%# DataBinder.Eval(Container.DataItem,"veg_price") %></td></tr>
</ItemTemplate>
</asp:Repeater>
</table>
</body>
</html>
