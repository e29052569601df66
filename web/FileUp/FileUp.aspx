<%@ Page Language="C#" AutoEventWireup="false" Inherits="solneren.FileUp" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8" /><title>上传文件</title></head>
<body>
<form id="Form1" method="post" enctype="multipart/form-data" runat="server">
<input type="file" name="File1" /><br />
<input type="file" name="File2" /><br />
<input type="file" name="File3" /><br />
<asp:Button id="UploadButton" runat="server" Text="上传"></asp:Button><br />
<asp:Label id="strStatus" runat="server"></asp:Label>
</form>
</body>
</html>
