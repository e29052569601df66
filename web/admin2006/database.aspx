<%@ Page Language="C#" AutoEventWireup="false" Inherits="solneren.admin2006.database" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8" /><title>数据库备份</title></head>
<body>
<a href="database.aspx?action=base">备份数据库</a>
<asp:Repeater id="Repeater1" runat="server">
<HeaderTemplate><table border="1"><tr><td>编号</td><td>备份文件</td><td>备份时间</td><td>操作</td></tr></HeaderTemplate>
<ItemTemplate><tr><td><%# DataBinder.Eval(Container.DataItem,"id") %></td><td><%# DataBinder.Eval(Container.DataItem,"base_name") %></td>
<td><%# DataBinder.Eval(Container.DataItem,"base_time") %></td>
<td><a href="database.aspx?action=upbase&up_name=<%# DataBinder.Eval(Container.DataItem,"base_name") %>" onclick="return confirm('您确定要还原数据库吗？');">还原</a>
<a href="database.aspx?delete_id=<%# DataBinder.Eval(Container.DataItem,"id") %>&delete_name=<%# DataBinder.Eval(Container.DataItem,"base_name") %>" onclick="return confirm('确定要删除吗？');">删除</a></td></tr></ItemTemplate>
<FooterTemplate></table></FooterTemplate>
</asp:Repeater>
</body>
</html>
