<%@ Page Language="C#" AutoEventWireup="false" Inherits="solneren.news" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8" /><title>新闻动态</title></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:PlaceHolder id="PlaceHolder3" runat="server"></asp:PlaceHolder>
<table width="100%">
<tr>
<td valign="top" width="200"><asp:PlaceHolder id="PlaceHolder2" runat="server"></asp:PlaceHolder><asp:PlaceHolder id="PlaceHolder4" runat="server"></asp:PlaceHolder></td>
<td valign="top"><a name="rong"></a><asp:PlaceHolder id="PlaceHolder1" runat="server"></asp:PlaceHolder></td>
</tr>
</table>
<asp:PlaceHolder id="PlaceHolder5" runat="server"></asp:PlaceHolder>
</form>
</body>
</html>
