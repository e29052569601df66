<%@ Page Language="C#" AutoEventWireup="false" Inherits="solneren.admin2006.logout" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8" /><title>退出管理</title></head>
<body>
<a href="./login.aspx" target="_top">重新登陆</a>
</body>
</html>
