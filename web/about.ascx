<%@ Control Language="C#" AutoEventWireup="false" Inherits="solneren.about1" %>
<asp:PlaceHolder id="PlaceHolder1" runat="server"></asp:PlaceHolder><h3>联系我们</h3>
<asp:Repeater id="rptList" runat="server"><ItemTemplate><%# DataBinder.Eval(Container.DataItem,"about_us") %></ItemTemplate></asp:Repeater>
