<%@ Page Language="C#" AutoEventWireup="false" Inherits="solneren.about" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8" /><title>关于我们</title></head>
<body>
<form id="Form1" method="post" runat="server">
<p><a href="./index.aspx">首页</a> | <a href="./about.aspx">公司简介</a> | <a href="./about.aspx?lei=about">联系我们</a></p>
<table>
<tr><td valign="top">
<asp:PlaceHolder id="PlaceHolder2" runat="server"></asp:PlaceHolder>
<asp:PlaceHolder id="PlaceHolder3" runat="server"></asp:PlaceHolder>
</td><td valign="top">
<asp:PlaceHolder id="PlaceHolder1" runat="server"></asp:PlaceHolder>
</td></tr>
</table>
<asp:PlaceHolder id="PlaceHolder5" runat="server"></asp:PlaceHolder>
</form>
</body>
</html>
