<%@ Page Language="C#" AutoEventWireup="false" Inherits="solneren.admin2006.allorders" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8" /><title>所有订单</title></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:Panel id="Panel1" runat="server" Visible="false">
分店：<asp:DropDownList id="DropDownList2" runat="server" AutoPostBack="true"></asp:DropDownList>
</asp:Panel>
<asp:DropDownList id="DropDownList1" runat="server">
<asp:ListItem>用户名</asp:ListItem>
<asp:ListItem>订单号</asp:ListItem>
<asp:ListItem>配送员</asp:ListItem>
<asp:ListItem>街道</asp:ListItem>
</asp:DropDownList>
<asp:TextBox id="TextBox1" runat="server"></asp:TextBox>
<asp:DropDownList id="DropDownList5" runat="server">
<asp:ListItem Value="0">所有状态</asp:ListItem>
<asp:ListItem Value="1">排队中</asp:ListItem>
<asp:ListItem Value="2">已安排</asp:ListItem>
<asp:ListItem Value="3">完 成</asp:ListItem>
<asp:ListItem Value="4">取 消</asp:ListItem>
</asp:DropDownList>
<asp:Button id="Button1" runat="server" Text="查询"></asp:Button>
<asp:DataGrid id="DataGrid1" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="20" DataKeyField="id">
<Columns>
<asp:TemplateColumn HeaderText="订单号">
<ItemTemplate><asp:HyperLink id="HyperLink1" runat="server" Target="_blank" Text='<%# DataBinder.Eval(Container.DataItem,"ord_num") %>' NavigateUrl='<%# "./allOrder.aspx?ord_num="+DataBinder.Eval(Container.DataItem,"ord_num") %>'></asp:HyperLink></ItemTemplate>
</asp:TemplateColumn>
<asp:BoundColumn DataField="userid" HeaderText="用户名" ReadOnly="true"></asp:BoundColumn>
<asp:BoundColumn DataField="shop_id" HeaderText="分店" ReadOnly="true"></asp:BoundColumn>
<asp:BoundColumn DataField="user_add" HeaderText="送餐地址" ReadOnly="true"></asp:BoundColumn>
<asp:BoundColumn DataField="veg_price" HeaderText="金额" ReadOnly="true"></asp:BoundColumn>
<asp:BoundColumn DataField="pay_lei" HeaderText="付款方式" ReadOnly="true"></asp:BoundColumn>
<asp:TemplateColumn HeaderText="配送员">
<ItemTemplate><%# DataBinder.Eval(Container.DataItem,"sender_name") %></ItemTemplate>
<EditItemTemplate><asp:DropDownList id="DropDownList4" runat="server" DataSource='<%# rong_fun1(DataBinder.Eval(Container.DataItem,"sender_name").ToString(),DataBinder.Eval(Container.DataItem,"shop_id").ToString()) %>'></asp:DropDownList></EditItemTemplate>
</asp:TemplateColumn>
<asp:TemplateColumn HeaderText="状态">
<ItemTemplate><%# rong_fun4(DataBinder.Eval(Container.DataItem,"ord_state").ToString()) %></ItemTemplate>
<EditItemTemplate><asp:DropDownList id="DropDownList3" runat="server" DataSource='<%# rong_fun2(DataBinder.Eval(Container.DataItem,"ord_state").ToString()) %>'></asp:DropDownList></EditItemTemplate>
</asp:TemplateColumn>
<asp:BoundColumn DataField="ord_time" HeaderText="下单时间" ReadOnly="true"></asp:BoundColumn>
<asp:TemplateColumn HeaderText="送餐单">
<ItemTemplate><a href="./printorder.aspx?username=<%# DataBinder.Eval(Container.DataItem,"userid") %>&order_num=<%# DataBinder.Eval(Container.DataItem,"ord_num") %>&action_str=1" target="_blank">打印</a></ItemTemplate>
</asp:TemplateColumn>
<asp:TemplateColumn>
<ItemTemplate><asp:LinkButton id="LinkButton1" runat="server" CommandName="Edit">编辑</asp:LinkButton></ItemTemplate>
<EditItemTemplate><asp:LinkButton id="LinkButton2" runat="server" CommandName="Update">更新</asp:LinkButton> <asp:LinkButton id="LinkButton3" runat="server" CommandName="Cancel">取消</asp:LinkButton></EditItemTemplate>
</asp:TemplateColumn>
<asp:TemplateColumn><ItemTemplate><asp:LinkButton id="LinkButton4" runat="server" CommandName="Delete">删除</asp:LinkButton></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</form>
</body>
</html>
