<%@ Page Language="C#" AutoEventWireup="false" Inherits="solneren.admin2006.back" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8" /><title>还原数据库</title></head>
<body></body>
</html>
