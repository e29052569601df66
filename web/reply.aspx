<%@ Page Language="C#" AutoEventWireup="false" Inherits="solneren.reply" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8" /><title>回复留言</title></head>
<body>
<form id="Form1" method="post" runat="server">
<table align="center">
<tr><td>留言编号：</td><td><asp:Label id="lbMessageID" runat="server"></asp:Label></td></tr>
<tr><td>留言人：</td><td><asp:Label id="lbUserName" runat="server"></asp:Label></td></tr>
<tr><td>留言内容：</td><td><asp:Label id="lbContent" runat="server"></asp:Label></td></tr>
<tr><td>回复：</td><td><asp:TextBox id="txtContent" runat="server" TextMode="MultiLine" Rows="6" Columns="50"></asp:TextBox>
<asp:RequiredFieldValidator id="RequiredFieldValidator1" runat="server" ControlToValidate="txtContent" ErrorMessage="请填写回复内容"></asp:RequiredFieldValidator></td></tr>
<tr><td colspan="2"><asp:Button id="btnReply" runat="server" Text="回复"></asp:Button></td></tr>
</table>
</form>
</body>
</html>
