/*
 * Tests the back-office login through a browser against the running site. Login reads the captcha
 * number out of the rendered Label1 and submits it with the credentials, and other test classes
 * reuse it to get a logged-in admin. The tests check the cookies a good login writes and that a
 * wrong password writes none. They also check that the same values placed directly in the cookie
 * jar, with no _sign cookies, log into neither area.
 */
using System.Text.RegularExpressions;

namespace solneren.Tests;

public class AdminLoginTests : IClassFixture<Site>
{
    readonly Site site;
    public AdminLoginTests(Site site) { this.site = site; }

    // Logs in to the back office through admin2006/login.aspx, reading the captcha off the page.
    public static Browser Login(Site site, string name = "admin", string password = "admin")
    {
        var browser = site.Browser();
        browser.Get("admin2006/login.aspx");
        // If the label's markup changes, the match yields an empty code instead of throwing.
        string code = Regex.Match(browser.Html, "id=\"Label1\">(\\d+)<").Groups[1].Value;
        browser.Click("Submit1", new() { ["admin"] = name, ["Password1"] = password, ["verifycode"] = code });
        return browser;
    }

    [Fact]
    public void SeededAdminLogsInAndGetsTheAdminCookies()
    {
        var browser = Login(site);
        Assert.Contains("登陆成功", browser.Html);
        Assert.Equal("yes", browser.Cookie("admin_user"));
        Assert.Equal("0", browser.Cookie("admin_lei"));
        Assert.Equal("admin", browser.Cookie("admin_name"));
        Assert.Equal("总店长", browser.Cookie("admin_limit"));
        Assert.Contains("16", browser.Cookie("admin_manage"));
    }

    [Fact]
    public void WrongPasswordIsRefused()
    {
        var browser = Login(site, password: "wrong");
        Assert.Contains("用户名或密码错误", browser.Html);
        Assert.Null(browser.Cookie("admin_user"));
    }

    // The values a head-office admin's and a member's log-in write, set by the browser itself, log nobody in.
    [Fact]
    public void CookiesTheBrowserSetsItselfAreRefused()
    {
        var browser = site.Browser();
        foreach (var (name, value) in new[] { ("admin_user", "yes"), ("admin_lei", "0"), ("admin_limit", "总店长"), ("admin_manage", "01|02|03|04|05|08|09|10|11|12|13|14|15|16|ly"), ("username", "member") })
            browser.Cookies.Add(new Uri(site.BaseUrl), new System.Net.Cookie(name, System.Text.Encoding.Latin1.GetString(System.Text.Encoding.UTF8.GetBytes(value))));
        Assert.Contains("请先登陆", browser.Get("admin2006/main.aspx"));
        Assert.Contains("没有登陆", browser.Get("user_index.aspx"));
    }
}
