<%@ Page Language="C#" AutoEventWireup="false" Inherits="solneren.admin2006.login" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8" /><title>后台管理登录</title></head>
<body>
<form id="Form1" method="post" runat="server">
<table align="center">
<tr><td>用户名:</td><td><input id="admin" type="text" runat="server" /></td></tr>
<tr><td>密码:</td><td><input id="Password1" type="password" runat="server" /></td></tr>
<tr><td>验证码:</td><td><input id="verifycode" type="text" runat="server" /> <asp:Label id="Label1" runat="server"></asp:Label></td></tr>
<tr><td colspan="2"><input id="Submit1" type="submit" value="登录" runat="server" /></td></tr>
</table>
</form>
</body>
</html>
