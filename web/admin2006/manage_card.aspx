<%@ Page Language="C#" AutoEventWireup="false" Inherits="solneren.admin2006.manage_card" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8" /><title>餐币卡管理</title></head>
<body>
<form id="Form1" method="post" runat="server">
<p><asp:DropDownList id="DropDownList1" runat="server" AutoPostBack="True">
<asp:ListItem>所有卡</asp:ListItem><asp:ListItem>已使用</asp:ListItem><asp:ListItem>未使用</asp:ListItem>
</asp:DropDownList>
<asp:DropDownList id="DropDownList2" runat="server" AutoPostBack="True"></asp:DropDownList></p>
<asp:DataGrid id="DataGrid1" runat="server" AutoGenerateColumns="False" DataKeyField="id" AllowPaging="True">
<Columns>
<asp:BoundColumn DataField="card_num" HeaderText="卡号"></asp:BoundColumn>
<asp:BoundColumn DataField="card_pwd" HeaderText="密码"></asp:BoundColumn>
<asp:BoundColumn DataField="card_cb" HeaderText="餐币"></asp:BoundColumn>
<asp:BoundColumn DataField="use_user" HeaderText="使用者"></asp:BoundColumn>
<asp:BoundColumn DataField="use_store" HeaderText="分店"></asp:BoundColumn>
<asp:BoundColumn DataField="use_time" HeaderText="使用时间"></asp:BoundColumn>
<asp:ButtonColumn CommandName="Delete" Text="删除"></asp:ButtonColumn>
</Columns>
</asp:DataGrid>
</form>
</body>
</html>
