<%@ Page Language="C#" AutoEventWireup="false" Inherits="solneren.buyRecord" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8" /><title>我的餐车</title></head>
<body>
<form id="Form1" method="post" runat="server">
<table align="center">
<tr><td>菜名</td><td>价格</td><td>食客账户</td><td>删除</td></tr>
<asp:Repeater id="Repeater1" runat="server"><ItemTemplate>
<tr><td><%# DataBinder.Eval(Container.DataItem,"veg_name") %></td><td><%# DataBinder.Eval(Container.DataItem,"veg_price") %></td>
<td><select onchange="location.href=this.value"><%# user_state(DataBinder.Eval(Container.DataItem,"user_name").ToString(),DataBinder.Eval(Container.DataItem,"id").ToString()) %></select></td>
<td><a href="./buyRecord.aspx?deleteid=<%# DataBinder.Eval(Container.DataItem,"id") %>">删除</a></td></tr>
</ItemTemplate></asp:Repeater>
<tr><td colspan="4">用餐币付费可享受 <asp:Label id="Label1" runat="server"></asp:Label> 折优惠</td></tr>
<tr><td colspan="4"><asp:ImageButton id="ImageButton2" runat="server" AlternateText="继续点餐" OnClientClick="window.close();return false;"></asp:ImageButton>
<asp:ImageButton id="ImageButton1" runat="server" AlternateText="下一步" OnClientClick="location.href='./buyNext.aspx';return false;"></asp:ImageButton></td></tr>
</table>
</form>
</body>
</html>
