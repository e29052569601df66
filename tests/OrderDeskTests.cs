/*
 * Tests the admin order desk. Orders are written straight into order_tab, the way checkout leaves
 * them. An admin or a store manager logs in through AdminLoginTests.Login, and the tests then
 * follow the order board, the all-orders grid, and the slip and detail pages. Results are checked
 * by SQL on order rows and on member balances. The store-manager test adds admin rows limited to
 * one store, then checks that other stores' orders stay hidden and unchanged however they are
 * addressed.
 */
using System.Text.RegularExpressions;
using System.Web;

namespace solneren.Tests;

public class OrderDeskTests : IClassFixture<Site>
{
    readonly Site site;
    public OrderDeskTests(Site site) { this.site = site; }

    // An order of today by the seeded member, as checkout writes it: a header row and two dish rows of two diners.
    void Order(string num, string store, string payLei = "上门收费", int paid = 0)
    {
        // SQLite's localtime "now" makes every seeded order one of today's.
        const string now = "strftime('%Y-%m-%d %H:%M:%S','now','localtime')";
        // The header row has ord_state 1 and veg_price 25, the sum of its two dishes, and holds
        // the store, payment and sender. Each dish row has ord_state 0 and holds a dish, its price
        // and the diner. So ord_state>0 selects the header, and a whole order counts three rows.
        site.Sql("insert into order_tab (userid,veg_price,ord_num,ord_state,arr_time,user_add,shop_id,user_state,cb_pay,pay_lei,sender_name,ord_time)" +
            $" values ('member',25,'{num}',1,'12:30','湖滨路','{store}','会员',{paid},'{payLei}','未分配',{now});" +
            "insert into order_tab (userid,veg_name,veg_price,user_name,ord_num,ord_state,cb_pay,ord_time)" +
            $" values ('member','鱼香肉丝',15,'小明','{num}',0,0,{now}), ('member','可乐',10,'小红','{num}',0,0,{now});");
    }

    // The order board main.aspx frames, as the admin's browser opens it.
    static string Board(Browser admin)
    {
        admin.Get("admin2006/main.aspx");
        // main.aspx shows the board in an iframe with a './'-relative src. That src is loaded
        // under admin2006/ and its HTML returned, which leaves the browser on the board.
        return admin.Get("admin2006/" + Regex.Match(admin.Html, "<iframe[^>]*src='\\./([^']*)'").Groups[1].Value);
    }

    [Fact]
    public void LoginLeadsToTheFramesetWithTopMenuAndMain()
    {
        var admin = AdminLoginTests.Login(site);
        admin.Get("admin2006/index.aspx");
        // The admin index is a frameset of top, menu and main.
        foreach (var frame in new[] { "top.aspx", "menu.aspx", "main.aspx" }) Assert.Contains($"src=\"{frame}\"", admin.Html);
        Assert.Contains("总店长", admin.Get("admin2006/top.aspx"));
        foreach (var page in new[] { "allorders.aspx", "stores.aspx", "statistics1.aspx", "logout.aspx" }) Assert.Contains(page, admin.Get("admin2006/menu.aspx"));
        // The main page links the board for all stores, with shop_id UTF-8 URL-encoded.
        Assert.Contains("order.aspx?shop_id=" + HttpUtility.UrlEncode("所有订单"), admin.Get("admin2006/main.aspx"));
    }

    [Fact]
    public void MemberOrderShowsOnTheBoardAndInAllOrders()
    {
        Order("7001", "湖滨店");
        var admin = AdminLoginTests.Login(site);
        Assert.Contains("allOrder.aspx?ord_num=7001", Board(admin));
        Assert.Contains(">7001<", admin.Get("admin2006/allorders.aspx"));
    }

    [Fact]
    public void BoardArrangesAssignsASenderAndCompletesTheOrder()
    {
        Order("7002", "中山店");
        // Adds two senders for the store, one named A&B to test encoding. It also zeroes the
        // member's points so the completion's award can be read.
        site.Sql("insert into sender_tab (sender_name,store_name) values ('老王','中山店'), ('A&B','中山店'); update users_tab set u_cent=0 where username='member';");
        var admin = AdminLoginTests.Login(site);
        Board(admin);
        // ord_state>0 picks the order's header row.
        string id = site.Sql("select id from order_tab where ord_num='7002' and ord_state>0;");
        // Board options carry action URLs of the form './order.aspx?...&id=N&end'. Link pulls this
        // order's URL from the page the browser last received, so every order.aspx response must
        // show the board again for the next Link to work. end is matched as a regex fragment; the
        // encoded values used here hold no regex characters.
        string Link(string end) => Regex.Match(admin.Html, $"value='\\./(order\\.aspx\\?[^']*&id={id}&{end})'").Groups[1].Value;
        admin.Get("admin2006/" + Link("orderState=2"));
        // After orderState=2 arranges the order, the sender list shows A&B HTML-encoded.
        Assert.Contains(">A&amp;B</option>", admin.Html);
        // UrlEncode turns A&B into A%26B, so the name stays one parameter. The row keeps state 2
        // and stores A&B whole.
        admin.Get("admin2006/" + Link("sender_name=" + HttpUtility.UrlEncode("A&B")));
        Assert.Equal("2|A&B", site.Sql("select ord_state, sender_name from order_tab where id=" + id));
        // Choosing another sender replaces the stored one.
        admin.Get("admin2006/" + Link("sender_name=" + HttpUtility.UrlEncode("老王")));
        Assert.Equal("2|老王", site.Sql("select ord_state, sender_name from order_tab where id=" + id));
        admin.Get("admin2006/" + Link("orderState=3"));
        Assert.Equal("3", site.Sql("select ord_state from order_tab where id=" + id));
        // Completing the order sets state 3 and raises the member's points from 0 to 25, the
        // header's veg_price.
        Assert.Equal("25", site.Sql("select u_cent from users_tab where username='member';"));
    }

    [Fact]
    public void SlipAndDetailPagesShowTheDishesByDiner()
    {
        Order("7003", "湖滨店");
        var admin = AdminLoginTests.Login(site);
        string slip = admin.Get("admin2006/printorder.aspx?username=member&order_num=7003&action_str=1");
        // The slip lists each diner's dishes after the name, each dish followed by 、, together
        // with the price. printit(); is the page's print call.
        Assert.Matches("小明：.*鱼香肉丝、.*15", slip);
        Assert.Contains("printit();", slip);
        Assert.Matches("小红</td><td>可乐</td><td>10<", admin.Get("admin2006/allOrder.aspx?ord_num=7003"));
        // Gives 小红's dish row markup characters, to check that both pages HTML-encode diner and
        // dish names.
        site.Sql("update order_tab set user_name='王<二>', veg_name='A&B' where ord_num='7003' and user_name='小红';");
        Assert.Contains("王&lt;二&gt;：</td><td align='left' valign='top'>A&amp;B、", admin.Get("admin2006/printorder.aspx?username=member&order_num=7003&action_str=1"));
        Assert.Contains("<tr><td>王&lt;二&gt;</td>", admin.Get("admin2006/allOrder.aspx?ord_num=7003"));
    }

    [Fact]
    public void DeletingACoinPaidOrderRefundsTheMember()
    {
        // The order is paid with 25 coins and the member's coin balance is zeroed.
        Order("7004", "湖滨店", "餐币收费", 25);
        site.Sql("update users_tab set u_money=0 where username='member';");
        var admin = AdminLoginTests.Login(site);
        // The delete link is taken from the board's href for this order.
        admin.Get("admin2006/" + Regex.Match(Board(admin), "href=\"\\./(order\\.aspx\\?action=del&ord_num=7004[^\"]*)\"").Groups[1].Value);
        Assert.Equal("0", site.Sql("select count(*) from order_tab where ord_num='7004';"));
        // All three rows go, and the 25 coins return to the member.
        Assert.Equal("25", site.Sql("select u_money from users_tab where username='member';"));
    }

    [Fact]
    public void AllOrdersSearchesEditsAndDeletes()
    {
        Order("7005", "东门店", "餐币收费", 25);
        Order("7006", "东门店");
        site.Sql("update users_tab set u_money=0, u_cent=0 where username='member';");
        var admin = AdminLoginTests.Login(site);
        admin.Get("admin2006/allorders.aspx");
        // Searches the grid by order number, which leaves only 7005 listed.
        admin.Click("Button1", new() { ["DropDownList1"] = "订单号", ["TextBox1"] = "7005" });
        Assert.Contains(">7005<", admin.Html);
        Assert.DoesNotContain(">7006<", admin.Html);
        // ctl02 names the grid's first item row, here 7005. LinkButton1 is posted first, then
        // LinkButton2 with that row's DropDownList3 set to 完 成.
        admin.PostBack("DataGrid1$ctl02$LinkButton1");
        admin.PostBack("DataGrid1$ctl02$LinkButton2", fields: new() { ["DataGrid1$ctl02$DropDownList3"] = "完 成" });
        Assert.Equal("3", site.Sql("select ord_state from order_tab where ord_num='7005' and ord_state>0;"));
        // Completing through the grid awards the same 25 points as the board does.
        Assert.Equal("25", site.Sql("select u_cent from users_tab where username='member';"));
        // LinkButton4 deletes the order and reports its number.
        admin.PostBack("DataGrid1$ctl02$LinkButton4");
        Assert.Contains("订单号为“7005”已被删除", admin.Html);
        Assert.Equal("0", site.Sql("select count(*) from order_tab where ord_num='7005';"));
        Assert.Equal("0", site.Sql("select u_money from users_tab where username='member';")); // a completed order is not refunded
    }

    [Fact]
    public void StoreManagerSeesOnlyHisStoreAndOthersAreTurnedAway()
    {
        Order("7007", "西门店");
        Order("7008", "北门店");
        // xm is limited to 西门店 with admin_lei 1; dfp is limited to 待分配 with admin_lei 0. Both
        // carry the same password hash, and each is logged in by name alone.
        site.Sql("insert into admin_tab (admin_name,admin_pwd,admin_limit,admin_manage,admin_lei) values " +
            "('xm','21232F297A57A5A743894A0E4A801FC3','西门店','',1), ('dfp','21232F297A57A5A743894A0E4A801FC3','待分配','',0);");
        var manager = AdminLoginTests.Login(site, "xm");
        string board = Board(manager);
        Assert.Contains("ord_num=7007", board);
        Assert.DoesNotContain("ord_num=7008", board);
        string all = manager.Get("admin2006/allorders.aspx");
        Assert.Contains(">7007<", all);
        Assert.DoesNotContain(">7008<", all);
        // Asking directly for another store's board is refused with 您越权了.
        Assert.Contains("您越权了", manager.Get("admin2006/order.aspx?shop_id=北门店"));
        // another store's order, by its id or number through his own store's links, is left as it is
        string other = site.Sql("select id from order_tab where ord_num='7008' and ord_state>0;");
        // Each request keeps his own shop_id while naming 7008 by id or by number. The last one
        // sends an unknown action against his own order 7007.
        foreach (var change in new[] { $"id={other}&orderState=3", $"id={other}&sender_name=xm", "action=del&ord_num=7008", "action=x&ord_num=7007" })
            manager.Get("admin2006/order.aspx?shop_id=西门店&" + change);
        // The 7008 header keeps state 1 and sender 未分配, its three rows remain, and 7007 keeps its
        // three rows too.
        Assert.Equal("1|未分配|3", site.Sql("select ord_state, sender_name, (select count(*) from order_tab where ord_num='7008') from order_tab where id=" + other));
        Assert.Equal("3", site.Sql("select count(*) from order_tab where ord_num='7007';"));
        // a store named with '&' has its board and its links
        Order("7010", "南&北店");
        site.Sql("insert into admin_tab (admin_name,admin_pwd,admin_limit,admin_manage,admin_lei) values ('nb','21232F297A57A5A743894A0E4A801FC3','南&北店','',1);");
        var nb = AdminLoginTests.Login(site, "nb");
        // The board's own link must carry the store name so that '&' does not split shop_id;
        // following it sets state 2.
        nb.Get("admin2006/" + Regex.Match(Board(nb), "value='\\./(order\\.aspx\\?[^']*&orderState=2)'").Groups[1].Value);
        Assert.Equal("2", site.Sql("select ord_state from order_tab where ord_num='7010' and ord_state>0;"));
        // check_admin.aspx with manage_str 09 is refused to a store manager.
        Assert.Contains("权限不够", manager.Get("admin2006/check_admin.aspx?manage_str=09"));
        var unassigned = AdminLoginTests.Login(site, "dfp");
        // An admin whose limit names no store gets a notice on main.aspx instead of a board.
        Assert.Contains("您的辖下没有分店可管理", unassigned.Get("admin2006/main.aspx"));
    }

    [Fact]
    public void PhoneOrderOpensTheShopAsTheMember()
    {
        var admin = AdminLoginTests.Login(site);
        admin.Get("admin2006/main.aspx");
        // Button2 with a member name switches the admin's browser to that member.
        admin.Click("Button2", new() { ["TextBox2"] = "member" });
        Assert.Contains("window.open('../index.aspx'", admin.Html);
        // The admin's browser now holds the member's username cookie, so the shop's index.aspx
        // greets the member.
        Assert.Equal("member", admin.Cookie("username"));
        Assert.Contains("member", admin.Get("index.aspx"));
    }

    [Fact]
    public void LogoutClearsTheCookiesAndThePagesSendBackToLogin()
    {
        var admin = AdminLoginTests.Login(site);
        admin.Get("admin2006/logout.aspx");
        // Logout sets both cookies to "no" rather than removing them.
        Assert.Equal("no", admin.Cookie("admin_user"));
        Assert.Equal("no", admin.Cookie("admin_limit"));
        admin.Get("admin2006/index.aspx");
        // index.aspx ends on login.aspx through a followed redirect. main.aspx instead returns a
        // script that sets location.href.
        Assert.EndsWith("admin2006/login.aspx", admin.Url);
        Assert.Contains("location.href='./login.aspx'", admin.Get("admin2006/main.aspx"));
    }
}
