<%@ Page Language="C#" AutoEventWireup="false" Inherits="solneren.buyNext" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8" /><title>确认订单</title></head>
<body>
<form id="Form1" method="post" runat="server">
<table align="center">
<tr><td>姓名:</td><td><asp:TextBox id="TextBox1" runat="server"></asp:TextBox></td></tr>
<tr><td>电话:</td><td><asp:TextBox id="TextBox2" runat="server"></asp:TextBox></td></tr>
<tr><td>城市:</td><td><asp:DropDownList id="DropDownList2" runat="server" AutoPostBack="True"></asp:DropDownList>
地区: <asp:DropDownList id="DropDownList3" runat="server" AutoPostBack="True"></asp:DropDownList></td></tr>
<tr><td>分店:</td><td><asp:Label id="Label1" runat="server"></asp:Label></td></tr>
<tr><td>地址:</td><td><asp:TextBox id="TextBox3" runat="server"></asp:TextBox></td></tr>
<tr><td>送达时间:</td><td><asp:DropDownList id="DropDownList4" runat="server"></asp:DropDownList>时
<asp:DropDownList id="DropDownList5" runat="server"></asp:DropDownList>分</td></tr>
<tr><td>付费方式:</td><td><asp:DropDownList id="DropDownList6" runat="server" AutoPostBack="True"></asp:DropDownList>
<asp:DropDownList id="DropDownList1" runat="server" Visible="False"></asp:DropDownList></td></tr>
<tr><td>合计:</td><td><asp:Label id="Label2" runat="server"></asp:Label> 元 (最低配送金额 <asp:Label id="Label3" runat="server"></asp:Label> 元, 餐币付费 <asp:Label id="Label4" runat="server"></asp:Label> 折)</td></tr>
<tr><td colspan="2"><asp:ImageButton id="ImageButton1" runat="server" AlternateText="确定订单"></asp:ImageButton></td></tr>
</table>
</form>
</body>
</html>
