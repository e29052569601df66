<%@ Control Language="C#" AutoEventWireup="false" Inherits="solneren.login2" %>
<table>
<tr><td>欢迎您: <asp:Label id="Label1" runat="server"></asp:Label><asp:Label id="Label4" runat="server"></asp:Label></td></tr>
<tr><td>餐币余额: <asp:Label id="Label2" runat="server"></asp:Label></td></tr>
<tr><td>积分: <asp:Label id="Label3" runat="server"></asp:Label></td></tr>
<tr><td>所属分店: <asp:Label id="Label5" runat="server"></asp:Label></td></tr>
<tr><td><a href="./user_index.aspx">会员中心</a> <a href="./logout.aspx">退出登陆</a></td></tr>
</table>
