<%@ Control Language="C#" AutoEventWireup="false" Inherits="solneren.edit_users" %>
<table>
<tr><td colspan="2">我的食客</td></tr>
<asp:Repeater id="Repeater1" runat="server"><ItemTemplate>
<tr><td><%# Server.HtmlEncode(DataBinder.Eval(Container.DataItem,"user_name").ToString()) %></td>
<td><a href="./user_index.aspx?action=edit_users&deleteid=<%# DataBinder.Eval(Container.DataItem,"id") %>&#rong">删除</a></td></tr>
</ItemTemplate></asp:Repeater>
<tr><td>食客名字: <asp:TextBox id="TextBox1" runat="server"></asp:TextBox></td>
<td><asp:Button id="Button1" runat="server" Text="添加"></asp:Button></td></tr>
</table>
