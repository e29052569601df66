<%@ Control Language="C#" AutoEventWireup="false" Inherits="solneren.com" %>
<asp:PlaceHolder id="PlaceHolder1" runat="server"></asp:PlaceHolder><h3>公司简介</h3>
<asp:Repeater id="rptList" runat="server"><ItemTemplate><%# DataBinder.Eval(Container.DataItem,"com_content") %></ItemTemplate></asp:Repeater>
