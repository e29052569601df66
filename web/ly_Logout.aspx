<%@ Page Language="C#" AutoEventWireup="false" Inherits="solneren.ly_logout" %>
