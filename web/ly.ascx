<%@ Control Language="C#" AutoEventWireup="false" Inherits="solneren.ly" %>
<asp:PlaceHolder id="PlaceHolder1" runat="server"></asp:PlaceHolder>
<table width="100%">
<tr><td><b>留言簿</b> <asp:HyperLink id="hlkLogin" runat="server"></asp:HyperLink></td></tr>
<asp:Repeater id="rptList" runat="server">
<ItemTemplate>
<tr><td><hr size="1" />
<b><%# DataBinder.Eval(Container.DataItem,"UserName") %></b> 于 <%# DataBinder.Eval(Container.DataItem,"AddTime") %> 留言<br />
<%# ShowInfo(DataBinder.Eval(Container.DataItem,"Email").ToString(),"email") %><%# ShowInfo(DataBinder.Eval(Container.DataItem,"HomePage").ToString(),"web") %><%# ShowInfo(DataBinder.Eval(Container.DataItem,"QQ").ToString(),"oicq") %><br />
<%# ShowContent((bool)DataBinder.Eval(Container.DataItem,"IsHidden"),DataBinder.Eval(Container.DataItem,"Content").ToString()) %>
<%# ShowReply((bool)DataBinder.Eval(Container.DataItem,"IsReplyed"),DataBinder.Eval(Container.DataItem,"ReplyTime").ToString(),DataBinder.Eval(Container.DataItem,"ReplyContent").ToString()) %>
<asp:Panel id="panControl" runat="server">IP：<%# DataBinder.Eval(Container.DataItem,"Ip") %>
<a href='reply.aspx?id=<%# DataBinder.Eval(Container.DataItem,"ID") %>'>回复</a>
<a href='del.aspx?id=<%# DataBinder.Eval(Container.DataItem,"ID") %>' onclick="return confirm('确定删除吗？');">删除</a></asp:Panel>
</td></tr>
</ItemTemplate>
</asp:Repeater>
<tr><td align="center">共 <asp:Label id="lbTotalPage" runat="server"></asp:Label> 页 第 <asp:Label id="lbCurrentPage" runat="server"></asp:Label> 页
<asp:HyperLink id="hlkFirstPage" runat="server">首页</asp:HyperLink>
<asp:HyperLink id="hlkPrevPage" runat="server">上一页</asp:HyperLink>
<asp:HyperLink id="hlkNextPage" runat="server">下一页</asp:HyperLink>
<asp:HyperLink id="hlkLastPage" runat="server">尾页</asp:HyperLink></td></tr>
</table>
<table>
<tr><td>昵称：</td><td><asp:TextBox id="txtUserName" runat="server" MaxLength="50"></asp:TextBox>
<asp:RequiredFieldValidator id="RequiredFieldValidator1" runat="server" ControlToValidate="txtUserName" ErrorMessage="请填写昵称"></asp:RequiredFieldValidator></td></tr>
<tr><td>性别：</td><td><asp:RadioButton id="rbtnBoy" runat="server" GroupName="Sex" Text="男" Checked="true"></asp:RadioButton><asp:RadioButton id="rbtnGirl" runat="server" GroupName="Sex" Text="女"></asp:RadioButton></td></tr>
<tr><td>邮箱：</td><td><asp:TextBox id="txtEmail" runat="server" MaxLength="50"></asp:TextBox>
<asp:RequiredFieldValidator id="RequiredFieldValidator2" runat="server" ControlToValidate="txtEmail" ErrorMessage="请填写邮箱"></asp:RequiredFieldValidator>
<asp:RegularExpressionValidator id="RegularExpressionValidator1" runat="server" ControlToValidate="txtEmail" ValidationExpression="\w+([-+.']\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*" ErrorMessage="邮箱格式不对"></asp:RegularExpressionValidator></td></tr>
<tr><td>主页：</td><td><asp:TextBox id="txtHomePage" runat="server" MaxLength="50"></asp:TextBox>
<asp:RegularExpressionValidator id="RegularExpressionValidator2" runat="server" ControlToValidate="txtHomePage" ValidationExpression="http(s)?://([\w-]+\.)+[\w-]+(/[\w- ./?%&=]*)?" ErrorMessage="主页格式不对"></asp:RegularExpressionValidator></td></tr>
<tr><td>QQ：</td><td><asp:TextBox id="txtQQ" runat="server" MaxLength="20"></asp:TextBox>
<asp:RegularExpressionValidator id="RegularExpressionValidator3" runat="server" ControlToValidate="txtQQ" ValidationExpression="\d{5,12}" ErrorMessage="QQ号码不对"></asp:RegularExpressionValidator></td></tr>
<tr><td>内容：</td><td><asp:TextBox id="txtContent" runat="server" TextMode="MultiLine" Rows="6" Columns="50"></asp:TextBox>
<asp:RequiredFieldValidator id="valContent1" runat="server" ControlToValidate="txtContent" ErrorMessage="请填写留言内容"></asp:RequiredFieldValidator></td></tr>
<tr><td></td><td><asp:CheckBox id="chkIsHidden" runat="server" Text="悄悄话（只有管理员能看）"></asp:CheckBox></td></tr>
<tr><td></td><td><asp:Button id="btnSubmit" runat="server" Text="提交留言"></asp:Button></td></tr>
</table>
