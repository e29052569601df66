<%@ Page Language="C#" AutoEventWireup="false" ValidateRequest="false" Inherits="solneren.admin2006.news_add" %>
<%@ Register TagPrefix="FTB" Namespace="FreeTextBoxControls" Assembly="solneren" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8" /><title>添加文章</title></head>
<body>
<form id="Form1" method="post" runat="server">
<h3><asp:Label id="Label1" runat="server"></asp:Label></h3>
<table>
<tr><td>标题:</td><td><asp:TextBox id="TextBox1" runat="server" Columns="50"></asp:TextBox>
<asp:RequiredFieldValidator id="RequiredFieldValidator1" runat="server" ControlToValidate="TextBox1" ErrorMessage="标题不能为空"></asp:RequiredFieldValidator></td></tr>
<tr><td>作者:</td><td><asp:TextBox id="TextBox2" runat="server"></asp:TextBox></td></tr>
<tr><td>图片:</td><td><asp:TextBox id="TextBox3" runat="server"></asp:TextBox>
<input type="button" value="上传图片" onclick="window.open('upfile.aspx','upfile','width=400,height=150');" />
<asp:TextBox id="TextBox4" runat="server" Visible="False"></asp:TextBox></td></tr>
<tr><td>内容:</td><td><FTB:FreeTextBox id="FreeTextBox1" runat="server"></FTB:FreeTextBox></td></tr>
<tr><td colspan="2"><asp:Button id="Button1" runat="server" Text="发布"></asp:Button></td></tr>
</table>
</form>
<script language="javascript">document.Form1=document.getElementById("Form1");</script>
</body>
</html>
