<%@ Control Language="C#" AutoEventWireup="false" Inherits="solneren.server_dir" %>
<asp:Repeater id="Repeater1" runat="server"><ItemTemplate>
<table>
<tr><td>服务指南</td></tr>
<tr><td>订餐时间: 上午<%# DataBinder.Eval(Container.DataItem,"am_time") %> 下午<%# DataBinder.Eval(Container.DataItem,"pm_time") %></td></tr>
<tr><td>送餐时间: 上午<%# DataBinder.Eval(Container.DataItem,"deliver_time_am") %> 下午<%# DataBinder.Eval(Container.DataItem,"deliver_time_pm") %></td></tr>
<tr><td>订餐电话: <%# DataBinder.Eval(Container.DataItem,"deliver_tel1") %> <%# DataBinder.Eval(Container.DataItem,"deliver_tel2") %></td></tr>
<tr><td>公告: <%# DataBinder.Eval(Container.DataItem,"gonggao_title") %></td></tr>
<tr><td><%# temp_fun1(DataBinder.Eval(Container.DataItem,"gonggao").ToString()) %></td></tr>
</table>
</ItemTemplate></asp:Repeater>
