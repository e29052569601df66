<%@ Page Language="C#" AutoEventWireup="false" Inherits="solneren.admin2006.menu" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8" /><title>管理菜单</title><base target="mainFrame" /></head>
<body>
<b>订单管理</b><br />
<a href="main.aspx">今日订单</a><br />
<a href="allorders.aspx">所有订单</a><br />
<b>分店管理</b><br />
<a href="stores.aspx">增加分店</a><br />
<a href="store_edit.aspx">分店修改</a><br />
<a href="area.aspx">地区管理</a><br />
<a href="store_menu.aspx">分店菜单</a><br />
<a href="sender_manage.aspx">送餐员管理</a><br />
<a href="store_manager.aspx">分店店长管理</a><br />
<a href="admins_edit.aspx">管理员管理</a><br />
<a href="user_manage.aspx">会员管理</a><br />
<a href="manage_card.aspx">充值卡管理</a><br />
<b>菜单管理</b><br />
<a href="kuaican_add.aspx?lei=kuaican">快餐增加</a>
<a href="menu_manage.aspx?lei=kuaican">快餐管理</a><br />
<a href="kuaican_add.aspx?lei=xiaochao">特色小炒增加</a>
<a href="menu_manage.aspx?lei=xiaochao">特色小炒管理</a><br />
<a href="kuaican_add.aspx?lei=yinliao">饮料增加</a>
<a href="menu_manage.aspx?lei=yinliao">饮料管理</a><br />
<a href="kuaican_add.aspx?lei=taocan">套餐增加</a>
<a href="menu_manage.aspx?lei=taocan">套餐管理</a><br />
<a href="menu_manage1.aspx">所有菜单</a><br />
<b>新闻管理</b><br />
<a href="news_add.aspx?lei=news">添加新闻</a>
<a href="news_manage.aspx?lei=news">新闻管理</a><br />
<a href="news_add.aspx?lei=zn">订餐指南添加</a>
<a href="news_manage.aspx?lei=zn">订餐指南管理</a><br />
<b>网站设置</b><br />
<a href="set_all.aspx">网站参数</a><br />
<a href="bulletin.aspx">系统公告</a><br />
<a href="centToMoney.aspx">积分兑换餐币</a><br />
<a href="com_profile.aspx">公司简介</a><br />
<a href="contact_us.aspx">联系我们</a><br />
<a href="tiao.aspx">订餐条款</a><br />
<b>统计与数据库</b><br />
<a href="statistics1.aspx">销售统计</a><br />
<a href="database.aspx">数据库备份</a><br />
<a href="back.aspx?back=solneren" onclick="return confirm('您确定要还原数据库吗？');">还原数据库</a><br />
<b>系统</b><br />
<a href="help.aspx">帮助</a><br />
<a href="logout.aspx">退出管理</a><br />
</body>
</html>
