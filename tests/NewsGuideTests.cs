/*
 * Drives the public article and order-guide pages and the guest book through a browser helper,
 * with SQL on the shared Site fixture to seed rows and to check what was stored. The article test
 * inserts 27 rows of one kind, reads their ids back, and matches the listing, the paging link and
 * the previous/next links. The guest-book tests post messages as a visitor, log in as moderator,
 * and compare what each one sees, what is saved and what is refused.
 */
using System.Net;
using System.Text.RegularExpressions;

namespace solneren.Tests;

public class NewsGuideTests : IClassFixture<Site>
{
    readonly Site site;
    /// <summary>
    /// The Site fixture is shared by every test of the class, so rows left by one test stay for the
    /// next. For that reason each test uses its own names and texts.
    /// </summary>
    public NewsGuideTests(Site site) { this.site = site; }

    // 27 articles of one kind: one more than a page of the list holds (26).
    [Theory]
    [InlineData("新闻", "news.aspx")]
    [InlineData("指南", "orderzn.aspx")]
    public void ArticlesListPageAndOpenWithPreviousAndNext(string lei, string page)
    {
        // A recursive CTE counts i from 1 to 27 and inserts one article per i, with i appended to
        // its title and its body. All rows share one time and sort_num, so they differ only in id
        // and text.
        site.Sql($"WITH RECURSIVE n(i) AS (SELECT 1 UNION ALL SELECT i+1 FROM n WHERE i<27) INSERT INTO news_tab (news_name,news_time,news_content,news_lei,news_zz,sort_num) SELECT '{lei}标题'||i,'2026-12-01 10:00:00','{lei}正文'||i,'{lei}','[{lei}]',0 FROM n;");
        // Sql returns one row per line, so ids[k] is the id of article k+1 in insertion order.
        var ids = site.Sql($"SELECT id FROM news_tab WHERE news_lei='{lei}' ORDER BY id").Split('\n');
        var browser = site.Browser();

        browser.Get(page);
        // The first page must hold the newest article, 标题27 (ids[26]), and not article 1. With 26
        // to a page, articles 27 down to 2 fill it.
        Assert.Contains($"{page}?id={ids[26]}'>{lei}标题27", browser.Html);
        Assert.DoesNotContain($"{page}?id={ids[0]}'>", browser.Html);
        // The href of hlkNextPage is a query string for the same page, HTML-encoded inside the
        // attribute. It is decoded, then appended to the page name.
        browser.Get(page + WebUtility.HtmlDecode(Regex.Match(browser.Html, "id=\"[^\"]*hlkNextPage\" href=\"([^\"]*)\"").Groups[1].Value));
        Assert.Contains($"{page}?id={ids[0]}'>{lei}标题1", browser.Html);

        browser.Get($"{page}?id={ids[5]}");
        Assert.Contains($"{lei}正文6", browser.Html);
        // Opening article 6 (ids[5]): 上一篇 links the newer article 7 and 下一篇 the older article 5,
        // so "previous" runs toward higher ids.
        Assert.Contains($"上一篇：<a href='./{page}?id={ids[6]}'>{lei}标题7</a>", browser.Html);
        Assert.Contains($"下一篇：<a href='./{page}?id={ids[4]}'>{lei}标题5</a>", browser.Html);
        browser.Get($"{page}?id={ids[26]}");
        // The newest article has nothing newer, so 上一篇 reads 没有了.
        Assert.Contains("上一篇：没有了", browser.Html);
    }
}

public class GuestBookTests : IClassFixture<Site>
{
    readonly Site site;
    public GuestBookTests(Site site) { this.site = site; }

    /// <summary>
    /// Each call opens a fresh browser, loads the form first and then submits it through the submit
    /// button. Fields carry the master page's ctl00$ prefix. A checked checkbox posts "on", which
    /// is why hidden adds that field. The browser returned is left on the response page.
    /// </summary>
    Browser Post(string name, string content, bool hidden = false, string email = "a@b.cn")
    {
        var browser = site.Browser();
        browser.Get("news.aspx?action=ly");
        var fields = new Dictionary<string, string> { ["ctl00$txtUserName"] = name, ["ctl00$txtEmail"] = email, ["ctl00$txtContent"] = content };
        if (hidden) fields["ctl00$chkIsHidden"] = "on";
        browser.Click("ctl00$btnSubmit", fields);
        return browser;
    }

    /// <summary>
    /// Logs in as admin with the given password and returns the browser holding whatever cookies
    /// the login set.
    /// </summary>
    Browser Moderator(string password = "admin")
    {
        var browser = site.Browser();
        browser.Get("ly_Login.aspx");
        browser.Click("Button1", new() { ["user_name"] = "admin", ["user_pwd"] = password });
        return browser;
    }

    /// <summary>
    /// Returns the stored message's ID, or an empty string when no row matches; the tests rely on
    /// that to prove nothing was saved. The content is pasted into the SQL, so the test texts carry
    /// no quotes.
    /// </summary>
    string Id(string content) => site.Sql($"SELECT ID FROM Content WHERE Content='{content}'");

    [Fact]
    public void PostedMessageAppearsNewestFirst()
    {
        // The apostrophe in this email must come back as &#39; inside the mailto link.
        Post("小王", "第一条留言", email: "o'neil@b.cn");
        var browser = Post("小李", "第二条留言");
        Assert.Contains("href='mailto:o&#39;neil@b.cn'", browser.Html);
        // For a visitor the GuestBookAdmin cookie reads "no", and no reply links are shown.
        Assert.Equal("no", browser.Cookie("GuestBookAdmin"));
        Assert.True(browser.Html.IndexOf("第二条留言") < browser.Html.IndexOf("第一条留言"));
        Assert.Contains("小王", browser.Html);
        Assert.DoesNotContain("reply.aspx?id=", browser.Html);
    }

    [Fact]
    public void HiddenMessageIsShownOnlyToTheModerator()
    {
        var visitor = Post("小张", "悄悄话内容", hidden: true);
        // The visitor sees the placeholder 给管理员的悄悄话 in place of the hidden text.
        Assert.DoesNotContain("悄悄话内容", visitor.Html);
        Assert.Contains("给管理员的悄悄话", visitor.Html);

        var moderator = Moderator();
        Assert.Contains("登陆成功", moderator.Html);
        moderator.Get("news.aspx?action=ly");
        Assert.Contains("悄悄话内容", moderator.Html);
        // The moderator sees the hidden text and a reply link carrying this message's own ID.
        Assert.Contains("reply.aspx?id=" + Id("悄悄话内容"), moderator.Html);
    }

    [Fact]
    public void PostFormRequiredFieldsCarryValidators()
    {
        string html = site.Browser().Get("news.aspx?action=ly");
        // The form's validator script must bind the required validators to the name and content
        // boxes.
        Assert.Contains("ctl00_RequiredFieldValidator1.controltovalidate = \"ctl00_txtUserName\"", html);
        Assert.Contains("ctl00_valContent1.controltovalidate = \"ctl00_txtContent\"", html);
        var browser = site.Browser();
        browser.Get("news.aspx?action=ly");
        // All required fields are filled but txtQQ holds non-digits. The message must not be
        // stored, so a bad QQ alone refuses the post.
        browser.Click("ctl00$btnSubmit", new() { ["ctl00$txtUserName"] = "小孙", ["ctl00$txtEmail"] = "a@b.cn", ["ctl00$txtQQ"] = "qq号", ["ctl00$txtContent"] = "QQ写错了" });
        Assert.Equal("", Id("QQ写错了"));
    }

    [Fact]
    public void WrongModeratorPasswordIsRefused()
    {
        var browser = Moderator("wrong");
        Assert.Contains("用户名或密码错误!!(或者您没有足够的权限!)", browser.Html);
        // A refused login sets no GuestBookAdmin cookie at all, so the value is null rather than
        // "no".
        Assert.Null(browser.Cookie("GuestBookAdmin"));
    }

    [Fact]
    public void ModeratorRepliesAndDeletes()
    {
        Post("小赵", "请问几点送餐");
        string id = Id("请问几点送餐");
        var moderator = Moderator();
        moderator.Get("reply.aspx?id=" + id);
        Assert.Contains("小赵", moderator.Html);
        moderator.Click("btnReply", new() { ["txtContent"] = "十一点半送餐" });
        // The reply shows under 回复 on the page returned by the click.
        Assert.Contains("回复</font><br><font color=#666666>十一点半送餐", moderator.Html);

        moderator.Get("del.aspx?id=" + id);
        Assert.DoesNotContain("请问几点送餐", moderator.Html);
        // Deleting removes the message both from the page and from the table.
        Assert.Equal("", Id("请问几点送餐"));
    }

    [Fact]
    public void VisitorIsTurnedAwayFromReplyAndDelete()
    {
        Post("小钱", "别删我");
        string id = Id("别删我");
        // A new browser carries no moderator cookie.
        var visitor = site.Browser();
        Assert.Contains("对不起，您没有权限！", visitor.Get("reply.aspx?id=" + id));
        Assert.Contains("对不起，您没有权限！", visitor.Get("del.aspx?id=" + id));
        // Both refused requests leave the row in place.
        Assert.Equal(id, Id("别删我"));
    }
}
