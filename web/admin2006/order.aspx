<%@ Page Language="C#" AutoEventWireup="false" Inherits="solneren.admin2006.order" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8" /><title>订单</title>
<script type="text/javascript">
function MM_jumpMenu1(targ,selObj,restore){
eval(targ+".location='"+selObj.options[selObj.selectedIndex].value+"'");
if (restore) selObj.selectedIndex=0;
}
</script>
</head>
<body>
<asp:DropDownList id="DropDownList1" runat="server" Visible="false"></asp:DropDownList>
<table border="1" cellspacing="0" cellpadding="2" width="100%">
<tr><td>订单号</td><td>用户名</td><td>分店</td><td>送餐地址</td><td>送达时间</td><td>金额</td><td>付款方式</td><td>下单时间</td><td>状态</td><td>送餐员</td><td>操作</td></tr>
<asp:Repeater id="Repeater1" runat="server">
<ItemTemplate>
<tr>
<td><a href="./allOrder.aspx?ord_num=<%# DataBinder.Eval(Container.DataItem,"ord_num") %>" target="_blank"><%# DataBinder.Eval(Container.DataItem,"ord_num") %></a></td>
<td><%# DataBinder.Eval(Container.DataItem,"userid") %></td>
<td><%# DataBinder.Eval(Container.DataItem,"shop_id") %></td>
<td><%# DataBinder.Eval(Container.DataItem,"user_add") %></td>
<td><%# DataBinder.Eval(Container.DataItem,"arr_time") %></td>
<td><%# DataBinder.Eval(Container.DataItem,"veg_price") %></td>
<td><%# DataBinder.Eval(Container.DataItem,"pay_lei") %></td>
<td><%# get_time((DateTime)DataBinder.Eval(Container.DataItem,"ord_time")) %></td>
<td <%# colorFUN(DataBinder.Eval(Container.DataItem,"ord_state").ToString()) %>><select name="ord_state" onChange="MM_jumpMenu1('this',this,0)">
<option <%# orderState(DataBinder.Eval(Container.DataItem,"id").ToString(),"1",DataBinder.Eval(Container.DataItem,"ord_state").ToString()) %>>排队中</option>
<option <%# orderState(DataBinder.Eval(Container.DataItem,"id").ToString(),"2",DataBinder.Eval(Container.DataItem,"ord_state").ToString()) %>>已安排</option>
<option <%# orderState(DataBinder.Eval(Container.DataItem,"id").ToString(),"3",DataBinder.Eval(Container.DataItem,"ord_state").ToString()) %>>完成</option>
<option <%# orderState(DataBinder.Eval(Container.DataItem,"id").ToString(),"4",DataBinder.Eval(Container.DataItem,"ord_state").ToString()) %>>取消</option>
</select></td>
<td><%# sender_fun(DataBinder.Eval(Container.DataItem,"shop_id").ToString(),DataBinder.Eval(Container.DataItem,"id").ToString(),DataBinder.Eval(Container.DataItem,"sender_name").ToString()) %></td>
<td><a href="./printorder.aspx?username=<%# DataBinder.Eval(Container.DataItem,"userid") %>&order_num=<%# DataBinder.Eval(Container.DataItem,"ord_num") %>&action_str=1" target="_blank">打印</a>
<a href="./order.aspx?action=del&ord_num=<%# del_fun(DataBinder.Eval(Container.DataItem,"ord_num").ToString()) %>" onclick="return confirm('您确定要删除此订单吗？');">删除</a></td>
</tr>
</ItemTemplate>
</asp:Repeater>
</table>
</body>
</html>
