<%@ Control Language="C#" AutoEventWireup="false" Inherits="solneren.edit_1" %>
<table>
<tr><td colspan="2">修改资料</td></tr>
<tr><td>用户名:</td><td><asp:Label id="Label1" runat="server"></asp:Label></td></tr>
<tr><td>真实姓名:</td><td><asp:TextBox id="TextBox1" runat="server"></asp:TextBox></td></tr>
<tr><td>电话:</td><td><asp:TextBox id="TextBox2" runat="server"></asp:TextBox></td></tr>
<tr><td>城市:</td><td><asp:DropDownList id="DropDownList1" runat="server" AutoPostBack="True"></asp:DropDownList>
地区: <asp:DropDownList id="DropDownList2" runat="server" AutoPostBack="True"></asp:DropDownList></td></tr>
<tr><td>分店:</td><td><asp:Label id="Label2" runat="server"></asp:Label></td></tr>
<tr><td>地址:</td><td><asp:TextBox id="TextBox5" runat="server"></asp:TextBox></td></tr>
<tr><td colspan="2"><asp:ImageButton id="ImageButton2" runat="server" AlternateText="保存"></asp:ImageButton>
<asp:ImageButton id="ImageButton1" runat="server" AlternateText="重置"></asp:ImageButton></td></tr>
</table>
