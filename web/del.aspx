<%@ Page Language="C#" AutoEventWireup="false" Inherits="solneren.del" %>
