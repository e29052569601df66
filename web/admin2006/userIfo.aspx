<%@ Page Language="C#" AutoEventWireup="false" Inherits="solneren.admin2006.userIfo" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8" /><title>会员资料</title></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:Repeater id="Repeater1" runat="server">
<ItemTemplate><table border="1">
<tr><td>用户名</td><td><%# DataBinder.Eval(Container.DataItem,"username") %></td></tr>
<tr><td>真实姓名</td><td><%# DataBinder.Eval(Container.DataItem,"u_intrue") %></td></tr>
<tr><td>电话</td><td><%# DataBinder.Eval(Container.DataItem,"u_tel") %></td></tr>
<tr><td>地址</td><td><%# DataBinder.Eval(Container.DataItem,"u_city") %> <%# DataBinder.Eval(Container.DataItem,"u_road") %> <%# DataBinder.Eval(Container.DataItem,"u_add") %></td></tr>
<tr><td>Email</td><td><%# DataBinder.Eval(Container.DataItem,"u_email") %></td></tr>
<tr><td>QQ</td><td><%# DataBinder.Eval(Container.DataItem,"u_qq") %></td></tr>
<tr><td>餐币</td><td><%# DataBinder.Eval(Container.DataItem,"u_money") %></td></tr>
<tr><td>积分</td><td><%# DataBinder.Eval(Container.DataItem,"u_cent") %></td></tr>
<tr><td>分店</td><td><%# DataBinder.Eval(Container.DataItem,"store_name") %></td></tr>
</table></ItemTemplate>
</asp:Repeater>
<p>就餐人:</p>
<asp:Repeater id="Repeater2" runat="server">
<ItemTemplate><%# Server.HtmlEncode(DataBinder.Eval(Container.DataItem,"user_name").ToString()) %><br /></ItemTemplate>
</asp:Repeater>
</form>
</body>
</html>
