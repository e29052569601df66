<%@ Control Language="C#" AutoEventWireup="false" Inherits="solneren.edit_order" %>
<table>
<tr><td>订单号</td><td>下单时间</td><td>金额</td><td>送达时间</td><td>分店</td><td>付费方式</td><td>状态</td></tr>
<asp:Repeater id="Repeater1" runat="server"><ItemTemplate>
<tr><td><%# DataBinder.Eval(Container.DataItem,"ord_num") %></td><td><%# DataBinder.Eval(Container.DataItem,"ord_time") %></td>
<td><%# DataBinder.Eval(Container.DataItem,"veg_price") %></td><td><%# DataBinder.Eval(Container.DataItem,"arr_time") %></td>
<td><%# DataBinder.Eval(Container.DataItem,"shop_id") %></td><td><%# DataBinder.Eval(Container.DataItem,"pay_lei") %></td>
<td><%# state_fun(DataBinder.Eval(Container.DataItem,"ord_state").ToString(),DataBinder.Eval(Container.DataItem,"ord_num").ToString()) %></td></tr>
</ItemTemplate></asp:Repeater>
</table>
