/*
 * Covers the public shop pages as a visitor or a logged-in member: login and logout through the
 * home page's login control, dish lists with category paging and quantity ordering, a member's
 * store limiting which dishes can be ordered, search over dishes and news, and the site text
 * pages. User-control fields carry a generated name prefix, so MemberLogin and Search read that
 * prefix from the current page before posting. Rows are seeded and checked through SQL on the
 * shared Site.
 */
using System.Net;
using System.Text.RegularExpressions;

namespace solneren.Tests;

public class PublicSiteTests : IClassFixture<Site>
{
    readonly Site site;
    public PublicSiteTests(Site site) { this.site = site; }

    // Logs a member in through the home page's login.ascx, as a browser would.
    public static Browser MemberLogin(Site site, string name = "member", string password = "123456")
    {
        var browser = site.Browser();
        browser.Get("index.aspx");
        // The prefix is whatever precedes TextBox1 in the control's field name.
        string box = Regex.Match(browser.Html, "name=\"([^\"]*)TextBox1\"").Groups[1].Value;
        // Posts the name and password with the same control's ImageButton1. Callers read the
        // outcome from Html and from the username cookie.
        browser.Click(box + "ImageButton1", new() { [box + "TextBox1"] = name, [box + "TextBox2"] = password });
        return browser;
    }

    [Fact]
    public void SeededMemberLogsInSeesBalanceAndPointsAndLogsOut()
    {
        site.Sql("update users_tab set u_money=35, u_cent=120 where username='member';");
        var browser = MemberLogin(site);
        Assert.Contains("登陆成功", browser.Html);
        Assert.Equal("member", browser.Cookie("username"));
        // Tags are stripped because the labels and values sit in separate elements.
        var box = Regex.Replace(browser.Get("index.aspx"), "<[^>]*>", "");
        Assert.Contains("欢迎您: member", box);
        Assert.Contains("餐币余额: 35", box);
        Assert.Contains("积分: 120", box);
        browser.Get("logout.aspx");
        Assert.Contains("您已退出登陆", browser.Html);
        // Logout sets the username cookie to "no", and the login box returns.
        Assert.Equal("no", browser.Cookie("username"));
        Assert.Contains("会员登陆", browser.Get("index.aspx"));
    }

    [Fact]
    public void WrongPasswordIsRefused()
    {
        var browser = MemberLogin(site, password: "wrong");
        Assert.Contains("用户名或密码错误", browser.Html);
        // A refused login sets no username cookie at all.
        Assert.Null(browser.Cookie("username"));
    }

    // Searches through the search.ascx box of the current page.
    static void Search(Browser browser, string text, string lei)
    {
        // Reads the prefix from DropDownList1's name, then posts the text and category with that
        // control's ImageButton1.
        string box = Regex.Match(browser.Html, "name=\"([^\"]*)DropDownList1\"").Groups[1].Value;
        browser.Click(box + "ImageButton1", new() { [box + "TextBox1"] = text, [box + "DropDownList1"] = lei });
    }

    [Fact]
    public void HomePageListsDishesByCategoryPagesAndOrdersTheQuantity()
    {
        // Seeds one dish each in the 快餐, 小炒 and 饮料 categories, plus eleven set meals 套餐01..套餐11
        // with sort_num 1..11. All have empty store_names.
        site.Sql("insert into veg_tab (veg_name, veg_price, veg_lei, store_names) values ('快餐A', 8, '快餐', ''), ('西红柿炒鸡蛋', 15, '小炒', ''), ('鲜榨西瓜汁饮', 3, '饮料', '');"
            + string.Concat(Enumerable.Range(1, 11).Select(i => $"insert into veg_tab (veg_name, veg_price, veg_lei, sort_num, store_names) values ('套餐{i:00}', 12, '套餐', {i}, '');")));
        var browser = MemberLogin(site);
        string home = browser.Get("index.aspx");
        Assert.Contains("套餐11", home);
        Assert.Contains("快餐A", home);
        // The set-meal list opens with the highest sort_num, so 套餐01 falls to page 2.
        Assert.DoesNotContain("套餐01", home);
        // The page-2 href is HTML-encoded and may be relative, so it is decoded and then resolved
        // against the current URL.
        string next = WebUtility.HtmlDecode(Regex.Match(home, "href=\"([^\"]*tiaocan_ToPage=2[^\"]*)\"").Groups[1].Value);
        Assert.Contains("套餐01", browser.Get(new Uri(new Uri(browser.Url), next).ToString()));
        // Names are cut by their length in GBK, two bytes a Chinese character.
        Assert.Contains("西红柿炒鸡蛋 ￥15", browser.Get("index.aspx?action=veg"));
        Assert.Contains("鲜榨西瓜汁饮 ￥3", browser.Get("index.aspx?action=drink"));

        string id = site.Sql("select id from veg_tab where veg_name='套餐11';");
        Assert.Contains($"name='num{id}'", home);
        // The buy script reads the quantity box by its name and opens buyRecord.aspx with its
        // value, or with 1 when the box is empty.
        Assert.Contains($"getElementsByName('num{id}')[0];if(n)window.open('./buyRecord.aspx?prodid={id}&num='+(n.value||1)", home);
        browser.Get($"buyRecord.aspx?prodid={id}&num=2");
        // Buying 2 writes two order_temp rows, one per portion.
        Assert.Equal("2", site.Sql("select count(*) from order_temp where userid='member' and veg_name='套餐11';"));
    }

    [Fact]
    public void DishTheMembersStoreDoesNotSellHasNoQuantityBox()
    {
        // east belongs to 东店, while the new dish lists only 西店 in its '|'-ended store_names. Its
        // sort_num of 99 keeps it on the first page.
        site.Sql("insert into users_tab (username, userpwd, store_name) values ('east', 'E10ADC3949BA59ABBE56E057F20F883E', '东店');"
            + "insert into veg_tab (veg_name, veg_price, veg_lei, sort_num, store_names) values ('西店套餐', 20, '套餐', 99, '西店|');");
        string id = site.Sql("select id from veg_tab where veg_name='西店套餐';");
        // A visitor without a store still gets the quantity box.
        Assert.Contains($"name='num{id}'", site.Browser().Get("index.aspx"));
        var browser = MemberLogin(site, "east");
        string home = browser.Get("index.aspx");
        Assert.Contains("西店套餐", home);
        Assert.DoesNotContain($"name='num{id}'", home);
        // For east the dish is listed without a box, and the page carries a prodid=99999 link.
        Assert.Contains("prodid=99999", home);
    }

    [Fact]
    public void SearchFindsDishesByNameAndNewsByTitle()
    {
        site.Sql("insert into veg_tab (veg_name, veg_price, veg_lei, store_names) values ('干煸宫保鸡丁', 18, '小炒', '');"
            + "insert into news_tab (news_name, news_time, news_content, news_lei) values ('开业酬宾通知全场八折', '2026-01-02 10:00:00', '内容', '新闻');");
        var browser = site.Browser();
        browser.Get("index.aspx?action=veg");
        // Searches 小炒 dishes from the dish page.
        Search(browser, "鸡丁", "小炒");
        Assert.Contains("干煸宫保鸡丁 ￥18", browser.Html);
        Search(browser, "酬宾", "新闻");
        // The search result shows the ten-character title followed by twenty dots.
        Assert.Contains("开业酬宾通知全场八折....................</a>", browser.Html);
        // The side box, the home page's and the article page's lists each fit the title to their own width.
        Assert.Contains("开业酬宾通知全场八折</a>", browser.Html);
        // The home page adds four dots and the article page ten dots before a "(".
        Assert.Contains("开业酬宾通知全场八折....</a>", browser.Get("index.aspx"));
        Assert.Contains("开业酬宾通知全场八折..........(", browser.Get("news.aspx?id=" + site.Sql("select id from news_tab where news_lei='新闻';")));
        Search(browser, "没有这道菜", "套餐");
        // A search without matches prints 没有找到.
        Assert.Contains("没有找到", browser.Html);
    }

    [Fact]
    public void AboutCompanyProfileAndTiaoPagesShowTheSiteText()
    {
        // The site text lives in row 1 of set_all.
        site.Sql("update set_all set com_content='<p>公司简介文字</p>', about_us='<p>联系我们文字</p>', tiao='<p>条款文字</p>' where id=1;");
        var browser = site.Browser();
        // Each page prints the stored HTML as is, not encoded.
        Assert.Contains("<p>公司简介文字</p>", browser.Get("about.aspx"));
        Assert.Contains("<p>联系我们文字</p>", browser.Get("about.aspx?lei=about"));
        Assert.Contains("<p>条款文字</p>", browser.Get("tiao.aspx"));
    }
}
