<%@ Page Language="C#" AutoEventWireup="false" Inherits="solneren.admin2006.store_edit" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8" /><title>分店修改</title></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:DataGrid id="DataGrid1" runat="server" AutoGenerateColumns="False" DataKeyField="id">
<Columns>
<asp:BoundColumn DataField="id" HeaderText="编号" ReadOnly="True"></asp:BoundColumn>
<asp:BoundColumn DataField="qr_name" HeaderText="分店名"></asp:BoundColumn>
<asp:EditCommandColumn EditText="编辑" UpdateText="更新" CancelText="取消"></asp:EditCommandColumn>
<asp:ButtonColumn CommandName="Delete" Text="删除"></asp:ButtonColumn>
</Columns>
</asp:DataGrid>
</form>
</body>
</html>
