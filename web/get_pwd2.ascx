<%@ Control Language="C#" AutoEventWireup="false" Inherits="solneren.get_pwd2" %>
<table>
<tr><td colspan="2">找回密码</td></tr>
<tr><td>用户名:</td><td><asp:Label id="Label1" runat="server"></asp:Label></td></tr>
<tr><td>注册时的电话:</td><td><asp:TextBox id="TextBox1" runat="server"></asp:TextBox></td></tr>
<tr><td>新密码:</td><td><asp:TextBox id="TextBox2" runat="server" TextMode="Password"></asp:TextBox></td></tr>
<tr><td>确认新密码:</td><td><asp:TextBox id="TextBox3" runat="server" TextMode="Password"></asp:TextBox></td></tr>
<tr><td colspan="2"><asp:Button id="Button1" runat="server" Text="设置新密码"></asp:Button></td></tr>
</table>
