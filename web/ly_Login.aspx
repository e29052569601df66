<%@ Page Language="C#" AutoEventWireup="false" Inherits="solneren.ly_login" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8" /><title>留言簿管理登录</title></head>
<body>
<form id="Form1" method="post" runat="server">
<table align="center">
<tr><td>用户名：</td><td><asp:TextBox id="user_name" runat="server"></asp:TextBox></td></tr>
<tr><td>密码：</td><td><asp:TextBox id="user_pwd" runat="server" TextMode="Password"></asp:TextBox></td></tr>
<tr><td colspan="2"><asp:Button id="Button1" runat="server" Text="登录"></asp:Button></td></tr>
</table>
</form>
</body>
</html>
