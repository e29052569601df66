<%@ Control Language="C#" AutoEventWireup="false" Inherits="solneren.page_end" %>
<asp:Repeater id="Repeater1" runat="server"><ItemTemplate>
<p><a href="./about.aspx">公司简介</a> | <a href="./about.aspx?lei=about">联系我们</a> | <a href="./tiao.aspx">服务条款</a></p>
<p><a href="<%# DataBinder.Eval(Container.DataItem,"web_url") %>"><%# DataBinder.Eval(Container.DataItem,"web_name") %></a> 订餐电话: <%# DataBinder.Eval(Container.DataItem,"deliver_tel1") %> <%# DataBinder.Eval(Container.DataItem,"deliver_tel2") %></p>
</ItemTemplate></asp:Repeater>
