<%@ Page Language="C#" AutoEventWireup="false" Inherits="solneren.user_getpwd" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8" /><title>找回密码</title></head>
<body>
<form id="Form1" method="post" runat="server">
<table align="center">
<tr><td valign="top"><asp:PlaceHolder id="PlaceHolder1" runat="server"></asp:PlaceHolder>
<asp:PlaceHolder id="PlaceHolder3" runat="server"></asp:PlaceHolder></td>
<td valign="top"><asp:PlaceHolder id="PlaceHolder2" runat="server"></asp:PlaceHolder></td></tr>
<tr><td colspan="2"><asp:PlaceHolder id="PlaceHolder4" runat="server"></asp:PlaceHolder></td></tr>
</table>
</form>
</body>
</html>
