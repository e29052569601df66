<%@ Page Language="C#" AutoEventWireup="false" Inherits="solneren.admin2006.centToMoney" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8" /><title>积分兑换餐币</title></head>
<body>
<form id="Form1" method="post" runat="server">
每<asp:TextBox id="TextBox1" runat="server" Columns="6"></asp:TextBox>积分兑换
<asp:TextBox id="TextBox2" runat="server" Columns="6"></asp:TextBox>餐币
<asp:CheckBox id="CheckBox1" runat="server" Text="开启积分兑换"></asp:CheckBox>
<asp:Button id="Button1" runat="server" Text="修改"></asp:Button>
</form>
</body>
</html>
