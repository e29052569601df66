<%@ Page Language="C#" AutoEventWireup="false" Inherits="solneren._default" %>
