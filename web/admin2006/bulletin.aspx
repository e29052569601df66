<%@ Page Language="C#" AutoEventWireup="false" Inherits="solneren.admin2006.bulletin" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8" /><title>系统公告</title></head>
<body>
<form id="Form1" method="post" runat="server">
<table>
<tr><td>公告标题:</td><td><asp:TextBox id="TextBox1" runat="server" Columns="50"></asp:TextBox></td></tr>
<tr><td>公告内容:</td><td><asp:TextBox id="TextBox2" runat="server" TextMode="MultiLine" Rows="6" Columns="50"></asp:TextBox></td></tr>
<tr><td colspan="2"><asp:Button id="Button1" runat="server" Text="修改"></asp:Button></td></tr>
</table>
</form>
</body>
</html>
