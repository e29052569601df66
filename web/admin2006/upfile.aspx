<%@ Page Language="C#" AutoEventWireup="false" Inherits="solneren.admin2006.upfile" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8" /><title>上传图片</title></head>
<body>
<form id="Form1" method="post" enctype="multipart/form-data" runat="server">
<input id="myFile" type="file" runat="server" />
<input id="Button1" type="submit" value="上传" runat="server" />
<br /><asp:Label id="Label1" runat="server">请选择gif或jpg格式的图片</asp:Label>
<asp:Label id="Label2" runat="server"></asp:Label>
</form>
</body>
</html>
