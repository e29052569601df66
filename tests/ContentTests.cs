/*
 * Drives the back office as a logged-in admin and checks the results through public pages and
 * direct SQL on the site's database. Each test logs in with AdminLoginTests.Login and acts through
 * a Browser. It then reads rows with site.Sql, whose result, as the assertions show, joins fields
 * with '|' and rows with newlines. The class shares one Site fixture, so rows one test adds remain
 * for the others, and names are made unique per category to keep searches apart.
 */
using System.Text.RegularExpressions;

namespace solneren.Tests;

// The back office's dishes, news, settings, statistics and database backup, as a new admin uses them.
public class ContentTests : IClassFixture<Site>
{
    readonly Site site;
    public ContentTests(Site site) { this.site = site; }

    [Fact]
    public void DishOfEachCategoryIsAddedEditedSearchedAndDeleted()
    {
        var admin = AdminLoginTests.Login(site);
        var visitor = site.Browser();
        // Maps each category code to the public page that lists it. kuaican and taocan both show
        // on the default home page.
        var menus = new Dictionary<string, string> { ["kuaican"] = "index.aspx", ["taocan"] = "index.aspx", ["xiaochao"] = "index.aspx?action=veg", ["yinliao"] = "index.aspx?action=drink" };
        foreach (var (lei, menu) in menus)
        {
            admin.Get("admin2006/kuaican_add.aspx?lei=" + lei);
            admin.Click("Button1", new() { ["TextBox1"] = "菜" + lei, ["TextBox2"] = "12", ["TextBox4"] = "好吃" });
            Assert.Contains("添加已完成", admin.Html);
            // The new row's id is taken from the table so that the edit and delete URLs can name
            // it.
            string id = site.Sql($"select id from veg_tab where veg_name='菜{lei}'");
            admin.Get("admin2006/veg_edit.aspx?id=" + id);
            admin.Click("Button2", new() { ["TextBox1"] = "新" + lei, ["TextBox2"] = "15" });
            Assert.Contains("已修改完成", admin.Html);
            Assert.Contains("新" + lei, admin.Get($"admin2006/menu_manage.aspx?lei={lei}&search_str=" + Uri.EscapeDataString("新" + lei)));
            // A term that matches nothing must hide the dish, which shows that the search filters
            // rather than listing everything.
            Assert.DoesNotContain("新" + lei, admin.Get($"admin2006/menu_manage.aspx?lei={lei}&search_str=none"));
            // Without lei, the search spans every category.
            Assert.Contains("新" + lei, admin.Get("admin2006/menu_manage.aspx?search_str=" + Uri.EscapeDataString("新" + lei)));
            Assert.Contains("新" + lei, visitor.Get(menu));
            // Deleting is a plain GET with delete_id. The visitor's page is then reloaded to show
            // the dish is gone.
            admin.Get($"admin2006/menu_manage.aspx?lei={lei}&delete_id={id}");
            Assert.DoesNotContain("新" + lei, visitor.Get(menu));
        }
        string html = admin.Get("admin2006/menu_manage.aspx?lei=kuaican&search_str=" + Uri.EscapeDataString("A'B&C"));
        Assert.Contains(@"gogo('kuaican','A\u0027B&C')", html);
        Assert.Contains("search_str=A%27B%26C&amp;lei=kuaican", html);
    }

    [Fact]
    public void NewsAndGuideArticlesArePublishedEditedAndDeleted()
    {
        var admin = AdminLoginTests.Login(site);
        var visitor = site.Browser();
        foreach (var (lei, page) in new[] { ("news", "news.aspx"), ("zn", "orderzn.aspx") })
        {
            admin.Get("admin2006/news_add.aspx?lei=" + lei);
            // FreeTextBox1 is posted as an ordinary form field holding HTML.
            admin.Click("Button1", new() { ["TextBox1"] = "标题" + lei, ["TextBox2"] = "小编", ["FreeTextBox1"] = "<p>正文</p>" });
            Assert.Contains("添加完成", admin.Html);
            Assert.Contains("标题" + lei, visitor.Get(page));
            string id = site.Sql($"select id from news_tab where news_name='标题{lei}'");
            admin.Get("admin2006/news_edit.aspx?id=" + id);
            admin.Click("Button1", new() { ["TextBox1"] = "改过" + lei });
            Assert.Contains("修改完成", admin.Html);
            Assert.Contains("改过" + lei, admin.Get($"admin2006/news_manage.aspx?lei={lei}&search_str=" + Uri.EscapeDataString("改过")));
            Assert.Contains("改过" + lei, admin.Get("admin2006/news_manage.aspx?search_str=" + Uri.EscapeDataString("改过")));
            Assert.Contains("改过" + lei, visitor.Get(page));
            admin.Get($"admin2006/news_manage.aspx?lei={lei}&delete_id={id}");
            Assert.DoesNotContain("改过" + lei, visitor.Get(page));
        }
        string html = admin.Get("admin2006/news_manage.aspx?lei=news&search_str=" + Uri.EscapeDataString("A'B&C"));
        Assert.Contains(@"gogo('news','A\u0027B&C')", html);
        Assert.Contains("search_str=A%27B%26C&amp;lei=news", html);
    }

    [Fact]
    public void EachSettingsPageSavesAndThePublicPagesShowIt()
    {
        var admin = AdminLoginTests.Login(site);
        var visitor = site.Browser();
        admin.Get("admin2006/set_all.aspx");
        admin.Click("Button1", new() { ["TextBox1"] = "好味订餐", ["TextBox7"] = "8888-1234" });
        Assert.Contains("修改完成", admin.Html);
        visitor.Get("index.aspx");
        Assert.Contains("好味订餐", visitor.Html);
        Assert.Contains("8888-1234", visitor.Html);

        admin.Get("admin2006/bulletin.aspx");
        admin.Click("Button1", new() { ["TextBox1"] = "通知", ["TextBox2"] = "今天休息" });
        // The bulletin is checked on the back office's top.aspx, not on a public page.
        Assert.Contains("今天休息", admin.Get("admin2006/top.aspx"));

        // Each tuple gives the settings page, the editor box it saves and the public page that
        // shows the text. about.aspx shows the profile, and about.aspx?lei=about shows the contact
        // text.
        foreach (var (page, box, shown) in new[] { ("com_profile", "FreeTextBox1", "about.aspx"), ("contact_us", "FreeTextBox2", "about.aspx?lei=about"), ("tiao", "FreeTextBox2", "tiao.aspx") })
        {
            admin.Get($"admin2006/{page}.aspx");
            admin.Click("Button1", new() { [box] = $"<b>{page}文字</b>" });
            Assert.Contains("修改完成", admin.Html);
            Assert.Contains($"<b>{page}文字</b>", visitor.Get(shown));
        }

        admin.Get("admin2006/centToMoney.aspx");
        // Sets 300 points to 7 coins. The member's buy_card page must then show that rate.
        admin.Click("Button1", new() { ["TextBox1"] = "300", ["TextBox2"] = "7" });
        Assert.Contains("修改完成", admin.Html);
        var member = PublicSiteTests.MemberLogin(site);
        member.Get("user_index.aspx?action=buy_card");
        Assert.Matches("每 <span[^>]*>300</span> 积分兑换 <span[^>]*>7</span> 餐币", member.Html);
    }

    [Fact]
    public void StatisticsShowTheMonthsTotalAndTheChartIsAJpeg()
    {
        int year = DateTime.Now.Year;
        // Adds three March orders at 一店: two in state 3 worth 30 and 12, and one in state 1 worth
        // 99. The expected month3 total of 30 + 12 = 42 proves that only the state 3 orders are
        // counted.
        site.Sql("insert into add_tab (add_city,add_road,i_class) values ('北京','北京','已有分店'); insert into store_tab (qr_name) values ('一店');" +
            $"insert into order_tab (userid,veg_name,veg_price,ord_state,shop_id,ord_time) values ('member','快餐',30,3,'一店','{year}-03-05 12:00:00'),('member','快餐',12,3,'一店','{year}-03-20 12:00:00'),('member','快餐',99,1,'一店','{year}-03-21 12:00:00');");
        var admin = AdminLoginTests.Login(site);
        admin.Get("admin2006/statistics1.aspx");
        // After this postback, which chooses the store, statistics_tab must hold that store's
        // totals for the year.
        admin.PostBack("DropDownList2", fields: new() { ["DropDownList2"] = "一店" });
        Assert.Equal("42", site.Sql($"select month3 from statistics_tab where year_str='{year}' and store_name='一店'"));
        // The chart URL is copied from the page's img src, so its query string is exactly what the
        // page produced.
        string chart = Regex.Match(admin.Html, "src='(\\./statistics_for_store\\.aspx[^']*)'").Groups[1].Value;
        admin.Get("admin2006/" + chart);
        Assert.Equal("image/jpeg", admin.Response.Content.Headers.ContentType.MediaType);
        // FF D8 is the JPEG start-of-image marker, so the body must really be a JPEG and not only
        // be labelled as one.
        Assert.Equal(new byte[] { 0xFF, 0xD8 }, admin.Response.Content.ReadAsByteArrayAsync().Result[..2]);
    }

    [Fact]
    public void BackupIsRestoredAndTheChangeIsGone()
    {
        var admin = AdminLoginTests.Login(site);
        admin.Get("admin2006/database.aspx?action=base");
        Assert.Contains("完成", admin.Html);
        string name = site.Sql("select base_name from base_tab order by id desc limit 1", "base_tab.aspx");
        Assert.Contains(name, admin.Html);
        // A row inserted after the backup must be gone once that backup is restored.
        site.Sql("insert into news_tab (news_name,news_lei) values ('备份后','新闻');");
        admin.Get("admin2006/database.aspx?action=upbase&up_name=" + name);
        Assert.Contains("数据库还原成功", admin.Html);
        Assert.Equal("0", site.Sql("select count(*) from news_tab where news_name='备份后'"));
        string id = site.Sql("select id from base_tab order by id desc limit 1", "base_tab.aspx");
        // Deleting the backup must also delete its file under the database folder.
        admin.Get($"admin2006/database.aspx?delete_id={id}&delete_name={name}");
        Assert.False(File.Exists(Path.Combine(site.Root, "database", name)));
    }

    [Fact]
    public void OneClickRestoreBringsBackTheShippedDatabase()
    {
        site.Sql("update set_all set web_name='改过的网站' where id=1;");
        // An anonymous request must be refused and leave the data untouched, which the next line
        // checks.
        Assert.Contains("请先登陆", site.Browser().Get("admin2006/back.aspx?back=solneren"));
        Assert.Equal("改过的网站", site.Sql("select web_name from set_all"));
        AdminLoginTests.Login(site).Get("admin2006/back.aspx?back=solneren");
        Assert.Equal("索伦订餐", site.Sql("select web_name from set_all"));
    }

    [Fact]
    public void WrongInputIsRefusedAndNothingIsSaved()
    {
        var admin = AdminLoginTests.Login(site);
        // The three settings are read as one joined row, so the final assertion can prove that
        // none of the refused saves changed them.
        string settings = site.Sql("select u_cent,beign_time,end_time from set_all");
        admin.Get("admin2006/kuaican_add.aspx?lei=kuaican");
        admin.Click("Button1", new() { ["TextBox1"] = "坏价格", ["TextBox2"] = "十元" });
        Assert.Contains("价格必需是数字", admin.Html);
        Assert.Equal("0", site.Sql("select count(*) from veg_tab where veg_name='坏价格'"));
        admin.Get("admin2006/kuaican_add.aspx?lei=kuaican");
        // An empty name must neither reach the success message nor leave a row with an empty name.
        Assert.DoesNotContain("添加已完成", admin.Click("Button1", new() { ["TextBox1"] = "", ["TextBox2"] = "12" }));
        Assert.Equal("0", site.Sql("select count(*) from veg_tab where veg_name=''"));
        site.Sql("insert into news_tab (id,news_name,news_time,news_zz,news_content,news_lei) values (90,'旧标题','2026-01-01 10:00:00','小编','正文','新闻');");
        admin.Get("admin2006/news_edit.aspx?id=90");
        Assert.DoesNotContain("修改完成", admin.Click("Button1", new() { ["TextBox1"] = "" }));
        Assert.Equal("旧标题", site.Sql("select news_name from news_tab where id=90"));
        admin.Get("admin2006/centToMoney.aspx");
        admin.Click("Button1", new() { ["TextBox1"] = "-5", ["TextBox2"] = "7" });
        Assert.Contains("参数不正确", admin.Html);
        admin.Get("admin2006/set_all.aspx");
        // A start hour of 20 with an end hour of 8 is refused because the start comes after the
        // end.
        admin.Click("Button1", new() { ["DropDownList1"] = "20", ["DropDownList2"] = "8" });
        Assert.Contains("开始时间不能比结束时间小", admin.Html);
        Assert.Equal(settings, site.Sql("select u_cent,beign_time,end_time from set_all"));
    }

    [Fact]
    public void AdminsWithoutTheRightAreRefused()
    {
        // Adds a branch admin for 一店 with admin_lei 1 and only right 01 in admin_manage. The next
        // line logs it in with the password admin.
        site.Sql("insert into admin_tab (admin_name,admin_pwd,admin_limit,admin_manage,admin_lei) values ('dian','21232F297A57A5A743894A0E4A801FC3','一店','01',1);");
        var manager = AdminLoginTests.Login(site, "dian", "admin");
        Assert.Contains("只能管理订单", manager.Get("admin2006/menu_manage.aspx?lei=kuaican"));
        Assert.Contains("只能管理订单", manager.Get("admin2006/menu_manage1.aspx"));
        // Anonymous requests get the login message rather than a rights message.
        Assert.Contains("请先登陆", site.Browser().Get("admin2006/menu_manage1.aspx"));
        Assert.Contains("权限不够", manager.Get("admin2006/news_manage.aspx?lei=news"));
        Assert.Contains("请先登陆", site.Browser().Get("admin2006/database.aspx"));
    }

    [Fact]
    public void GridEditsAndUpdatesTheDishClickedInTheSortedList()
    {
        // B菜 is inserted before A菜, so a name-sorted grid lists them in the opposite order to
        // their ids. An edit applied by row index instead of by the clicked row would then change
        // the wrong dish.
        site.Sql("insert into veg_tab (veg_name,veg_price,veg_lei) values ('B菜',2,'快餐'),('A菜',1,'快餐');");
        var admin = AdminLoginTests.Login(site);
        admin.Get("admin2006/menu_manage1.aspx");
        // The row's control prefix comes from the postback link in the row whose cell holds A菜.
        // Posting back its ctl00 enters edit mode. Posting ctl03 with the edit box ctl00 set to C菜
        // saves the change.
        string row = Regex.Match(admin.Html, @"<td>A菜</td>.*?__doPostBack\(&#39;(DataGrid1\$ctl\d+)\$").Groups[1].Value;
        admin.PostBack(row + "$ctl00");
        Assert.Matches("value=\"A菜\" name=\"" + Regex.Escape(row), admin.Html);
        admin.PostBack(row + "$ctl03", fields: new() { [row + "$ctl00"] = "C菜" });
        // Reading both names in id order proves that B菜 was left alone and A菜 became C菜.
        Assert.Equal("B菜|C菜", string.Join("|", site.Sql("select veg_name from veg_tab where veg_name in ('B菜','C菜') order by id").Split('\n')));
    }
}
