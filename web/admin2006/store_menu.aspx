<%@ Page Language="C#" AutoEventWireup="false" Inherits="solneren.admin2006.store_menu" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8" /><title>分店菜单</title></head>
<body>
<form id="Form1" method="post" runat="server">
<p>菜单类别: <asp:DropDownList id="DropDownList1" runat="server" AutoPostBack="True">
<asp:ListItem>快餐速订</asp:ListItem><asp:ListItem>套餐</asp:ListItem><asp:ListItem>特色小炒</asp:ListItem><asp:ListItem>饮料选购</asp:ListItem>
</asp:DropDownList>
<asp:Panel id="Panel1" runat="server" Visible="False">分店: <asp:DropDownList id="DropDownList2" runat="server" AutoPostBack="True"></asp:DropDownList></asp:Panel>
<asp:CheckBox id="chkAll" runat="server" Text="全选" AutoPostBack="True" OnCheckedChanged="chkAll_CheckedChanged"></asp:CheckBox></p>
<asp:Repeater id="repeater1" runat="server" OnItemDataBound="repeater1_ItemDataBound">
<HeaderTemplate><table border="1"><tr bgcolor='#91de85'></HeaderTemplate>
<ItemTemplate><td><asp:CheckBox id="chkDel" runat="server" Checked='<%# check_fun(DataBinder.Eval(Container.DataItem,"id").ToString()) %>'></asp:CheckBox><%# DataBinder.Eval(Container.DataItem,"veg_name") %> <%# DataBinder.Eval(Container.DataItem,"veg_price") %>元</td></ItemTemplate>
<FooterTemplate></tr></table></FooterTemplate>
</asp:Repeater>
<p><asp:Button id="Button1" runat="server" Text="保存"></asp:Button></p>
</form>
</body>
</html>
