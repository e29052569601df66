<%@ Control Language="C#" AutoEventWireup="false" Inherits="solneren.ranking" %>
<table>
<tr><td colspan="3"><a href="./index.aspx?action=ranking">积分排行</a></td></tr>
<asp:Repeater id="Repeater1" runat="server"><ItemTemplate>
<tr><td><%# ranking_num() %></td><td><%# temp_fun1(DataBinder.Eval(Container.DataItem,"username").ToString()) %></td><td><%# DataBinder.Eval(Container.DataItem,"u_cent") %></td></tr>
</ItemTemplate></asp:Repeater>
</table>
