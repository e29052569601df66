<%@ Control Language="C#" AutoEventWireup="false" Inherits="solneren.news_list" %>
<table>
<tr><td><a href="./news.aspx">新闻动态</a></td></tr>
<asp:Repeater id="Repeater1" runat="server"><ItemTemplate>
<tr><td><a href="./news.aspx?id=<%# DataBinder.Eval(Container.DataItem,"id") %>"><%# temp_fun1(DataBinder.Eval(Container.DataItem,"news_name").ToString(),24) %></a><%# temp_fun2((DateTime)DataBinder.Eval(Container.DataItem,"news_time")) %></td></tr>
</ItemTemplate></asp:Repeater>
</table>
