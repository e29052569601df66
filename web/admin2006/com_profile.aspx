<%@ Page Language="C#" AutoEventWireup="false" ValidateRequest="false" Inherits="solneren.admin2006.com_profile" %>
<%@ Register TagPrefix="FTB" Namespace="FreeTextBoxControls" Assembly="solneren" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8" /><title>公司简介</title></head>
<body>
<form id="Form1" method="post" runat="server">
<h3>公司简介</h3>
<asp:TextBox id="TextBox1" runat="server" Visible="False"></asp:TextBox>
<FTB:FreeTextBox id="FreeTextBox1" runat="server"></FTB:FreeTextBox>
<br /><asp:Button id="Button1" runat="server" Text="修改"></asp:Button>
</form>
</body>
</html>
