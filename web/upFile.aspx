<%@ Page Language="C#" AutoEventWireup="false" Inherits="solneren.upFile" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8" /><title>上传图片</title></head>
<body>
<form id="Form1" method="post" enctype="multipart/form-data" runat="server">
<input id="myFile" type="file" runat="server" />
<input id="Button1" type="button" value="上传" runat="server" /><br />
图片地址: <asp:TextBox id="TextBox1" runat="server"></asp:TextBox>
<asp:TextBox id="TextBox2" runat="server" Visible="False"></asp:TextBox>
</form>
</body>
</html>
