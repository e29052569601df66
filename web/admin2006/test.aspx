<%@ Page Language="C#" AutoEventWireup="false" Inherits="solneren.admin2006.test" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8" /><title>test</title></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:TextBox id="TextBox1" runat="server"></asp:TextBox>
<asp:RequiredFieldValidator id="RequiredFieldValidator1" runat="server" ControlToValidate="TextBox1" ErrorMessage="不能为空"></asp:RequiredFieldValidator>
<asp:Button id="Button1" runat="server" Text="提交"></asp:Button>
</form>
</body>
</html>
