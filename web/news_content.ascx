<%@ Control Language="C#" AutoEventWireup="false" Inherits="solneren.news_content" %>
<asp:PlaceHolder id="PlaceHolder2" runat="server"></asp:PlaceHolder>
<asp:Repeater id="Repeater1" runat="server">
<ItemTemplate>
<h3><%# DataBinder.Eval(Container.DataItem,"news_name") %></h3>
<p><%# DataBinder.Eval(Container.DataItem,"news_zz") %> <%# DataBinder.Eval(Container.DataItem,"news_time") %></p>
<div><%# DataBinder.Eval(Container.DataItem,"news_content") %></div>
<p>上一篇：<%# pre_fun(DataBinder.Eval(Container.DataItem,"id").ToString(),-1) %><br />
下一篇：<%# pre_fun(DataBinder.Eval(Container.DataItem,"id").ToString(),1) %></p>
</ItemTemplate>
</asp:Repeater>
<asp:PlaceHolder id="PlaceHolder1" runat="server"></asp:PlaceHolder>
