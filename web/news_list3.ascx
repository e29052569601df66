<%@ Control Language="C#" AutoEventWireup="false" Inherits="solneren.news_list3" %>
<asp:Repeater id="Repeater1" runat="server">
<HeaderTemplate><table width="100%"><tr><td colspan="2"><b>更多新闻</b></td></tr><tr></HeaderTemplate>
<ItemTemplate><td><%# temp_fun(DataBinder.Eval(Container.DataItem,"id").ToString(),(DateTime)DataBinder.Eval(Container.DataItem,"news_time"),DataBinder.Eval(Container.DataItem,"news_name").ToString(),DataBinder.Eval(Container.DataItem,"news_zz").ToString(),30) %></td></ItemTemplate>
<FooterTemplate></tr></table></FooterTemplate>
</asp:Repeater>
