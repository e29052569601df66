<%@ Control Language="C#" AutoEventWireup="false" Inherits="solneren.get_pwd" %>
<table>
<tr><td colspan="2">找回密码</td></tr>
<tr><td>用户名:</td><td><asp:TextBox id="TextBox1" runat="server"></asp:TextBox></td></tr>
<tr><td colspan="2"><asp:Button id="Button1" runat="server" Text="下一步"></asp:Button></td></tr>
</table>
