<%@ Page Language="C#" AutoEventWireup="false" Inherits="solneren.admin2006.main1" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8" /><title>今日订单</title></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:Panel id="Panel1" runat="server" Visible="false">
分店：<asp:DropDownList id="DropDownList1" runat="server" AutoPostBack="true"></asp:DropDownList>
</asp:Panel>
刷新间隔(秒)：<input id="order_time" type="text" size="4" value="30" />
<input type="button" value="确定" onclick="MM_callJS('')" />
<asp:HyperLink id="HyperLink1" runat="server" NavigateUrl="./allorders.aspx">所有订单</asp:HyperLink>
<br />
电话订餐：用户编号 <asp:TextBox id="TextBox1" runat="server" Columns="6"></asp:TextBox>
<asp:Button id="Button1" runat="server" Text="订餐"></asp:Button>
用户名 <asp:TextBox id="TextBox2" runat="server" Columns="10"></asp:TextBox>
<asp:Button id="Button2" runat="server" Text="订餐"></asp:Button>
<br />
第<asp:Label id="lbCurrentPage" runat="server"></asp:Label>页/共<asp:Label id="lbTotalPage" runat="server"></asp:Label>页
<asp:HyperLink id="hlkFirstPage" runat="server">首页</asp:HyperLink>
<asp:HyperLink id="hlkPrevPage" runat="server">上一页</asp:HyperLink>
<asp:HyperLink id="hlkNextPage" runat="server">下一页</asp:HyperLink>
<asp:HyperLink id="hlkLastPage" runat="server">尾页</asp:HyperLink>
转到第<input id="toPage" type="text" size="3" value="<%= CurrentPage %>" />页
<input type="button" value="转到" onclick="gogo('')" />
<asp:Repeater id="Repeater1" runat="server"></asp:Repeater>
</form>
<%= iframeFUN() %>
</body>
</html>
