<%@ Page Language="C#" AutoEventWireup="false" ContentType="image/jpeg" Inherits="solneren.admin2006.statistics_for_store" %>
