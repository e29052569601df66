<%@ Page Language="C#" AutoEventWireup="false" Inherits="solneren.admin2006.top" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8" /><title>后台管理</title></head>
<body>
管理员：<asp:Label id="Label1" runat="server"></asp:Label>
管理范围：<asp:Label id="Label2" runat="server"></asp:Label>
今天是：<asp:Label id="Label3" runat="server"></asp:Label>
公告：<asp:Label id="Label4" runat="server"></asp:Label>
</body>
</html>
