<%@ Page Language="C#" AutoEventWireup="false" Inherits="solneren.admin2006.set_all" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8" /><title>网站参数</title></head>
<body>
<form id="Form1" method="post" runat="server">
<table>
<tr><td>网站名称:</td><td><asp:TextBox id="TextBox1" runat="server"></asp:TextBox></td></tr>
<tr><td>网站地址:</td><td><asp:TextBox id="TextBox2" runat="server"></asp:TextBox></td></tr>
<tr><td>订餐时间:</td><td><asp:DropDownList id="DropDownList1" runat="server"></asp:DropDownList>点 至
<asp:DropDownList id="DropDownList2" runat="server"></asp:DropDownList>点</td></tr>
<tr><td>上午截止时间:</td><td><asp:TextBox id="TextBox3" runat="server"></asp:TextBox></td></tr>
<tr><td>下午截止时间:</td><td><asp:TextBox id="TextBox4" runat="server"></asp:TextBox></td></tr>
<tr><td>上午送餐时间:</td><td><asp:TextBox id="TextBox5" runat="server"></asp:TextBox></td></tr>
<tr><td>下午送餐时间:</td><td><asp:TextBox id="TextBox6" runat="server"></asp:TextBox></td></tr>
<tr><td>订餐电话1:</td><td><asp:TextBox id="TextBox7" runat="server"></asp:TextBox></td></tr>
<tr><td>订餐电话2:</td><td><asp:TextBox id="TextBox8" runat="server"></asp:TextBox></td></tr>
<tr><td>最低订餐金额:</td><td><asp:TextBox id="TextBox9" runat="server"></asp:TextBox>元</td></tr>
<tr><td>折扣:</td><td><asp:TextBox id="TextBox10" runat="server"></asp:TextBox></td></tr>
<tr><td colspan="2"><asp:Button id="Button1" runat="server" Text="修改"></asp:Button></td></tr>
</table>
</form>
</body>
</html>
