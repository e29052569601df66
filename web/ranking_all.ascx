<%@ Control Language="C#" AutoEventWireup="false" Inherits="solneren.ranking_all" %>
<table>
<tr><td>排名</td><td>会员</td><td>积分</td></tr>
<asp:Repeater id="Repeater1" runat="server"><ItemTemplate>
<tr <%# bgcolor_str() %>><td><%# ranking_num2() %></td><td><%# DataBinder.Eval(Container.DataItem,"username") %></td><td><%# DataBinder.Eval(Container.DataItem,"u_cent") %></td></tr>
</ItemTemplate></asp:Repeater>
</table>
第<asp:Label id="lbCurrentPage" runat="server"></asp:Label>页/共<asp:Label id="lbTotalPage" runat="server"></asp:Label>页
<asp:HyperLink id="hlkFirstPage" runat="server">首页</asp:HyperLink> <asp:HyperLink id="hlkPrevPage" runat="server">上一页</asp:HyperLink> <asp:HyperLink id="hlkNextPage" runat="server">下一页</asp:HyperLink> <asp:HyperLink id="hlkLastPage" runat="server">尾页</asp:HyperLink>
