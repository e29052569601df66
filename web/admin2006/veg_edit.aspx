<%@ Page Language="C#" AutoEventWireup="false" Inherits="solneren.admin2006.veg_edit" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8" /><title>菜单修改</title></head>
<body>
<form id="Form1" method="post" runat="server">
<h3><asp:Label id="Label1" runat="server">菜单修改</asp:Label></h3>
<table>
<tr><td>编号:</td><td><asp:Label id="Label2" runat="server"></asp:Label></td></tr>
<tr><td>菜名:</td><td><asp:TextBox id="TextBox1" runat="server"></asp:TextBox>
<asp:RequiredFieldValidator id="RequiredFieldValidator1" runat="server" ControlToValidate="TextBox1" ErrorMessage="菜名不能为空"></asp:RequiredFieldValidator></td></tr>
<tr><td>价格:</td><td><asp:TextBox id="TextBox2" runat="server"></asp:TextBox>元
<asp:RangeValidator id="RangeValidator1" runat="server" ControlToValidate="TextBox2" Type="Integer" MinimumValue="0" MaximumValue="99999" ErrorMessage="价格必需是数字"></asp:RangeValidator></td></tr>
<tr><td>图片:</td><td><asp:TextBox id="TextBox3" runat="server"></asp:TextBox>
<input type="button" value="上传图片" onclick="window.open('upfile.aspx','upfile','width=400,height=150');" /></td></tr>
<tr><td>说明:</td><td><asp:TextBox id="TextBox4" runat="server" TextMode="MultiLine" Rows="5" Columns="40"></asp:TextBox></td></tr>
<tr><td>类别:</td><td><asp:DropDownList id="DropDownList1" runat="server"></asp:DropDownList></td></tr>
<tr><td>排序:</td><td><asp:TextBox id="TextBox5" runat="server"></asp:TextBox></td></tr>
<tr><td colspan="2"><asp:Button id="Button2" runat="server" Text="修改"></asp:Button></td></tr>
</table>
</form>
<script language="javascript">document.Form1=document.getElementById("Form1");</script>
</body>
</html>
