/*
 * Tests the member side of the site: cart and checkout, the member centre controls, password
 * recovery and uploads. Members.New inserts a member row and logs it in through the home page.
 * Members.Stores seeds the cities, roads, store, dishes and settings that checkout needs. Its
 * fixed-id insert or ignore statements add nothing when repeated, so each constructor can call it.
 * Every test uses its own member name because each class's tests share one Site fixture and its
 * database.
 */
using System.Net;
using System.Text.RegularExpressions;

namespace solneren.Tests;

// Helpers of the member pages' tests.
static class Members
{
    // A new member, logged in through the home page.
    public static Browser New(Site site, string name, string set = "")
    {
        // Every new member gets the same stored password hash, phone 555, zero coins and points,
        // and a blank city, road and store. set is an SQL assignment list applied afterwards, for
        // example u_money=100.
        site.Sql("insert into users_tab (username,userpwd,u_tel,u_money,u_cent,user_state,u_city,u_road,store_name) " +
                 $"values ('{name}','E10ADC3949BA59ABBE56E057F20F883E','555',0,0,'会员','','','');" +
                 (set == "" ? "" : $"update users_tab set {set} where username='{name}';"));
        return PublicSiteTests.MemberLogin(site, name);
    }

    // What the back office would set up: a city with a road its store serves, two dishes, 8折 for coins, delivery hours 0-24.
    public static void Stores(Site site) => site.Sql(
        "insert or ignore into add_tab (id,add_city,add_road,i_class) values (1,'一城','一城','已有分店'),(2,'一城','一路','一店')," +
        "(3,'二城','二城','暂无分店'),(4,'一城','二路','');" +
        "insert or ignore into veg_tab (id,veg_name,veg_price,veg_lei,store_names) values (1,'鱼香肉丝',12,'小炒','一店|'),(2,'可乐',8,'饮料','一店|');" +
        "update set_all set discont=8, beign_time=0, end_time=24;");
}

public class CartTests : IClassFixture<Site>
{
    readonly Site site;
    /// <summary>
    /// xUnit constructs the class once per test, so Stores runs before every test. After the first
    /// run only its settings update has any effect, and that update sets the same values again.
    /// </summary>
    public CartTests(Site site) { this.site = site; Members.Stores(site); }

    // Cart: 鱼香肉丝 12 + 可乐 8; checkout at hour 24 (the last one the settings offer), so the clock never makes it early.
    static Browser Cart(Site site, string name, string set = "")
    {
        var b = Members.New(site, name, set);
        b.Get("buyRecord.aspx?prodid=1&num=1");
        b.Get("buyRecord.aspx?prodid=2&num=1");
        return b;
    }

    /// <summary>
    /// Changes the city and then the payment by postbacks before the final click. City "" skips the
    /// city choice, leaving the member's own, and a null pay keeps the page's default payment.
    /// </summary>
    static string Checkout(Browser b, string pay = null, string city = "一城", string hour = "24")
    {
        b.Get("buyNext.aspx");
        if (city != "") b.PostBack("DropDownList2", fields: new() { ["DropDownList2"] = city });
        if (pay != null) b.PostBack("DropDownList6", fields: new() { ["DropDownList6"] = pay });
        return b.Click("ImageButton1", new() { ["DropDownList4"] = hour, ["DropDownList5"] = "00" });
    }

    [Fact]
    public void CartAddsDishesRemovesALineAndGivesOneToADiner()
    {
        // The diner name with angle brackets tests HTML encoding. The line belonging to other1
        // tests that ids taken from the query string only touch the logged-in member's rows.
        site.Sql("insert into user_group (userid,user_name) values ('cart1','王<二>');" +
                 "insert into order_temp (userid,veg_name,veg_price,user_name) values ('other1','可乐',8,'未选');");
        var b = Cart(site, "cart1");
        Assert.Contains("<span id=\"Label1\">8</span>", b.Html);
        var ids = Regex.Matches(b.Html, "deleteid=(\\d+)").Select(m => m.Groups[1].Value).ToList();
        Assert.Equal(2, ids.Count);
        b.Get("buyRecord.aspx?deleteid=" + ids[0]);
        // Another member's cart line is neither removed nor given a diner.
        string other = site.Sql("select id from order_temp where userid='other1';");
        b.Get("buyRecord.aspx?deleteid=" + other);
        b.Get($"buyRecord.aspx?orderid={other}&username_temp=x");
        Assert.Equal("可乐|未选", site.Sql("select veg_name,user_name from order_temp where userid='other1';"));
        // The diner link is read from an option value in the page and HTML-decoded, because the
        // markup writes its & as &amp;.
        b.Get(WebUtility.HtmlDecode(Regex.Match(b.Html, "value='\\./([^']*username_temp=[^']*)'").Groups[1].Value));
        Assert.Equal("鱼香肉丝|12|王<二>", site.Sql("select veg_name,veg_price,user_name from order_temp where userid='cart1';"));
        Assert.Contains("<option>王&lt;二&gt;</option>", b.Html);
        Assert.Contains("<td>王&lt;二&gt;</td>", b.Get("orderRecord.aspx"));
    }

    [Fact]
    public void CheckoutByCashCreatesAnOrderAndEmptiesTheCart()
    {
        var b = Cart(site, "cash1");
        Assert.Contains("订单已提交", Checkout(b));
        // Checkout writes one row in state 1 with the total 20, payment 上门收费, no coins, the chosen
        // road and the store. The two dish rows are stored with state 0.
        Assert.Equal("20|1|上门收费|0.0|一路|一店", site.Sql("select veg_price,ord_state,pay_lei,cb_pay,user_add,shop_id from order_tab where userid='cash1' and ord_state>0;"));
        Assert.Equal("2", site.Sql("select count(*) from order_tab where userid='cash1' and ord_state=0;"));
        Assert.Equal("", site.Sql("select * from order_temp where userid='cash1';"));
        // Checkout also saves the chosen address as the member's own.
        Assert.Equal("一城|一路|一店", site.Sql("select u_city,u_road,store_name from users_tab where username='cash1';"));
        Assert.Contains("<span id=\"Label2\">0</span>", b.Get("buyNext.aspx")); // the empty cart
    }

    [Fact]
    public void CheckoutByCoinsChargesTheDiscountedTotal()
    {
        var b = Cart(site, "coin1", "u_money=100");
        Assert.Contains("订单已提交", Checkout(b, "餐币收费"));
        // At discount 8 the total of 20 costs 16 coins, so u_money drops from 100 to 84.
        Assert.Equal("餐币收费|16.0", site.Sql("select pay_lei,cb_pay from order_tab where userid='coin1' and ord_state>0;"));
        Assert.Equal("84", site.Sql("select u_money from users_tab where username='coin1';"));
    }

    [Fact]
    public void CheckoutRefusesAnEarlyTimeAndAnAddressWithoutStore()
    {
        // This member starts in 一城, so that city's roads are already offered on the first load.
        var b = Cart(site, "early1", "u_city='一城'");
        // Neither a city marked 暂无分店 nor the road of a deleted store is offered.
        b.Get("buyNext.aspx");
        Assert.DoesNotContain(">二城</option>", b.Html);
        Assert.Contains(">一路</option>", b.Html);
        Assert.DoesNotContain(">二路</option>", b.Html);
        b.PostBack("DropDownList2", fields: new() { ["DropDownList2"] = "一城" });
        Assert.DoesNotContain(">二路</option>", b.Html);
        // Hour 0 must be refused as earlier than the current time.
        Assert.Contains("送到时间不能早于当前时间", Checkout(b, hour: "0"));
        Assert.Contains("没有分店供应", Checkout(b, city: ""));
        // Neither refusal may write an order or empty the cart.
        Assert.Equal("", site.Sql("select * from order_tab where userid='early1';"));
        Assert.Equal("2", site.Sql("select count(*) from order_temp where userid='early1';"));
        // Back to the member's own blank city, which no store serves.
        var c = Cart(site, "early2");
        c.Get("buyNext.aspx");
        c.PostBack("DropDownList2", fields: new() { ["DropDownList2"] = "一城" });
        // Switching back to the blank city the member started with must clear the store that was
        // found for 一城.
        c.PostBack("DropDownList2", fields: new() { ["DropDownList2"] = "" });
        Assert.Contains("没有分店供应", c.Click("ImageButton1", new() { ["DropDownList4"] = "24", ["DropDownList5"] = "00" }));
    }

    [Fact]
    public void AQueuedOrderIsChangedWithItsCoinsCountedAndAnArrangedOneIsNot()
    {
        var b = Cart(site, "change1", "u_money=20");
        Checkout(b, "餐币收费");
        // The first order costs 16 coins, leaving 20 − 16 = 4.
        Assert.Equal("4", site.Sql("select u_money from users_tab where username='change1';"));
        string num = Regex.Match(b.Get("user_index.aspx?action=edit_order"), "ord_num=(\\d+)").Groups[1].Value;
        b.Get("user_index.aspx?action=edit_order&ord_num=" + num);
        // Opening the order for change stores its number in the ord_num cookie, and the checkout
        // that succeeds resets the cookie to "no".
        Assert.Equal(num, b.Cookie("ord_num"));
        b.Get("buyRecord.aspx?prodid=2&num=2");
        Assert.Contains("订单已提交", Checkout(b, "餐币收费"));
        Assert.Equal("no", b.Cookie("ord_num"));
        Assert.Equal($"{num}|餐币收费|12.8", site.Sql("select ord_num,pay_lei,cb_pay from order_tab where userid='change1' and ord_state>0;"));
        Assert.Equal("可乐\n可乐", site.Sql("select veg_name from order_tab where userid='change1' and ord_state=0;"));
        // The change uses two 可乐 at 8, a total of 16, which costs 12.8 coins after the old 16 are
        // refunded. That gives 4 + 16 − 12.8 = 7.2, and the balance reads back as 7.
        Assert.Equal("7", site.Sql("select u_money from users_tab where username='change1';"));
        site.Sql("update order_tab set ord_state=2 where userid='change1' and ord_state>0;");
        // Once the order is arranged (state 2), the change is refused and the cookie stays "no".
        Assert.Contains("无法修改订单内容", b.Get("user_index.aspx?action=edit_order&ord_num=" + num));
        Assert.Equal("no", b.Cookie("ord_num"));
        // Arranged while it was being changed: refused, and its coins are not refunded.
        site.Sql("update order_tab set ord_state=1 where userid='change1' and ord_state>0;");
        b.Get("user_index.aspx?action=edit_order&ord_num=" + num);
        b.Get("buyRecord.aspx?prodid=1&num=1");
        site.Sql("update order_tab set ord_state=2 where userid='change1' and ord_state>0;");
        Assert.Contains("无法修改订单内容", Checkout(b));
        Assert.Equal("7", site.Sql("select u_money from users_tab where username='change1';"));
    }
}

public class MemberCentreTests : IClassFixture<Site>
{
    const string P = "ctl00$ctl00$"; // the panel user_edit.ascx loads
    readonly Site site;
    public MemberCentreTests(Site site) { this.site = site; Members.Stores(site); }

    /// <summary>
    /// Returns the text of the first alert('...') in the page, or an empty string when there is
    /// none.
    /// </summary>
    static string Alert(string html) => Regex.Match(html, "alert\\('([^']*)'").Groups[1].Value;

    [Fact]
    public void ProfileSetsNamePhoneAddressAndTheStoreServingIt()
    {
        var b = Members.New(site, "prof1");
        b.Get("user_index.aspx?action=edit");
        // Choosing 一城, then the blank city, then 一城 again checks that the store label follows the
        // last choice.
        b.PostBack(P + "DropDownList1", fields: new() { [P + "DropDownList1"] = "一城" });
        b.PostBack(P + "DropDownList1", fields: new() { [P + "DropDownList1"] = "" }); // back to the own blank city: no store
        Assert.DoesNotContain(">一店</span>", b.Html);
        b.PostBack(P + "DropDownList1", fields: new() { [P + "DropDownList1"] = "一城" });
        Assert.Contains(">一店</span>", b.Html);
        b.Click(P + "ImageButton2", new() { [P + "TextBox1"] = "张三", [P + "TextBox2"] = "666", [P + "TextBox5"] = "3号" });
        Assert.Equal("资料修改“成功”！", Alert(b.Html));
        // The road 一路 and the store 一店 are saved although only the city and text boxes were
        // filled.
        Assert.Equal("张三|666|3号|一城|一路|一店", site.Sql("select u_intrue,u_tel,u_add,u_city,u_road,store_name from users_tab where username='prof1';"));
    }

    [Fact]
    public void PasswordChangeNeedsTheOldPasswordThenLogsIn()
    {
        var b = Members.New(site, "pwd1");
        b.Get("user_index.aspx?action=edit_pwd");
        b.Click(P + "Button1", new() { [P + "TextBox1"] = "wrong", [P + "TextBox2"] = "654321", [P + "TextBox3"] = "654321" });
        Assert.Equal("原密码错误!", Alert(b.Html));
        // The form is loaded again so that the correct attempt starts from a fresh page rather
        // than the alert.
        b.Get("user_index.aspx?action=edit_pwd");
        b.Click(P + "Button1", new() { [P + "TextBox1"] = "123456", [P + "TextBox2"] = "654321", [P + "TextBox3"] = "654321" });
        Assert.Equal("密码修改“成功”！", Alert(b.Html));
        // Logging in with the new password proves that the stored hash was replaced.
        Assert.Contains("登陆成功", PublicSiteTests.MemberLogin(site, "pwd1", "654321").Html);
    }

    [Fact]
    public void DinersAreAddedAndRemoved()
    {
        var b = Members.New(site, "diner1");
        b.Get("user_index.aspx?action=edit_users");
        b.Click(P + "Button1", new() { [P + "TextBox1"] = "小<红>" });
        b.Click(P + "Button1", new() { [P + "TextBox1"] = "小刚" });
        // The name is stored with its angle brackets as typed and shown HTML-encoded.
        Assert.Equal("小<红>\n小刚", site.Sql("select user_name from user_group where userid='diner1';"));
        Assert.Contains("<td>小&lt;红&gt;</td>", b.Html);
        b.Get("user_index.aspx?action=edit_users&deleteid=" + Regex.Match(b.Html, "deleteid=(\\d+)").Groups[1].Value);
        Assert.Equal("小刚", site.Sql("select user_name from user_group where userid='diner1';"));
    }

    [Fact]
    public void ACardRechargesOnceAndIsThenRefused()
    {
        site.Sql("insert into cards_tab (card_num,card_pwd,card_cb) values ('C001','pw',50);");
        var b = Members.New(site, "card1", "u_money=5");
        // The same card is used twice. The second try must be refused and the 50 coins added only
        // once: 5 + 50 = 55.
        for (int i = 0; i < 2; i++)
        {
            b.Get("user_index.aspx?action=card_use");
            b.Click(P + "Button1", new() { [P + "TextBox1"] = "C001", [P + "TextBox2"] = "pw" });
        }
        Assert.Equal("此卡已被使用，不能再次充值!", Alert(b.Html));
        Assert.Equal("55", site.Sql("select u_money from users_tab where username='card1';"));
        Assert.Equal("card1", site.Sql("select use_user from cards_tab where card_num='C001';"));
        // A member whose store_name cookie is gone.
        site.Sql("insert into cards_tab (card_num,card_pwd,card_cb) values ('C002','pw',50);");
        var c = Members.New(site, "card2");
        // Expiring the cookie in the jar leaves store_name out of later requests, so the recharge
        // is checked without it.
        foreach (Cookie k in c.Cookies.GetAllCookies()) if (k.Name == "store_name") k.Expired = true;
        c.Get("user_index.aspx?action=card_use");
        c.Click(P + "Button1", new() { [P + "TextBox1"] = "C002", [P + "TextBox2"] = "pw" });
        Assert.Equal("50|card2", site.Sql("select u_money,use_user from users_tab, cards_tab where username='card2' and card_num='C002';"));
    }

    [Fact]
    public void PointsAreExchangedForCoinsAtTheSetRate()
    {
        var b = Members.New(site, "cent1", "u_cent=250");
        b.Get("user_index.aspx?action=buy_card");
        b.Click(P + "Button2", new() { [P + "TextBox1"] = "250" });
        Assert.Equal("您的积分已兑换完成！", Alert(b.Html));
        // The expected 20 coins and 50 points left depend on the exchange rate held in set_all.
        Assert.Equal("20|50", site.Sql("select u_money,u_cent from users_tab where username='cent1';"));
    }

    [Fact]
    public void PasswordRecoveryChecksThePhoneAndSetsAPasswordThatLogsIn()
    {
        Members.New(site, "lost1");
        var b = site.Browser();
        b.Get("user_getpwd.aspx");
        // The recovery controls render under the ctl01 prefix on user_getpwd.aspx.
        b.Click("ctl01$Button1", new() { ["ctl01$TextBox1"] = "nobody" });
        Assert.Equal("该用户名不存在!", Alert(b.Html));
        b.Get("user_getpwd.aspx");
        b.Click("ctl01$Button1", new() { ["ctl01$TextBox1"] = "lost1" });
        Assert.EndsWith("user_getpwd.aspx?user_name=lost1", b.Url);
        var fields = new Dictionary<string, string> { ["ctl01$TextBox1"] = "000", ["ctl01$TextBox2"] = "abc123", ["ctl01$TextBox3"] = "abc123" };
        // Phone 000 does not match the 555 that every new member gets, so no row is updated.
        Assert.Equal("用户名或电话错误!", Alert(b.Click("ctl01$Button1", fields)));
        fields["ctl01$TextBox1"] = "555";
        Assert.Equal("密码已重新设置，请用新密码登陆！", Alert(b.Click("ctl01$Button1", fields)));
        Assert.Contains("登陆成功", PublicSiteTests.MemberLogin(site, "lost1", "abc123").Html);
        Members.New(site, "王<二>");
        // A name with angle brackets must appear encoded on the second step, and its reset must
        // still find the row after URL encoding.
        b.Get("user_getpwd.aspx?user_name=" + WebUtility.UrlEncode("王<二>"));
        Assert.Contains(">王&lt;二&gt;</span>", b.Html);
        Assert.Equal("密码已重新设置，请用新密码登陆！", Alert(b.Click("ctl01$Button1", fields)));
    }

    // Posts a file through a page's form as a browser would (multipart, with the page's hidden fields).
    string Upload(string page, string field, string file, Dictionary<string, string> click)
    {
        // The page is fetched first to collect its hidden fields, such as view state, which the
        // posted form must carry back.
        string html = site.Browser().Get(page);
        var fields = Regex.Matches(html, "type=\"hidden\" name=\"([^\"]*)\" id=\"[^\"]*\" value=\"([^\"]*)\"")
            .ToDictionary(m => m.Groups[1].Value, m => m.Groups[2].Value);
        foreach (var f in click) fields[f.Key] = f.Value;
        using var form = new MultipartFormDataContent();
        foreach (var f in fields) form.Add(new StringContent(f.Value), f.Key);
        // The body is a few bytes that start with the GIF89a signature.
        var content = new ByteArrayContent("GIF89a;"u8.ToArray());
        content.Headers.ContentType = new("image/gif");
        form.Add(content, field, file);
        // The new HttpClient holds no cookies, so the upload is posted as an anonymous visitor.
        using var http = new HttpClient();
        return http.PostAsync(site.BaseUrl + page, form).Result.Content.ReadAsStringAsync().Result;
    }

    [Fact]
    public void UpFileSavesAPictureIntoPic()
    {
        // The saved path is read back from an input value on the result page.
        string path = Regex.Match(Upload("upFile.aspx", "myFile", "a.gif", new() { ["__EVENTTARGET"] = "Button1" }), "value=\"(pic/[^\"]+\\.gif)\"").Groups[1].Value;
        Assert.True(File.Exists(Path.Combine(site.Root, path)), path);
    }

    [Fact]
    public void FileUpSavesTheFilesIntoImagesBesideIt()
    {
        Assert.Contains("上传文件的文件名：b.gif", Upload("FileUp/FileUp.aspx", "File1", "b.gif", new() { ["UploadButton"] = "上传" }));
        Assert.True(File.Exists(Path.Combine(site.Root, "FileUp/images/b.gif")));
        // A .aspx file must be refused and must not be written into images.
        Assert.Contains("格式不正确", Upload("FileUp/FileUp.aspx", "File1", "b.aspx", new() { ["UploadButton"] = "上传" }));
        Assert.False(File.Exists(Path.Combine(site.Root, "FileUp/images/b.aspx")));
    }
}
