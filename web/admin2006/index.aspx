<%@ Page Language="C#" AutoEventWireup="false" Inherits="solneren.admin2006.index" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8" /><title>后台管理</title></head>
<frameset rows="60,*">
<frame name="topFrame" src="top.aspx" scrolling="no" />
<frameset cols="180,*">
<frame name="leftFrame" src="menu.aspx" />
<frame name="mainFrame" src="main.aspx" />
</frameset>
</frameset>
</html>
