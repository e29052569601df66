/*
 * Drives the admin pages for stores, cities and roads, store menus, senders, managers, admins,
 * members and cards through Browser, and checks the results both in the returned HTML and in the
 * database through Site.Sql. Every test in the class shares one Site, and so one database, through
 * the xUnit class fixture. Tests within the class run one after another, so several of them empty
 * or delete the rows they touch to keep names and counts predictable. Admin and member sessions
 * come from the login helpers of AdminLoginTests and PublicSiteTests, which return Browser
 * objects.
 */
using System.Text.RegularExpressions;

namespace solneren.Tests;

public class StoresTests : IClassFixture<Site>
{
    readonly Site site;
    public StoresTests(Site site) { this.site = site; }

    // An admin with the store list emptied and one store added through stores.aspx.
    Browser AdminWithStore(string name)
    {
        // Emptying store_tab makes the store count start at zero, which the store limit test
        // relies on, and clears names left by earlier tests.
        site.Sql("delete from store_tab;");
        var admin = AdminLoginTests.Login(site);
        AddStore(admin, name);
        Assert.Contains("添加完成", admin.Html);
        return admin;
    }

    static void AddStore(Browser admin, string name)
    {
        admin.Get("admin2006/stores.aspx");
        // TextBox1 holds the new store name and Button2 submits it; the resulting page stays in
        // admin.Html for the caller's checks.
        admin.Click("Button2", new() { ["TextBox1"] = name });
    }

    // The grid row (or repeater row) that holds the text.
    static string Row(string html, string text) =>
        Regex.Matches(html, "<tr[^>]*>.*?</tr>", RegexOptions.Singleline).First(m => m.Value.Contains(text)).Value;

    // The __doPostBack target of the link with the given text in the row that holds rowText.
    static string Link(string html, string rowText, string link) =>
        Regex.Match(Row(html, rowText), "__doPostBack\\(&#39;([^&]+)&#39;,&#39;&#39;\\)\">" + link + "<").Groups[1].Value;

    /// <summary>
    /// These are the names of the row's text inputs, in page order. They exist only after the row's
    /// 编辑 link has been posted back, and the tests index them by position.
    /// </summary>
    static string[] Inputs(string html, string rowText) =>
        Regex.Matches(Row(html, rowText), "<input type=\"text\"[^>]*name=\"([^\"]+)\"").Select(m => m.Groups[1].Value).ToArray();

    // The check box just before the text.
    static string Box(string html, string text) =>
        Regex.Match(html, "type=\"checkbox\" name=\"([^\"]+)\" (?:checked=\"checked\" )?/>(?:</td><td>)?" + text).Groups[1].Value;

    [Fact]
    public void StoreIsAddedAndTheSixthIsRefused()
    {
        var admin = AdminWithStore("一号店");
        foreach (var name in new[] { "二号店", "三号店", "Joe's" }) AddStore(admin, name);
        Assert.Contains("新分店名为：“Joe\\u0027s”添加完成", admin.Html);
        AddStore(admin, "五号店");
        Assert.Contains("五号店", admin.Html);
        AddStore(admin, "六号店");
        Assert.Contains("分店数量以达到上限", admin.Html);
        Assert.Equal("5", site.Sql("select count(*) from store_tab;"));
    }

    [Fact]
    public void CityAndRoadsAreAddedAndAssignedAndCheckoutFindsTheStore()
    {
        var admin = AdminWithStore("湖滨店");
        admin.Get("admin2006/area.aspx");
        // A city is added with TextBox2 and Button2, then picked in DropDownList1 by postback so
        // that Button1 adds roads under it.
        admin.Click("Button2", new() { ["TextBox2"] = "厦门" });
        admin.PostBack("DropDownList1", fields: new() { ["DropDownList1"] = "厦门" });
        admin.Click("Button1", new() { ["TextBox1"] = "湖滨路" });
        Assert.Contains("已添加地区", admin.Html);
        admin.Click("Button1", new() { ["TextBox1"] = "中山路" });
        Assert.Contains("湖滨路", admin.Html);

        admin.Get("admin2006/stores.aspx");
        admin.PostBack("DropDownList2", fields: new() { ["DropDownList2"] = "厦门" });
        // Ticks only the 湖滨路 box, found by the label after it, and assigns that road to the store
        // picked in DropDownList1; the 中山路 row must stay without the store.
        admin.Click("Button1", new() { [Box(admin.Html, "湖滨路")] = "on", ["DropDownList1"] = "湖滨店" });
        Assert.Contains("湖滨店", Row(admin.Html, "湖滨路"));
        Assert.DoesNotContain("湖滨店", Row(admin.Html, "中山路"));
        // The city's own row is the one whose add_road equals add_city; it should carry this
        // i_class text once a road in the city has a store.
        Assert.Equal("已有分店", site.Sql("select i_class from add_tab where add_city='厦门' and add_road='厦门';"));

        site.Sql("insert into veg_tab (veg_name,veg_price,veg_lei,store_names) values ('湖滨饭',30,'快餐','');");
        var member = PublicSiteTests.MemberLogin(site);
        // buyRecord.aspx gets the dish id read back from the database and a quantity of 1 before
        // checkout on buyNext.aspx.
        member.Get($"buyRecord.aspx?prodid={site.Sql("select id from veg_tab where veg_name='湖滨饭';")}&num=1");
        member.Get("buyNext.aspx");
        member.PostBack("DropDownList2", fields: new() { ["DropDownList2"] = "厦门" });
        Assert.Contains("id=\"Label1\">湖滨店<", member.Html);
    }

    [Fact]
    public void RoadAndCityAreDeleted()
    {
        var admin = AdminLoginTests.Login(site);
        admin.Get("admin2006/area.aspx");
        admin.Click("Button2", new() { ["TextBox2"] = "泉州" });
        admin.PostBack("DropDownList1", fields: new() { ["DropDownList1"] = "泉州" });
        admin.Click("Button1", new() { ["TextBox1"] = "东街" });
        // The city itself is an add_tab row whose add_road is the city name, so its id is looked
        // up by add_road.
        string road = site.Sql("select id from add_tab where add_road='东街';"), city = site.Sql("select id from add_tab where add_road='泉州';");
        Assert.Contains($"gogo3('{road}','泉州','", admin.Html);
        // Deletion uses the same query-string parameters the page's gogo3 calls carry: first the
        // road, then the city row.
        admin.Get($"admin2006/area.aspx?delete_id={road}&add_city=泉州&where_str=泉州&ToPage=1");
        Assert.DoesNotContain("东街", admin.Html);
        admin.Get($"admin2006/area.aspx?delete_id={city}&add_city=泉州&where_str=所有城市&ToPage=1");
        Assert.Equal("", site.Sql("select id from add_tab where add_city='泉州';"));

        admin.Click("Button2", new() { ["TextBox2"] = "Xi'an" });
        Assert.Contains("新分店名为：“Xi\\u0027an”添加完成", admin.Html);
        admin.PostBack("DropDownList1", fields: new() { ["DropDownList1"] = "Xi'an" });
        admin.Click("Button1", new() { ["TextBox1"] = "Road 1" });
        Assert.Matches($"gogo3\\('{site.Sql("select id from add_tab where add_road='Road 1';")}','Xi\\\\u0027an','\\d+','Xi\\\\u0027an'\\);", admin.Html);
        // The doubled quote is SQL's escape; the city and road rows share add_city, so one delete
        // removes both.
        site.Sql("delete from add_tab where add_city='Xi''an';");
    }

    [Fact]
    public void StoreMenuIsTickedAndThePublicMenuOffersOnlyTickedDishes()
    {
        // 炒饭丙 already lists 新菜单店|, which contains 菜单店|, so unticking it for 菜单店 must leave the
        // longer name untouched.
        site.Sql("insert into veg_tab (veg_name,veg_price,veg_lei,store_names) values ('炒饭甲',8,'快餐',''),('炒饭乙',9,'快餐',''),('炒饭丙',9,'快餐','新菜单店|');");
        var admin = AdminWithStore("菜单店");
        admin.Get("admin2006/store_menu.aspx");
        // A null box drops 炒饭丙 from the post so it is submitted unticked; 炒饭乙 keeps whatever state
        // the page gave it.
        admin.Click("Button1", new() { [Box(admin.Html, "炒饭甲")] = "on", [Box(admin.Html, "炒饭丙")] = null, ["DropDownList2"] = "菜单店" });
        Assert.Contains("菜单已更新完成", admin.Html);
        // store_names lists store names, each followed by |, so ticking 炒饭甲 gives 菜单店|.
        Assert.Equal("菜单店|", site.Sql("select store_names from veg_tab where veg_name='炒饭甲';"));
        Assert.Equal("新菜单店|", site.Sql("select store_names from veg_tab where veg_name='炒饭丙';"));

        // Tying the member to the store makes index.aspx show that store's menu, where each
        // offered dish has an input named num plus its id.
        site.Sql("update users_tab set store_name='菜单店' where username='member';");
        string home = PublicSiteTests.MemberLogin(site).Get("index.aspx");
        Assert.Contains($"name='num{site.Sql("select id from veg_tab where veg_name='炒饭甲';")}'", home);
        Assert.DoesNotContain($"name='num{site.Sql("select id from veg_tab where veg_name='炒饭乙';")}'", home);
    }

    [Fact]
    public void StoreRenameReachesTheMemberAndHisOrders()
    {
        var admin = AdminWithStore("旧名店");
        // The dish also lists 城旧名店 and 城新名店, which contain the old and new names, so the rename
        // must change only the exact entry: 城旧名店|旧名店|城新名店| becomes 城旧名店|新名店|城新名店|.
        site.Sql("update users_tab set store_name='旧名店' where username='member';" +
            "insert into order_tab (userid,ord_num,ord_state,shop_id,veg_price,ord_time) values ('member','20261210001',1,'旧名店',20,datetime('now'));" +
            "insert into veg_tab (veg_name,veg_price,veg_lei,store_names) values ('改名饭',8,'快餐','城旧名店|旧名店|城新名店|');");
        admin.Get("admin2006/store_edit.aspx");
        admin.PostBack(Link(admin.Html, "旧名店", "编辑"));
        admin.PostBack(Link(admin.Html, "旧名店", "更新"), fields: new() { [Inputs(admin.Html, "旧名店")[0]] = "新名店" });
        Assert.Contains("新名店", admin.Html);
        var member = PublicSiteTests.MemberLogin(site);
        Assert.Contains("新名店", member.Get("user_index.aspx?action=edit"));
        Assert.Contains("新名店", Row(member.Get("user_index.aspx?action=edit_order"), "20261210001"));
        Assert.Equal("城旧名店|新名店|城新名店|", site.Sql("select store_names from veg_tab where veg_name='改名饭';"));
        // Deleting the renamed store removes only its own entry from store_names.
        admin.PostBack(Link(admin.Html, "新名店", "删除"));
        Assert.Equal("城旧名店|城新名店|", site.Sql("select store_names from veg_tab where veg_name='改名饭';"));
        // Resets the order, the dish and the member's store so later tests on the shared database
        // start from the same state.
        site.Sql("delete from order_tab; delete from veg_tab where veg_name='改名饭'; update users_tab set store_name='' where username='member';");
    }

    [Fact]
    public void SenderIsAddedEditedAndDeleted()
    {
        var admin = AdminWithStore("送餐店");
        admin.Get("admin2006/sender_manage.aspx");
        admin.Click("Button1", new() { ["DropDownList1"] = "送餐店", ["TextBox1"] = "小王", ["TextBox3"] = "王五" });
        Assert.Contains("添加已完成", admin.Html);
        admin.PostBack(Link(admin.Html, "小王", "编辑"));
        var boxes = Inputs(admin.Html, "小王");
        // The boxes are read after 编辑 because only the edit row has them, and both change in one
        // 更新 postback.
        admin.PostBack(Link(admin.Html, "小王", "更新"), fields: new() { [boxes[0]] = "小李", [boxes[1]] = "李四" });
        Assert.Contains("李四", Row(admin.Html, "小李"));
        admin.PostBack(Link(admin.Html, "小李", "删除"));
        Assert.DoesNotContain("小李", admin.Html);
    }

    [Fact]
    public void StoreManagerIsAddedEditedLogsInToHisStoreAndIsDeleted()
    {
        var admin = AdminWithStore("经理店");
        admin.Get("admin2006/store_manager.aspx");
        admin.Click("Button1", new() { ["DropDownList1"] = "经理店", ["TextBox3"] = "店长甲", ["TextBox4"] = "pw1" });
        Assert.Contains("添加已完成", admin.Html);
        admin.PostBack(Link(admin.Html, "店长甲", "编辑"));
        admin.PostBack(Link(admin.Html, "店长甲", "更新"), fields: new() { [Inputs(admin.Html, "店长甲")[0]] = "pw2" });

        // The manager logs in with the password set by the update, not the one given at creation.
        var manager = AdminLoginTests.Login(site, "店长甲", "pw2");
        Assert.Contains("登陆成功", manager.Html);
        // admin_limit holds the manager's store name, decoded from the raw UTF-8 cookie bytes.
        Assert.Equal("经理店", manager.Cookie("admin_limit"));
        // One order is in the manager's store and one in another, and allorders.aspx must list
        // only the first.
        site.Sql("insert into order_tab (userid,ord_num,ord_state,shop_id,veg_price,ord_time) values"
            + " ('member','20261210101',1,'经理店',20,datetime('now')),('member','20261210102',1,'别的店',20,datetime('now'));");
        string orders = manager.Get("admin2006/allorders.aspx");
        Assert.Contains("20261210101", orders);
        Assert.DoesNotContain("20261210102", orders);
        Assert.Contains("只能管理订单", manager.Get("admin2006/store_manager.aspx"));
        site.Sql("delete from order_tab;");

        admin.PostBack(Link(admin.Html, "店长甲", "删除"));
        Assert.Equal("", site.Sql("select id from admin_tab where admin_name='店长甲';"));
    }

    [Fact]
    public void HeadAdminPasswordAndRoleAreChangedAndDeleted()
    {
        site.Sql("insert into admin_tab (admin_name,admin_pwd,admin_limit,admin_manage,admin_lei) values ('副总','x','待分配','01',0);");
        var admin = AdminLoginTests.Login(site);
        admin.Get("admin2006/admins_edit.aspx");
        admin.PostBack(Link(admin.Html, "副总", "编辑"));
        var row = Row(admin.Html, "副总");
        // The edit row has a role select as well as the password box; the select's generated name
        // is read from the row markup.
        string list = Regex.Match(row, "<select name=\"([^\"]+)\"").Groups[1].Value;
        admin.PostBack(Link(admin.Html, "副总", "更新"), fields: new() { [Inputs(admin.Html, "副总")[0]] = "newpw", [list] = "总店长" });
        Assert.Contains("总店长", Row(admin.Html, "副总"));
        // Logging in with the new password shows it was stored, and the admin_limit cookie carries
        // the new role.
        Assert.Equal("总店长", AdminLoginTests.Login(site, "副总", "newpw").Cookie("admin_limit"));
        admin.PostBack(Link(admin.Html, "副总", "删除"));
        Assert.DoesNotContain("副总", admin.Html);
    }

    [Fact]
    public void MemberBalanceAndPointsAreEditedAndShowInTheMemberBox()
    {
        var admin = AdminLoginTests.Login(site);
        admin.Get("admin2006/user_manage.aspx");
        admin.PostBack(Link(admin.Html, "member", "编辑"));
        var boxes = Inputs(admin.Html, "member");
        // The first edit box takes the balance 88 and the second the points 66, and both pages
        // check them in that order.
        admin.PostBack(Link(admin.Html, "member", "更新"), fields: new() { [boxes[0]] = "88", [boxes[1]] = "66" });
        Assert.Matches("88.*66", Row(admin.Html, "member"));
        // One group member has angle brackets, to check that userIfo.aspx writes them as &lt; and
        // &gt;.
        site.Sql("insert into user_group (userid,user_name) values ('member','小明'), ('member','王<二>');");
        Assert.Matches("(?s)88.*66.*小明.*王&lt;二&gt;<br", admin.Get("admin2006/userIfo.aspx?userid=member"));
        // A fresh Browser without login cookies must not see the member's details.
        Assert.DoesNotContain("小明", site.Browser().Get("admin2006/userIfo.aspx?userid=member"));
        // Tags are stripped so each label and number match even when markup separates them.
        var box = Regex.Replace(PublicSiteTests.MemberLogin(site).Get("index.aspx"), "<[^>]*>", "");
        Assert.Contains("餐币余额: 88", box);
        Assert.Contains("积分: 66", box);
    }

    [Fact]
    public void CardsAreListedAndFiltered()
    {
        var admin = AdminWithStore("卡店");
        // K001 is unused with no store, and K002 is used by member at 卡店; DropDownList1 filters
        // the list by use and DropDownList2 by store.
        site.Sql("insert into cards_tab (card_num,card_pwd,card_cb,use_user,use_store) values ('K001','p1',50,'未使用',null),('K002','p2',30,'member','卡店');");
        admin.Get("admin2006/manage_card.aspx");
        Assert.Contains("K001", admin.Html);
        Assert.Contains("K002", admin.Html);
        admin.PostBack("DropDownList1", fields: new() { ["DropDownList1"] = "未使用" });
        Assert.Contains("K001", admin.Html);
        Assert.DoesNotContain("K002", admin.Html);
        admin.PostBack("DropDownList1", fields: new() { ["DropDownList1"] = "已使用", ["DropDownList2"] = "卡店" });
        Assert.DoesNotContain("K001", admin.Html);
        admin.PostBack(Link(admin.Html, "K002", "删除"));
        Assert.Equal("", site.Sql("select id from cards_tab where card_num='K002';"));
    }
}
