<%@ Control Language="C#" AutoEventWireup="false" Inherits="solneren.lei_56" %>
<asp:PlaceHolder id="PlaceHolder1" runat="server"></asp:PlaceHolder><h3>搜索结果</h3>
<table>
<asp:Repeater id="Repeater1" runat="server"><ItemTemplate>
<tr><td><a href="./<%# DataBinder.Eval(Container.DataItem,"news_lei").ToString()=="指南" ? "orderzn" : "news" %>.aspx?id=<%# DataBinder.Eval(Container.DataItem,"id") %>"><%# temp_fun1(DataBinder.Eval(Container.DataItem,"news_name").ToString(),40) %></a><%# temp_fun2((DateTime)DataBinder.Eval(Container.DataItem,"news_time")) %></td></tr>
</ItemTemplate></asp:Repeater>
</table>
