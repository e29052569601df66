<%@ Control Language="C#" AutoEventWireup="false" Inherits="solneren.buy_card" %>
<table>
<tr><td>积分兑换餐币</td></tr>
<tr><td>每 <asp:Label id="Label1" runat="server"></asp:Label> 积分兑换 <asp:Label id="Label2" runat="server"></asp:Label> 餐币, 最低兑换 <asp:Label id="Label4" runat="server"></asp:Label> 积分</td></tr>
<tr><td>您现有积分: <asp:Label id="Label3" runat="server"></asp:Label></td></tr>
<tr><td>兑换积分: <asp:TextBox id="TextBox1" runat="server"></asp:TextBox>
<asp:Button id="Button2" runat="server" Text="兑换"></asp:Button>
<asp:Button id="Button1" runat="server" Text="取消" Visible="False"></asp:Button>
<asp:DropDownList id="DropDownList1" runat="server" Visible="False"></asp:DropDownList></td></tr>
</table>
