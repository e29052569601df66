<%@ Control Language="C#" AutoEventWireup="false" Inherits="solneren.card_use" %>
<a name="rongrong"></a>
<table>
<tr><td colspan="2">餐卡充值</td></tr>
<tr><td>卡号:</td><td><asp:TextBox id="TextBox1" runat="server"></asp:TextBox></td></tr>
<tr><td>密码:</td><td><asp:TextBox id="TextBox2" runat="server" TextMode="Password"></asp:TextBox></td></tr>
<tr><td colspan="2"><asp:Button id="Button1" runat="server" Text="充值"></asp:Button></td></tr>
</table>
