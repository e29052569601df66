<%@ Control Language="C#" AutoEventWireup="false" Inherits="solneren.lei_34" %>
<asp:PlaceHolder id="PlaceHolder1" runat="server"></asp:PlaceHolder><h3>搜索结果</h3>
<asp:Repeater id="Repeater1" runat="server">
<HeaderTemplate><table><tr></HeaderTemplate>
<ItemTemplate><td><img src="<%# DataBinder.Eval(Container.DataItem,"pic_url") %>" alt="" width="100" height="75" /><br />
<%# temp_fun1(DataBinder.Eval(Container.DataItem,"veg_name").ToString(),16) %> ￥<%# DataBinder.Eval(Container.DataItem,"veg_price") %><br />
数量: <%# lei_fun(DataBinder.Eval(Container.DataItem,"id").ToString(),DataBinder.Eval(Container.DataItem,"store_names").ToString()) %> <a href="#" onclick="var n=document.getElementsByName('num<%# DataBinder.Eval(Container.DataItem,"id") %>')[0];if(n)window.open('./buyRecord.aspx?prodid=<%# lei_fun2(DataBinder.Eval(Container.DataItem,"id").ToString(),DataBinder.Eval(Container.DataItem,"store_names").ToString()) %>&num='+(n.value||1),'buyRecord','width=620,height=480,scrollbars=yes');return false;">订购</a></td></ItemTemplate>
<FooterTemplate></tr></table></FooterTemplate>
</asp:Repeater>
