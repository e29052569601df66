<%@ Page Language="C#" AutoEventWireup="false" Inherits="solneren.admin2006.help" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8" /><title>帮助</title></head>
<body>
<h3>后台管理帮助</h3>
<p>总店长管理所有分店；分店店长只管理本分店的订单；管理范围为“待分配”的管理员辖下没有分店，请与总店长联系分配分店。</p>
<p>今日订单：选择分店查看当天订单，可更改订单状态、分配送餐员、打印送餐单或删除订单（餐币付款的订单删除后退还餐币）。</p>
<p>电话订餐：输入用户编号或用户名，以该用户身份打开订餐首页下单。</p>
<p>所有订单：按用户名、订单号、配送员、街道及状态查询所有订单。</p>
</body>
</html>
