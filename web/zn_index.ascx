<%@ Control Language="C#" AutoEventWireup="false" Inherits="solneren.zn_index" %>
<asp:PlaceHolder id="PlaceHolder1" runat="server"></asp:PlaceHolder>
<table width="100%">
<tr><td colspan="2"><b>订餐指南</b></td></tr>
<asp:Repeater id="Repeater1" runat="server">
<ItemTemplate>
<tr><td><a href='./orderzn.aspx?id=<%# DataBinder.Eval(Container.DataItem,"id") %>'><%# temp_fun1(DataBinder.Eval(Container.DataItem,"news_name").ToString(),50) %></a></td>
<td><%# temp_fun2((DateTime)DataBinder.Eval(Container.DataItem,"news_time")) %></td></tr>
</ItemTemplate>
</asp:Repeater>
<tr><td colspan="2" align="center">共 <asp:Label id="lbTotalPage" runat="server"></asp:Label> 页 第 <asp:Label id="lbCurrentPage" runat="server"></asp:Label> 页
<asp:HyperLink id="hlkFirstPage" runat="server">首页</asp:HyperLink>
<asp:HyperLink id="hlkPrevPage" runat="server">上一页</asp:HyperLink>
<asp:HyperLink id="hlkNextPage" runat="server">下一页</asp:HyperLink>
<asp:HyperLink id="hlkLastPage" runat="server">尾页</asp:HyperLink></td></tr>
</table>
