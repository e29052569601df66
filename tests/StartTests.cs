/*
 * Checks, with redirect following off, that the root URL answers 302 with a Location ending in
 * /index.aspx.
 */
namespace solneren.Tests;

public class StartTests : IClassFixture<Site>
{
    readonly Site site;
    public StartTests(Site site) { this.site = site; }

    [Fact]
    public void DefaultPageSendsTheVisitorToTheHomePage()
    {
        var browser = site.Browser();
        browser.Get("/", follow: false);
        Assert.Equal(302, (int)browser.Response.StatusCode);
        Assert.EndsWith("/index.aspx", browser.Location);
    }
}
