<%@ Page Language="C#" AutoEventWireup="false" ValidateRequest="false" Inherits="solneren.admin2006.contact_us" %>
<%@ Register TagPrefix="FTB" Namespace="FreeTextBoxControls" Assembly="solneren" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8" /><title>联系我们</title></head>
<body>
<form id="Form1" method="post" runat="server">
<h3>联系我们</h3>
<FTB:FreeTextBox id="FreeTextBox2" runat="server"></FTB:FreeTextBox>
<br /><asp:Button id="Button1" runat="server" Text="修改"></asp:Button>
</form>
</body>
</html>
