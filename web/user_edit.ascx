<%@ Control Language="C#" AutoEventWireup="false" Inherits="solneren.user_edit1" %>
<asp:PlaceHolder id="PlaceHolder1" runat="server"></asp:PlaceHolder>
<table>
<tr><td><asp:ImageButton id="ImageButton1" runat="server" AlternateText="会员中心"></asp:ImageButton>
<asp:ImageButton id="ImageButton2" runat="server" AlternateText="修改资料"></asp:ImageButton>
<asp:ImageButton id="ImageButton3" runat="server" AlternateText="修改密码"></asp:ImageButton>
<asp:ImageButton id="ImageButton4" runat="server" AlternateText="我的订单"></asp:ImageButton>
<asp:ImageButton id="ImageButton5" runat="server" AlternateText="食客管理"></asp:ImageButton>
<asp:ImageButton id="ImageButton6" runat="server" AlternateText="积分兑换"></asp:ImageButton>
<asp:ImageButton id="ImageButton7" runat="server" AlternateText="餐卡充值"></asp:ImageButton>
<asp:ImageButton id="ImageButton8" runat="server" AlternateText="退出登陆"></asp:ImageButton>
<asp:TextBox id="TextBox1" runat="server" Visible="False"></asp:TextBox></td></tr>
<tr><td><asp:PlaceHolder id="PlaceHolder3" runat="server"></asp:PlaceHolder></td></tr>
</table>
