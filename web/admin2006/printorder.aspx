<%@ Page Language="C#" AutoEventWireup="false" Inherits="solneren.admin2006.printorder" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8" /><title>送餐单</title>
<script type="text/javascript">
function printit(){ window.print(); }
function printpreview(){ }
</script>
</head>
<body>
<asp:Repeater id="Repeater1" runat="server">
<ItemTemplate>
顾客：<%# DataBinder.Eval(Container.DataItem,"username") %>
真名：<%# DataBinder.Eval(Container.DataItem,"u_intrue") %>
电话：<%# DataBinder.Eval(Container.DataItem,"u_tel") %>
地址：<%# DataBinder.Eval(Container.DataItem,"u_city") %><%# DataBinder.Eval(Container.DataItem,"u_road") %><%# DataBinder.Eval(Container.DataItem,"u_add") %><br />
</ItemTemplate>
</asp:Repeater>
<asp:Repeater id="Repeater2" runat="server">
<ItemTemplate>
订单号：<%# DataBinder.Eval(Container.DataItem,"ord_num") %>
分店：<%# DataBinder.Eval(Container.DataItem,"shop_id") %>
送餐地址：<%# DataBinder.Eval(Container.DataItem,"user_add") %>
送达时间：<%# DataBinder.Eval(Container.DataItem,"arr_time") %>
送餐员：<%# DataBinder.Eval(Container.DataItem,"sender_name") %>
下单时间：<%# DataBinder.Eval(Container.DataItem,"ord_time") %><br />
<%# order_userFUN(DataBinder.Eval(Container.DataItem,"ord_num").ToString()) %>
合计：<%# DataBinder.Eval(Container.DataItem,"veg_price") %>
付款方式：<%# DataBinder.Eval(Container.DataItem,"pay_lei") %>
</ItemTemplate>
</asp:Repeater>
<%= action_str3() %>
</body>
</html>
