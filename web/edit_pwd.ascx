<%@ Control Language="C#" AutoEventWireup="false" Inherits="solneren.edit_pwd" %>
<table>
<tr><td colspan="2">修改密码</td></tr>
<tr><td>用户名:</td><td><asp:Label id="Label1" runat="server"></asp:Label></td></tr>
<tr><td>原密码:</td><td><asp:TextBox id="TextBox1" runat="server" TextMode="Password"></asp:TextBox></td></tr>
<tr><td>新密码:</td><td><asp:TextBox id="TextBox2" runat="server" TextMode="Password"></asp:TextBox></td></tr>
<tr><td>确认新密码:</td><td><asp:TextBox id="TextBox3" runat="server" TextMode="Password"></asp:TextBox></td></tr>
<tr><td colspan="2"><asp:Button id="Button1" runat="server" Text="修改"></asp:Button></td></tr>
</table>
