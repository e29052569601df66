<%@ Control Language="C#" AutoEventWireup="false" Inherits="solneren.login" %>
<table>
<tr><td colspan="2">会员登陆</td></tr>
<tr><td>用户名:</td><td><asp:TextBox id="TextBox1" runat="server" Columns="12"></asp:TextBox></td></tr>
<tr><td>密&nbsp;&nbsp;码:</td><td><asp:TextBox id="TextBox2" runat="server" Columns="12" TextMode="Password"></asp:TextBox></td></tr>
<tr><td colspan="2"><asp:ImageButton id="ImageButton1" runat="server" AlternateText="登陆"></asp:ImageButton> <a href="./user_getpwd.aspx">忘记密码?</a></td></tr>
</table>
