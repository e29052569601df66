<%@ Page Language="C#" AutoEventWireup="false" Inherits="solneren.admin2006.news_manage" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8" /><title>文章管理</title>
<script language="javascript">
function gogo(lei,search_str){window.location.href='news_manage.aspx?lei='+lei+'&search_str='+encodeURIComponent(search_str);}
function gogo2(lei){gogo(lei,document.getElementById('search_str').value);}
function gogo3(id,page,search_str,lei){if(confirm('确定要删除吗？'))window.location.href='news_manage.aspx?delete_id='+id+'&toPage='+page+'&lei='+lei+'&search_str='+encodeURIComponent(search_str);}
function search_go(){<%= search_strFUN() %>}
function refresh_go(){<%= gogo_strFUN() %>}
function add_go(){window.location.href='news_add.aspx?lei=<%= Server.UrlEncode(Request.QueryString["lei"]) %>';}
</script>
</head>
<body>
<form id="Form1" method="post" runat="server">
标题: <input id="search_str" type="text" />
<asp:Button id="Button1" runat="server" Text="搜索" OnClientClick="search_go();return false;"></asp:Button>
<asp:Button id="Button2" runat="server" Text="刷新" OnClientClick="refresh_go();return false;"></asp:Button>
<asp:Button id="Button3" runat="server" Text="添加" OnClientClick="add_go();return false;"></asp:Button>
<asp:Repeater id="Repeater1" runat="server">
<HeaderTemplate><table border="1"><tr><td>编号</td><td>标题</td><td>作者</td><td>时间</td><td>排序</td><td>操作</td></tr></HeaderTemplate>
<ItemTemplate><tr><td><%# DataBinder.Eval(Container.DataItem,"id") %></td><td><%# DataBinder.Eval(Container.DataItem,"news_name") %></td>
<td><%# DataBinder.Eval(Container.DataItem,"news_zz") %></td><td><%# DataBinder.Eval(Container.DataItem,"news_time") %></td>
<td><%# DataBinder.Eval(Container.DataItem,"sort_num") %></td>
<td><a href="news_edit.aspx?id=<%# DataBinder.Eval(Container.DataItem,"id") %>">修改</a>
<a href="javascript:<%# Server.HtmlEncode(delete_id(DataBinder.Eval(Container.DataItem,"id").ToString()).Replace("%","%25")) %>">删除</a></td></tr></ItemTemplate>
<FooterTemplate></table></FooterTemplate>
</asp:Repeater>
第<asp:Label id="lbCurrentPage" runat="server"></asp:Label>页 共<asp:Label id="lbTotalPage" runat="server"></asp:Label>页
<asp:HyperLink id="hlkFirstPage" runat="server">首页</asp:HyperLink>
<asp:HyperLink id="hlkPrevPage" runat="server">上一页</asp:HyperLink>
<asp:HyperLink id="hlkNextPage" runat="server">下一页</asp:HyperLink>
<asp:HyperLink id="hlkLastPage" runat="server">尾页</asp:HyperLink>
</form>
</body>
</html>
