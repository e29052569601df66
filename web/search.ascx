<%@ Control Language="C#" AutoEventWireup="false" Inherits="solneren.search" %>
<asp:TextBox id="TextBox1" runat="server" Columns="16"></asp:TextBox>
<asp:DropDownList id="DropDownList1" runat="server">
<asp:ListItem>套餐</asp:ListItem><asp:ListItem>快餐</asp:ListItem><asp:ListItem>小炒</asp:ListItem>
<asp:ListItem>饮料</asp:ListItem><asp:ListItem>指南</asp:ListItem><asp:ListItem>新闻</asp:ListItem>
</asp:DropDownList>
<asp:ImageButton id="ImageButton1" runat="server" AlternateText="搜索"></asp:ImageButton>
