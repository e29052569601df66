<%@ Page Language="C#" AutoEventWireup="false" Inherits="solneren.tiao" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8" /><title>服务条款</title></head>
<body>
<asp:Repeater id="Repeater1" runat="server"><ItemTemplate><%# DataBinder.Eval(Container.DataItem,"tiao") %></ItemTemplate></asp:Repeater>
</body>
</html>
