/*
 * Exercises the admin login over HTTP: the GIF check code, successful and failed logins, the Log
 * rows they leave, the login cookie's flags, refusal of admin pages and stale postbacks once
 * logged out, and accounts that allow one session only. Each test drives a Browser from
 * site.Client() or site.Admin() and confirms side effects with SQL through site.Query.
 */
using System;
using System.Linq;
using Xunit;

/// <summary>
/// xUnit runs the tests of one collection one at a time, which the max(...) lookups right after
/// inserts depend on.
/// </summary>
[Collection("site")]
public class LoginTests
{
    /// <summary>
    /// The text an admin page returns when the request carries no admin login; several tests assert
    /// on it.
    /// </summary>
    private const string NotLoggedIn = "你还没有登陆";
    private readonly Site site;
    public LoginTests(Site site) { this.site = site; }

    [Fact]
    public void CheckCodeIsAGifOfFourDigits()
    {
        byte[] gif = site.Client().GetBytes("A/CheckCode.aspx");
        // A GIF file begins with the ASCII bytes "GIF", so this checks the format before
        // CheckCode.Read pulls out the code.
        Assert.Equal("GIF", System.Text.Encoding.ASCII.GetString(gif, 0, 3));
        Assert.Matches("^[0-9]{4}$", CheckCode.Read(gif));
    }

    [Fact]
    public void AdminLogsInLogsItAndSeesTheFrames()
    {
        Browser b = site.Client();
        string html = b.Login("admin", "admin");
        // After a successful login the client ends on the frameset page, whose HTML names the left
        // menu and main frames.
        Assert.EndsWith("/Admin/default.aspx", b.LastUrl);
        Assert.Contains("LeftTree.aspx", html);
        Assert.Contains("M_Default.aspx", html);
        Assert.Contains(">admin<", b.Get("Admin/Top.aspx"));
        string menu = b.Get("Admin/LeftTree.aspx");
        Assert.Contains("Admin_Config.aspx", menu);
        Assert.Contains("sysLog.aspx", menu);
        Assert.DoesNotContain(NotLoggedIn, b.Get("Admin/M_Default.aspx"));
        // Ordering by LogID desc picks the newest success row, so earlier logins by other tests do
        // not matter.
        Assert.Equal("admin", site.Query("select UserName from Log where LogContent='登陆成功' order by LogID desc").First());
        // The login cookie must be HttpOnly and must not hold the same hash string that
        // AnAccountWithoutMultiLoginIsUsedByTheLastLoginOnly stores as a password.
        System.Net.Cookie login = b.Cookies.GetCookies(new Uri(site.Url("")))["ZSiteAdmin"];
        Assert.True(login.HttpOnly);
        Assert.DoesNotContain("D033E22AE348AEB5660FC2140AEC35850C4DA997", login.Value);
    }

    [Fact]
    public void WrongPasswordWrongCodeOrEmptyFieldGiveTheErrorPageAndNoLogin()
    {
        Browser b = site.Client();
        string wrongPassword = b.Login("admin", "wrong");
        Assert.Contains("用户名或者密码不对", wrongPassword);
        Assert.DoesNotContain("<form", wrongPassword);
        // Query returns objects, so Cast<string> is needed before Contains can compare the
        // LogContent values.
        Assert.Contains("使用账号admin登陆失败！", site.Query("select LogContent from Log where LogType=2").Cast<string>());

        // The third argument is used as the check code; "x" can never equal a four-digit code.
        Assert.Contains("验证码输入错误", b.Login("admin", "admin", "x"));
        // One code is read and then posted twice. The first post fails only on the password; the
        // second, with the right password, is refused on the check code, so a code is good for a
        // single attempt.
        string form = b.Get("Admin/Login.aspx"), code = CheckCode.Read(b.GetBytes("A/CheckCode.aspx"));
        Assert.Contains("用户名或者密码不对", b.Submit(form, "Admin/Login.aspx", "username", "admin", "password", "wrong", "checkcode", code, "ImageButton1.x", "5", "ImageButton1.y", "5"));
        Assert.Contains("验证码输入错误", b.Submit(form, "Admin/Login.aspx", "username", "admin", "password", "admin", "checkcode", code, "ImageButton1.x", "5", "ImageButton1.y", "5"));
        Assert.Contains("请输入用户名", b.Login("", "admin"));
        // After every failed attempt the same Browser still has no admin login.
        Assert.Contains(NotLoggedIn, b.Get("Admin/Top.aspx"));
    }

    [Fact]
    public void AdminPagesRefuseAVisitorWhoIsNotLoggedIn()
    {
        string html = site.Client().Get("Admin/Top.aspx");
        Assert.Contains(NotLoggedIn, html);
        // The refusal page must not render the admin's user name field.
        Assert.DoesNotContain("adminusername", html);
    }

    [Fact]
    public void AdminFormsPostedBackAfterLogoutAreRefused()
    {
        // One row per content type, so each Show page below has a real ID to open; max() picks
        // these rows.
        site.Execute("insert into Article(ClassID,ChannelID,Title) values(0,1,'登出后')");
        site.Execute("insert into Product(ProductName,ClassID,ChannelID) values('登出后',0,2)");
        site.Execute("insert into Simple(Title,ChannelID) values('登出后',3)");
        string[] pages = { "Admin/Admin_Channel.aspx", "Admin/Admin_Database.aspx", "Admin/admin.aspx", "Admin/Admin_Edit.aspx", "Admin/sysLog.aspx",
            "Admin/GuestBook/GuestBook.aspx", "Admin/Order/OrderForm.aspx", "Admin/FriendLink/FriendLink.aspx", "Admin/PowerPoint/PowerPoint.aspx?Action=ADD",
            "Admin/Class/SystemClass.aspx?ChannelID=1&TypeID=1", "Admin/News/NewsAdd.aspx?ChannelID=1", "Admin/News/NewsManage.aspx?ChannelID=1",
            "Admin/News/Recycle.aspx?ChannelID=1", "Admin/News/ShowNews.aspx?ChannelID=1&ID=" + site.Int("select max(ArticleID) from Article"),
            "Admin/Product/ProductAdd.aspx?ChannelID=2", "Admin/Product/ProductManage.aspx?ChannelID=2", "Admin/Product/ProductRecycle.aspx?ChannelID=2",
            "Admin/Product/ShowProduct.aspx?ChannelID=2&ID=" + site.Int("select max(ProductID) from Product"), "Admin/Simple/Simple.aspx?ChannelID=3",
            "Admin/Simple/ShowSimple.aspx?ChannelID=3&ID=" + site.Int("select max(SimpleID) from Simple"), "Install/Step1.aspx" };
        Browser b = site.Admin();
        // Every form is fetched while still logged in, so its view state comes from a live
        // session.
        string[] forms = pages.Select(p => b.Get(p)).ToArray();
        b.Get("Admin/LoginOut.aspx");
        for (int i = 0; i < pages.Length; i++)
        {
            // A page without __VIEWSTATE would give the postback nothing to test; pages[i] is the
            // message naming the failing page.
            Assert.True(forms[i].Contains("__VIEWSTATE"), pages[i]);
            Assert.True(b.Submit(forms[i], pages[i]).Contains(NotLoggedIn), pages[i]);
        }
    }

    [Fact]
    public void AnotherCheckCodeEndsTheSession()
    {
        Browser b = site.Admin();
        // Fetching a new check code while logged in ends the admin session, so the next admin page
        // shows the inactivity message.
        b.GetBytes("A/CheckCode.aspx");
        Assert.Contains("你长时间没有执行任何操作", b.Get("Admin/M_Default.aspx"));
    }

    [Fact]
    public void AnAccountWithoutMultiLoginIsUsedByTheLastLoginOnly()
    {
        // MultiLogin 0 marks the account as single-session; it signs in with the password "admin".
        site.Execute("insert into Admin(UserName,Password,Purview,MultiLogin) values('single','D033E22AE348AEB5660FC2140AEC35850C4DA997',2,0)");
        Browser first = site.Admin("single", "admin");
        Browser second = site.Admin("single", "admin");
        // The second login takes over: the first Browser is told the account cannot be used by
        // several people, while the second sees no error.
        Assert.Contains("该账号不允许多人同时登陆", first.Get("Admin/M_Default.aspx"));
        Assert.DoesNotContain("错误", second.Get("Admin/M_Default.aspx"));
    }

    [Fact]
    public void LogoutClearsTheLogin()
    {
        Browser b = site.Admin();
        Assert.Contains("你已成功退出登陆", b.Get("Admin/LoginOut.aspx"));
        Assert.Contains(NotLoggedIn, b.Get("Admin/Top.aspx"));
    }
}
