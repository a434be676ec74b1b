/*
 * Drives the single pages, guest book, friend links and slide show through both their admin pages
 * and the public pages. Tests seed rows with site.Execute, then act through a Browser by loading
 * WebForms pages and posting them back with chosen name/value pairs, and check the outcome in the
 * returned HTML, in the tables, or in files under the site root. The private helpers dig postback
 * targets and full control names out of rendered HTML, because the container prefixes WebForms
 * adds to control names are not written anywhere in the tests.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>Issue 7: single pages, guest book, friend links and slides, admin and front.</summary>
[Collection("site")]
public class PagesBookLinksTests
{
    private readonly Site site;
    public PagesBookLinksTests(Site site) { this.site = site; }

    /// <summary>
    /// Adds a visible channel of Type 2, which the single-page admin accepts, and returns its ID.
    /// The name is pasted into the SQL, so callers pass fixed strings without quotes.
    /// </summary>
    private int NewSingleChannel(string name)
    {
        site.Execute("INSERT INTO Channel(ChannelName,ItemName,Type,Display) VALUES('" + name + "','单页',2,1)");
        // max(ChannelID) is the row just inserted only because tests in the collection do not run
        // in parallel.
        return site.Int("SELECT max(ChannelID) FROM Channel");
    }


    /// <summary>The UniqueID of the postback control (LinkButton) named `button` in the row that holds `text`.</summary>
    private static string Target(string html, string text, string button)
    {
        // Searching from the first occurrence of text means the first postback after it belongs to
        // that row. If text is missing, IndexOf gives -1 and Substring throws, which fails the
        // test.
        string rest = html.Substring(html.IndexOf(text));
        // The quote before the target may be raw or HTML-encoded as &#39;. The captured name has
        // no quotes or ampersands and must end with button, for example a name ending in
        // $LinkButton1; no match gives an empty string.
        return Regex.Match(rest, "__doPostBack\\((?:'|&#39;)([^'&]*" + button + ")").Groups[1].Value;
    }

    private static string Named(string html, string suffix)
    {
        // Returns the first name attribute that ends with suffix, or an empty string. The suffix
        // is escaped, so "$Button2" is matched literally instead of "$" acting as an end anchor.
        return Regex.Match(html, "name=\"([^\"]*" + Regex.Escape(suffix) + ")\"").Groups[1].Value;
    }

    [Fact]
    public void SinglePagesAdminAddsEditsViewsAndDeletesAPageWithItsChildren()
    {
        int ch = NewSingleChannel("单页测试");
        Browser b = site.Admin();
        string page = "Admin/Simple/Simple.aspx?Action=ADD&ChannelID=" + ch;
        string form = b.Get(page);
        Assert.Contains("添加单页信息", form);
        // Submit takes the loaded form and its URL, then name/value pairs; ImageButton3 with its
        // caption is the button that triggers the save.
        Assert.Contains("单页信息的名称不能为空", b.Submit(form, page, "title", "", "ImageButton3", " 添 加 分 类 "));

        Assert.Contains("添加成功", b.Submit(form, page, "title", "公司简介", "content", "<p>简介正文</p>", "ImageButton3", " 添 加 分 类 "));
        int parent = site.Int("SELECT SimpleID FROM Simple WHERE Title='公司简介'");
        string list = b.Get("Admin/Simple/Simple.aspx?ChannelID=" + ch);
        Assert.Contains("公司简介", list);
        // The list offers an add-child link whose pid value is the ClassPath a child of this page
        // gets.
        Assert.Contains("pid=0|" + parent, list);

        page = "Admin/Simple/Simple.aspx?Action=ADD&ChannelID=" + ch + "&pid=0|" + parent;
        Assert.Contains("添加成功", b.Submit(b.Get(page), page, "title", "企业文化", "content", "文化正文", "ImageButton3", " 添 加 分 类 "));
        int child = site.Int("SELECT SimpleID FROM Simple WHERE Title='企业文化'");
        // A child's ClassPath is exactly the pid it was added with, "0|" followed by the parent's
        // ID.
        Assert.Equal("0|" + parent, site.Query("SELECT ClassPath FROM Simple WHERE SimpleID=" + child)[0]);

        page = "Admin/Simple/Simple.aspx?Action=Edit&ChannelID=" + ch + "&SimpleID=" + child;
        form = b.Get(page);
        Assert.Contains("文化正文", form);
        // The meta keywords hold characters that need HTML encoding.
        Assert.Contains("修改成功", b.Submit(form, page, "title", "企业文化2", "classsort", "5", "metakey", "R&D <新>", "ImageButton3", " 修  改  "));
        Assert.Equal(5, site.Int("SELECT ClassSort FROM Simple WHERE SimpleID=" + child));
        // The freshly loaded form is posted back unchanged, so the following check shows the
        // stored keywords are still encoded only once after a load and save round trip.
        Assert.Contains("修改成功", b.Submit(b.Get(page), page, "ImageButton3", " 修  改  "));
        Assert.Equal("R&amp;D &lt;新&gt;", site.Query("SELECT SimpleKey FROM Simple WHERE SimpleID=" + child)[0]);
        // The older form is reused; a sort value that is not an integer is refused.
        Assert.Contains("分类排序必须为整数", b.Submit(form, page, "classsort", "x", "ImageButton3", " 修  改  "));

        // A page below another whose ID starts with the deleted one's digits stays.
        site.Execute("INSERT INTO Simple(SimpleID,Title,ClassPath,ParentID,Content,ChannelID) VALUES(" + parent * 10 + ",'十倍','0',0,'x'," + ch + ")");
        // With parent 12, for example, this page is 120 and its cousin's ClassPath is "0|120",
        // which begins with "0|12" although it does not descend from 12.
        site.Execute("INSERT INTO Simple(Title,ClassPath,ParentID,Content,ChannelID) VALUES('表亲','0|" + parent * 10 + "'," + parent * 10 + ",'<img src=\"/UploadFiles/cousin.gif\" />'," + ch + ")");
        // The cousin's content points at this file, and the test expects it to survive the
        // deletion below.
        File.WriteAllText(site.InRoot("UploadFiles/cousin.gif"), "GIF");
        page = "Admin/Simple/ShowSimple.aspx?ChannelID=" + ch + "&ID=" + parent;
        string view = b.Get(page);
        Assert.Contains("<p>简介正文</p>", view);
        // The caption uses full-width spaces and must be posted exactly as rendered.
        Assert.Contains("删除单页信息成功", b.Submit(view, page, "ImageButton3", " 删　　除 "));
        Assert.Empty(site.Query("SELECT SimpleID FROM Simple WHERE SimpleID in (" + parent + "," + child + ")"));
        // Only the parent and its real child go; the cousin row and its image stay.
        Assert.Equal(1, site.Int("SELECT count(*) FROM Simple WHERE Title='表亲'"));
        Assert.True(File.Exists(site.InRoot("UploadFiles/cousin.gif")));
    }

    [Fact]
    public void SinglePagesAdminRefusesAChannelOfAnotherTypeAndDeletesByLink()
    {
        Browser b = site.Admin();
        // ChannelID 1 belongs to a channel of another type, and the single-page admin reports it
        // as missing.
        Assert.Contains("该频道不存在", b.Get("Admin/Simple/Simple.aspx?ChannelID=1"));
        int ch = NewSingleChannel("单页删除");
        site.Execute("INSERT INTO Simple(Title,ClassPath,ParentID,Content,ChannelID) VALUES('待删',  '0',0,'x'," + ch + ")");
        int id = site.Int("SELECT max(SimpleID) FROM Simple");
        // A hand-built delete URL without the list's Key parameter is refused, and the row is left
        // in place.
        Assert.Contains("不是从本次登录的后台页面打开的", b.Get("Admin/Simple/Simple.aspx?Action=Del&ChannelID=" + ch + "&SimpleID=" + id));
        Assert.Single(site.Query("SELECT SimpleID FROM Simple WHERE SimpleID=" + id));
        // The delete goes through the list's own link, found by a fragment that includes the Key
        // parameter.
        Assert.Contains("成功删除", b.Click(b.Get("Admin/Simple/Simple.aspx?ChannelID=" + ch), "&SimpleID=" + id + "&Key="));
        Assert.Empty(site.Query("SELECT SimpleID FROM Simple WHERE SimpleID=" + id));
    }

    [Fact]
    public void FrontSinglePageShowsThePageAndItsSiblingMenuByIdAndByChannel()
    {
        int ch = NewSingleChannel("前台单页");
        // The second page gets the lower ClassSort value (1 against 2).
        site.Execute("INSERT INTO Simple(Title,ClassPath,ParentID,Content,ChannelID,ClassSort) VALUES('首个页面','0',0,'<p>首个正文</p>'," + ch + ",2)");
        site.Execute("INSERT INTO Simple(Title,ClassPath,ParentID,Content,ChannelID,ClassSort) VALUES('第二页面','0',0,'<p>第二正文</p>'," + ch + ",1)");
        int second = site.Int("SELECT max(SimpleID) FROM Simple"), first = site.Int("SELECT SimpleID FROM Simple WHERE Title='首个页面'");
        string html = site.Client().Get("Simple.aspx?ID=" + second);
        Assert.Contains("<p>第二正文</p>", html);
        Assert.Contains("Simple.Aspx?ID=" + first, html);
        // The menu links are written with "Simple.Aspx", so the check must use that casing.
        Assert.True(html.IndexOf("Simple.Aspx?ID=" + second) < html.IndexOf("Simple.Aspx?ID=" + first), "the menu follows the pages' sort values");
        // Opening by channel alone shows 首个页面, even though it comes after 第二页面 in the menu.
        Assert.Contains("<p>首个正文</p>", site.Client().Get("Simple.aspx?ChannelID=" + ch));
        // An ID that is not a number falls back to the channel.
        Assert.Contains("<p>首个正文</p>", site.Client().Get("Simple.aspx?ID=x&ChannelID=" + ch));
        // A new channel with no pages gives the not-found message instead of a page.
        Assert.Contains("不存在该单页图文信息", site.Client().Get("Simple.aspx?ChannelID=" + NewSingleChannel("空单页")));
    }

    [Fact]
    public void WriteStoresAnUncheckedMessageAndAnEmptyTitleOrContentGivesTheFormAgain()
    {
        Browser v = site.Client();
        string form = v.Get("Write.aspx");
        Assert.Contains("action=\"Write.aspx?Action=WriteSave\"", form);
        // A Page value that is not a number still renders the form.
        Assert.Contains("action=\"Write.aspx?Action=WriteSave\"", v.Get("Write.aspx?Page=x"));
        Assert.Contains("fckeditor/fckeditor.js", form);
        Assert.Contains("new FCKeditor( 'content' )", form);
        Assert.Contains("FCKeditor.prototype.Create", v.Get("fckeditor/fckeditor.js"));

        // With both fields empty, both messages appear on one page.
        string err = v.Post("Write.aspx?Action=WriteSave", new Dictionary<string, string> { { "Title", "" }, { "content", "" } });
        Assert.Contains("留言标题不能为空", err);
        Assert.Contains("留言内容不能为空", err);
        Assert.Contains("留言内容不能为空", v.Post("Write.aspx?Action=WriteSave", new Dictionary<string, string> { { "Title", "t" }, { "content", "" } }));

        string ok = v.Post("Write.aspx?Action=WriteSave", new Dictionary<string, string> {
            { "Title", "未审留言" }, { "UserName", "访客" }, { "Sex", "女" }, { "QQ", "123" }, { "content", "<b>你好</b>" } });
        Assert.Contains("留言发表成功", ok);
        // A message posted by a visitor is stored unchecked. Convert.ToBoolean handles whatever
        // type Query returns for the column.
        Assert.Equal(new[] { false }, site.Query("SELECT isChecked FROM GuestBook WHERE Title='未审留言'").Select(Convert.ToBoolean).ToArray());
        Assert.Equal("123", site.Query("SELECT QQ FROM GuestBook WHERE Title='未审留言'")[0]);
        // Unchecked messages appear neither in the guest book nor on the home page.
        Assert.DoesNotContain("未审留言", site.Client().Get("GuestBook.aspx"));
        Assert.DoesNotContain("未审留言", site.Client().Get("Default.aspx"));
    }

    [Fact]
    public void GuestBookAdminChecksRepliesAndDeletesAndTheFrontShowsCheckedMessagesWithReplies()
    {
        // Three unchecked messages are added one after another, so their IDs follow each other;
        // first + 1 below is 留言1号.
        for (int i = 0; i < 3; i++)
            site.Execute("INSERT INTO GuestBook(UserName,Title,Content,AddTime,isChecked) VALUES('客人','留言" + i + "号','内容" + i + "号','2024-01-02 03:04:05',0)");
        int first = site.Int("SELECT GuestBookID FROM GuestBook WHERE Title='留言0号'");
        Browser b = site.Admin();
        string list = b.Get("Admin/GuestBook/GuestBook.aspx");
        Assert.Contains("留言0号", list);
        // LinkButton1 in the row of 留言0号 checks that message, and the front page then lists it.
        Assert.Contains("成功审核了留言", b.Submit(list, "Admin/GuestBook/GuestBook.aspx", "__EVENTTARGET", Target(list, "留言0号", "LinkButton1")));
        Assert.True(Convert.ToBoolean(site.Query("SELECT isChecked FROM GuestBook WHERE GuestBookID=" + first)[0]));
        Assert.Contains("留言0号", site.Client().Get("GuestBook.aspx"));

        string page = "Admin/GuestBook/GuestBook.aspx?Action=Edit&ID=" + (first + 1);
        string form = b.Get(page);
        Assert.Contains("内容1号", form);
        // Blanking the title on the edit form is refused.
        Assert.Contains("请输入留言标题", b.Submit(form, page, "title", "", "Button6", " 回复/修改 "));
        Assert.Contains("编辑/回复留言成功", b.Submit(form, page, "replycontent", "管理员的回复", "Button6", " 回复/修改 "));
        Assert.Contains("管理员的回复", site.Client().Get("GuestBook.aspx"));

        list = b.Get("Admin/GuestBook/GuestBook.aspx");
        // delid carries the checkbox values joined by commas, and Named finds Button2's full name
        // inside its container.
        Assert.Contains("成功取消审核", b.Submit(list, "Admin/GuestBook/GuestBook.aspx", "delid", first + "," + (first + 1), Named(list, "$Button2"), "取消审核所选"));
        Assert.DoesNotContain("留言0号", site.Client().Get("GuestBook.aspx"));
        list = b.Get("Admin/GuestBook/GuestBook.aspx");
        // LinkButton3 in the row of 留言2号 deletes that one message.
        Assert.Contains("成功删除", b.Submit(list, "Admin/GuestBook/GuestBook.aspx", "__EVENTTARGET", Target(list, "留言2号", "LinkButton3")));
        list = b.Get("Admin/GuestBook/GuestBook.aspx");
        Assert.Contains("成功删除", b.Submit(list, "Admin/GuestBook/GuestBook.aspx", "delid", first + "," + (first + 1), Named(list, "$Button4"), "删除所选"));
        // In LIKE, "_" matches one character, so this covers 留言0号, 留言1号 and 留言2号.
        Assert.Empty(site.Query("SELECT GuestBookID FROM GuestBook WHERE Title like '留言_号'"));
    }

    [Fact]
    public void GuestBookFrontPagesTenCheckedMessages()
    {
        // Eleven checked messages: the first page shows ten with the newest first, so 翻页0条 is
        // alone on page 2.
        for (int i = 0; i < 11; i++)
            site.Execute("INSERT INTO GuestBook(UserName,Title,Content,AddTime,isChecked) VALUES('翻页','翻页" + i + "条','c','2024-01-02',1)");
        string first = site.Client().Get("GuestBook.aspx");
        Assert.Contains("翻页10条", first);
        Assert.DoesNotContain("翻页0条", first);
        Assert.Contains("翻页0条", site.Client().Get("GuestBook.aspx?Page=2"));
        // A Page value that is not a number shows the first page.
        Assert.Contains("翻页10条", site.Client().Get("GuestBook.aspx?Page=x"));
        // Changes the fourth argument of the guest book loop in template 10 from 0 to 4 with "..."
        // as the tail, so titles are cut: 翻页10条 is shown as 翻页10... inside <b>.
        site.Execute("UPDATE Template SET TemplateContent=replace(TemplateContent,'(10,true,both,0,,','(10,true,both,4,...,') WHERE TemplateID=10");
        try { Assert.Contains("<b>翻页10...</b>", site.Client().Get("GuestBook.aspx")); }
        finally { site.Execute("UPDATE Template SET TemplateContent=replace(TemplateContent,'(10,true,both,4,...,','(10,true,both,0,,') WHERE TemplateID=10"); }
        // Removes the rows so later guest book pages are not pushed onto other pages.
        site.Execute("DELETE FROM GuestBook WHERE UserName='翻页'");
    }

    /// <summary>
    /// Bytes posted as logo.png with type image/png.
    /// </summary>
    private static readonly byte[] Png = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mP8/5+hHgAHggJ/PchI7wAAAABJRU5ErkJggg==");

    [Fact]
    public void FriendLinksAdminAddsTextAndLogoLinksEditsAndDeletesAndTheFrontShowsThem()
    {
        Browser b = site.Admin();
        string page = "Admin/FriendLink/FriendLink.aspx?Action=ADD";
        string form = b.Get(page);
        Assert.Contains("排序必须为数字", b.Submit(form, page, "linkname", "坏排序", "linkurl", "http://bad.example/", "orderid", "x", "Button1", " 添 加 链 接 "));
        // An order value that is not a number stores nothing.
        Assert.Empty(site.Query("SELECT LinkID FROM FriendLink WHERE LinkName='坏排序'"));
        Assert.Contains("请输入友情链接名称", b.Submit(form, page, "linkname", "", "Button1", " 添 加 链 接 "));
        Assert.Contains("成功添加友情链接", b.Submit(form, page, "linkname", "文字友链", "linkurl", "http://text.example/", "orderid", "2", "Button1", " 添 加 链 接 "));

        // Pressing the upload control's button returns the form with the file field that Upload
        // then posts.
        string shown = b.Submit(form, page, "ImgUpload1$Button4", "点此上传文件");
        string uploaded = b.Upload(shown, page, "logo.png", "image/png", Png);
        Assert.Contains("上传成功", uploaded);
        // The uploaded path is read from the PicUrl field's value; the pattern expects value
        // before name in the tag.
        string logo = Regex.Match(uploaded, "value=\"([^\"]+)\"[^>]*name=\"ImgUpload1\\$PicUrl\"").Groups[1].Value;
        // The stored path begins with "/", which is trimmed before it is joined to the site root.
        Assert.True(File.Exists(site.InRoot(logo.TrimStart('/'))));
        // The uploaded form is posted so the PicUrl value it carries is saved as the link's logo.
        Assert.Contains("成功添加友情链接", b.Submit(uploaded, page, "type", "1", "linkname", "图片友链", "linkurl", "http://logo.example/", "orderid", "1", "Button1", " 添 加 链 接 "));
        Assert.Equal(logo, site.Query("SELECT LinkLOGO FROM FriendLink WHERE LinkName='图片友链'")[0]);

        string front = site.Client().Get("Friendlinks.aspx");
        Assert.Contains("http://text.example/", front);
        Assert.Contains(logo, front);
        Assert.Contains("http://text.example/", site.Client().Get("Friendlinks.aspx?Page=x"));
        string home = site.Client().Get("Default.aspx");
        Assert.Contains("文字友链", home);
        Assert.Contains(logo, home);

        int id = site.Int("SELECT LinkID FROM FriendLink WHERE LinkName='文字友链'");
        string list = b.Get("Admin/FriendLink/FriendLink.aspx");
        Assert.Contains("文字友链", list);
        page = "Admin/FriendLink/FriendLink.aspx?Action=Edit&FID=" + id;
        // LinkButton1 in the list opens the edit form by postback; the save is then posted to the
        // Edit URL with FID.
        form = b.Submit(list, "Admin/FriendLink/FriendLink.aspx", "__EVENTTARGET", Target(list, "文字友链", "LinkButton1"));
        Assert.Contains("http://text.example/", form);
        // isindex False takes the link off the home page (checked next) but keeps it on the links
        // page.
        Assert.Contains("成功修改友情链接", b.Submit(form, page, "linkname", "改名友链", "isindex", "False", "orderid", "7", "Button1", " 修 改 链 接 "));
        Assert.Equal(7, site.Int("SELECT OrderID FROM FriendLink WHERE LinkID=" + id));
        Assert.DoesNotContain("改名友链", site.Client().Get("Default.aspx"));
        Assert.Contains("改名友链", site.Client().Get("Friendlinks.aspx"));

        list = b.Get("Admin/FriendLink/FriendLink.aspx");
        // id + 1 is the logo link added right after the text link, so both are deleted.
        Assert.Contains("成功删除链接", b.Submit(list, "Admin/FriendLink/FriendLink.aspx", "delid", id + "," + (id + 1), Named(list, "$Button4"), "删除所选"));
        Assert.Empty(site.Query("SELECT LinkID FROM FriendLink WHERE LinkID in (" + id + "," + (id + 1) + ")"));
    }

    [Fact]
    public void SlidesAreAddedEditedAndDeletedInTheXmlFile()
    {
        // Slides are kept in this XML file, not in the database, so the test reads the file to
        // check each change.
        string xml = site.InRoot("XML/viewerData.xml");
        Browser b = site.Admin();
        Assert.Contains("PowerPoint.aspx?Action=ADD", b.Get("Admin/PowerPoint/PowerPoint.aspx"));
        string page = "Admin/PowerPoint/PowerPoint.aspx?Action=ADD";
        string form = b.Get(page);
        // A slide without a picture path is refused.
        Assert.Contains("幻灯片图片地址不能为空", b.Submit(form, page, "PTitle", "第一张", "Purl", "http://a.example/", "ImageButton3", " 添　　加 "));
        Assert.Contains("成功添加幻灯片", b.Submit(form, page, "PTitle", "第一张", "Purl", "http://a.example/", "ImgUpload1$PicUrl", "/UploadFiles/a.jpg", "ImageButton3", " 添　　加 "));
        string pid = Regex.Match(File.ReadAllText(xml), "PID=\"([^\"]+)\"").Groups[1].Value;
        // The PID begins with the add time as 14 digits (yyyyMMddHHmmss), which must fall within
        // the last five minutes of the local clock.
        Assert.InRange(DateTime.ParseExact(pid.Substring(0, 14), "yyyyMMddHHmmss", null), DateTime.Now.AddMinutes(-5), DateTime.Now);
        Assert.Contains("img=\"/UploadFiles/a.jpg\"", File.ReadAllText(xml));

        string list = b.Get("Admin/PowerPoint/PowerPoint.aspx");
        Assert.Contains("第一张", list);
        page = "Admin/PowerPoint/PowerPoint.aspx?Action=Edit&PID=" + pid;
        form = b.Get(page);
        Assert.Contains("http://a.example/", form);
        Assert.Contains("成功修改了幻灯片", b.Submit(form, page, "PTitle", "改过的", "ImageButton3", " 修　　改 "));
        Assert.Contains("title=\"改过的\"", File.ReadAllText(xml));

        list = b.Get("Admin/PowerPoint/PowerPoint.aspx");
        Assert.Contains("删除成功", b.Submit(list, "Admin/PowerPoint/PowerPoint.aspx", "__EVENTTARGET", Target(list, "改过的", "LinkButton2")));
        // Deleting the only slide leaves the file with no item elements.
        Assert.DoesNotContain("<item", File.ReadAllText(xml));

        // Two slides that share a PID both go; a second press on the old list finds nothing left to delete.
        File.WriteAllText(xml, "<viewer><item PID=\"7\" title=\"甲\" img=\"\" url=\"\" target=\"_blank\" /><item PID=\"7\" title=\"乙\" img=\"\" url=\"\" target=\"_blank\" /><item PID=\"8\" title=\"丙\" img=\"\" url=\"\" target=\"_blank\" /></viewer>");
        // This list is loaded once and posted twice.
        list = b.Get("Admin/PowerPoint/PowerPoint.aspx");
        Assert.Contains("删除成功", b.Submit(list, "Admin/PowerPoint/PowerPoint.aspx", "__EVENTTARGET", Target(list, "甲", "LinkButton2")));
        Assert.DoesNotContain("PID=\"7\"", File.ReadAllText(xml));
        // The second post from the stale list still reports success and leaves PID 8 alone.
        Assert.Contains("删除成功", b.Submit(list, "Admin/PowerPoint/PowerPoint.aspx", "__EVENTTARGET", Target(list, "甲", "LinkButton2")));
        Assert.Contains("PID=\"8\"", File.ReadAllText(xml));
    }
}
