<%@ Page Language="C#" AutoEventWireup="false" Inherits="solneren.admin2006.area" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8" /><title>配送区域</title>
<script language="javascript">
function gogo3(id,where_str,page,add_city)
{
	if(confirm('您真的要删除吗？'))
		location.href='?delete_id='+id+'&add_city='+encodeURIComponent(add_city)+'&where_str='+encodeURIComponent(where_str)+'&ToPage='+page;
}
</script>
</head>
<body>
<form id="Form1" method="post" runat="server">
<p>新城市: <asp:TextBox id="TextBox2" runat="server"></asp:TextBox> <asp:Button id="Button2" runat="server" Text="添加城市"></asp:Button></p>
<p>所属城市: <asp:DropDownList id="DropDownList1" runat="server" AutoPostBack="True"></asp:DropDownList>
新地区: <asp:TextBox id="TextBox1" runat="server"></asp:TextBox> <asp:Button id="Button1" runat="server" Text="添加地区"></asp:Button></p>
<asp:Repeater id="Repeater1" runat="server">
<HeaderTemplate><table border="1"><tr><td>城市</td><td>地区</td><td>分店</td><td>操作</td></tr></HeaderTemplate>
<ItemTemplate><tr><td><%# DataBinder.Eval(Container.DataItem,"add_city") %></td><td><%# DataBinder.Eval(Container.DataItem,"add_road") %></td><td><%# DataBinder.Eval(Container.DataItem,"i_class") %></td>
<td><a href="#" onclick="<%# delete_id(DataBinder.Eval(Container.DataItem,"id").ToString(),DataBinder.Eval(Container.DataItem,"add_city").ToString()) %>return false;">删除</a></td></tr></ItemTemplate>
<FooterTemplate></table></FooterTemplate>
</asp:Repeater>
<p>第<asp:Label id="lbCurrentPage" runat="server"></asp:Label>页/共<asp:Label id="lbTotalPage" runat="server"></asp:Label>页
<asp:HyperLink id="hlkFirstPage" runat="server">首页</asp:HyperLink> <asp:HyperLink id="hlkPrevPage" runat="server">上一页</asp:HyperLink>
<asp:HyperLink id="hlkNextPage" runat="server">下一页</asp:HyperLink> <asp:HyperLink id="hlkLastPage" runat="server">尾页</asp:HyperLink></p>
</form>
</body>
</html>
