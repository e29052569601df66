<%@ Page Language="C#" AutoEventWireup="false" Inherits="solneren.index" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8" /><title>网上订餐</title></head>
<body>
<form id="Form1" method="post" runat="server">
<p><a href="./index.aspx">首页</a> | <a href="./index.aspx#taocan">套餐</a> | <a href="./index.aspx#kuaican">快餐</a> | <a href="./index.aspx?action=veg">小炒</a> | <a href="./index.aspx?action=drink">饮料</a> | <a href="./news.aspx">新闻</a> | <a href="./orderzn.aspx">订餐指南</a> | <a href="./news.aspx?action=ly">留言</a> | <a href="./index.aspx?action=ranking">积分排行</a> | <a href="./about.aspx">公司简介</a></p>
<table>
<tr><td valign="top">
<asp:PlaceHolder id="PlaceHolder2" runat="server"></asp:PlaceHolder>
<asp:PlaceHolder id="PlaceHolder3" runat="server"></asp:PlaceHolder>
<asp:PlaceHolder id="PlaceHolder7" runat="server"></asp:PlaceHolder>
</td><td valign="top">
<asp:PlaceHolder id="PlaceHolder1" runat="server"></asp:PlaceHolder>
</td><td valign="top">
<asp:PlaceHolder id="PlaceHolder4" runat="server"></asp:PlaceHolder>
<asp:PlaceHolder id="PlaceHolder6" runat="server"></asp:PlaceHolder>
</td></tr>
</table>
<asp:PlaceHolder id="PlaceHolder5" runat="server"></asp:PlaceHolder>
</form>
</body>
</html>
