<%@ Page Language="C#" AutoEventWireup="false" Inherits="solneren.admin2006.check_admin" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8" /><title>权限验证</title></head>
<body>
</body>
</html>
