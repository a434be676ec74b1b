using System;
using System.Linq;
using Xunit;

[Collection("site")]
public class LoginTests
{
    private readonly Site site;
    public LoginTests(Site site) { this.site = site; }

    [Fact]
    public void CheckCodeIsAGifOfFourDigits()
    {
        byte[] gif = site.Client().GetBytes("A/CheckCode.aspx");
        Assert.Equal("GIF", System.Text.Encoding.ASCII.GetString(gif, 0, 3));
        Assert.Matches("^[0-9]{4}$", CheckCode.Read(gif));
    }

    [Fact]
    public void AdminLogsInAndSeesTheFrames()
    {
        Browser b = site.Client();
        string html = b.Login("admin", "admin");
        Assert.EndsWith("/Admin/default.aspx", b.LastUrl);
        Assert.Contains("LeftTree.aspx", html);
        Assert.Contains("admin", b.Get("Admin/Top.aspx"));
        Assert.Contains("Admin_Config.aspx", b.Get("Admin/LeftTree.aspx"));
        Assert.Contains("登陆成功", string.Join("|", site.Query("select LogContent from Log")));
    }
}
