<%@ Page Language="C#" AutoEventWireup="false" Inherits="solneren.admin2006.stores" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8" /><title>分店管理</title></head>
<body>
<form id="Form1" method="post" runat="server">
<p>新分店名: <asp:TextBox id="TextBox1" runat="server"></asp:TextBox> <asp:Button id="Button2" runat="server" Text="添加分店"></asp:Button></p>
<p>城市: <asp:DropDownList id="DropDownList2" runat="server" AutoPostBack="True"></asp:DropDownList>
分配给分店: <asp:DropDownList id="DropDownList1" runat="server"></asp:DropDownList>
<asp:CheckBox id="chkAll" runat="server" Text="全选" AutoPostBack="True" OnCheckedChanged="chkAll_dd"></asp:CheckBox>
<asp:Button id="Button1" runat="server" Text="分配所选地区"></asp:Button> <asp:Label id="Label1" runat="server"></asp:Label></p>
<asp:Repeater id="Repeater1" runat="server">
<HeaderTemplate><table border="1"><tr><td>选择</td><td>地区</td><td>所属分店</td></tr></HeaderTemplate>
<ItemTemplate><tr><td><asp:CheckBox id="chkDel" runat="server"></asp:CheckBox></td><td><%# DataBinder.Eval(Container.DataItem,"add_road") %></td><td><%# DataBinder.Eval(Container.DataItem,"i_class") %></td></tr></ItemTemplate>
<FooterTemplate></table></FooterTemplate>
</asp:Repeater>
</form>
</body>
</html>
