/*
 * Drives the site's administration pages end to end through a shared Site. Each test logs a
 * Browser in, fetches a form and posts it back with chosen fields. It then checks the returned
 * HTML and the database rows or files on disk that the action should have changed. Helpers seed
 * rows directly with SQL, find WebForms postback targets in rendered lists, and read the Log table
 * so tests can confirm each action was recorded. Tests that rewrite web.config go through
 * KeepingConfig, which puts the file back and waits in Restarted until the application has
 * reloaded, so later tests see the original settings.
 */
using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;

/// <summary>
/// Tests in the xUnit "site" collection share one Site instance and do not run in parallel with
/// each other.
/// </summary>
[Collection("site")]
public class AdministrationTests
{
    /// <summary>
    /// Text the administration pages show when the logged-in account lacks the purview a page
    /// needs; the purview test looks for it on each restricted page.
    /// </summary>
    private const string NoPurview = "你不具备该页的管理权限";
    private readonly Site site;
    /// <summary>
    /// xUnit passes in the Site shared by the collection, so rows this class adds sit beside those
    /// of other tests; rows are therefore found by name or by max ID rather than by fixed IDs.
    /// </summary>
    public AdministrationTests(Site site) { this.site = site; }


    /// <summary>
    /// Returns every LogContent in the Log table; callers only use Assert.Contains on the array, so
    /// the row order does not matter.
    /// </summary>
    private string[] Logs() { return site.Query("select LogContent from Log").Cast<string>().ToArray(); }

    /// <summary>An account as M_Admin stores it (SHA1 of the password).</summary>
    private void Account(string name, string password, int purview)
    {
        // BitConverter.ToString gives uppercase hex pairs joined by dashes, which are then
        // removed, e.g. bytes 0xAB,0x01 give "AB-01" and then "AB01".
        string hash = BitConverter.ToString(System.Security.Cryptography.SHA1.Create().ComputeHash(System.Text.Encoding.UTF8.GetBytes(password))).Replace("-", "");
        // Sets MultiLogin to 1 and takes purview from the caller; the tests pass 1, which is
        // enough for the own-account page but not for the site administration pages.
        site.Execute("insert into Admin(UserName,Password,Purview,MultiLogin) values('" + name + "','" + hash + "'," + purview + ",1)");
    }

    private bool LogsIn(string name, string password)
    {
        // Uses a new Browser on each call, so a login attempt here leaves the caller's Browser and
        // whatever it is logged in as untouched.
        Browser b = site.Client();
        b.Login(name, password);
        // Success is judged only by where the login ended: landing on the admin default page
        // counts, and anything else, such as a rejected password, returns false.
        return b.LastUrl.EndsWith("/Admin/default.aspx");
    }

    /// <summary>The postback target of the link button with the given text in the row that holds the text after.</summary>
    private static string Target(string html, string after, string text)
    {
        // Ordinal search, so the row text is matched character for character without culture
        // rules.
        int at = html.IndexOf(after, StringComparison.Ordinal);
        Assert.True(at >= 0, after + " not found");
        // Searches only from the row text onward, so the first matching link after it is taken.
        // The quote may be literal or encoded as &#39;, and group 1 is the control name to post as
        // __EVENTTARGET. For example, __doPostBack(&#39;G$ctl02$L1&#39;,&#39;&#39;)">修改< yields
        // G$ctl02$L1. If nothing matches, the result is an empty string.
        return Regex.Match(html.Substring(at), "__doPostBack\\((?:'|&#39;)([^'&]+)(?:'|&#39;)[^>]*>" + text + "<").Groups[1].Value;
    }

    private string Channel(int type)
    {
        // Adds a shown channel of the given Type straight into the database; the name is the same
        // on every call, so the new row is found by max ChannelID.
        site.Execute("insert into Channel(ChannelName,ItemName,Type,Display) values('分类测试','信息'," + type + ",1)");
        // Returns the category page address relative to the site root, e.g. ChannelID 7 and type 1
        // give Admin/Class/SystemClass.aspx?ChannelID=7&TypeID=1.
        return "Admin/Class/SystemClass.aspx?ChannelID=" + site.Int("select max(ChannelID) from Channel") + "&TypeID=" + type;
    }

    /// <summary>Adds a category under the parent path pid ("0" for the top) and returns its ID.</summary>
    private int Category(Browser b, string url, string name, string pid, string sort = "0")
    {
        // pid is the parent's full path: "0" adds a top category, and "0|12" adds a child of
        // category 12, whose stored ClassPath then becomes "0|12".
        string add = url + "&Action=ADD&pid=" + pid;
        // The form is fetched first so the post carries its current hidden fields; classsort sets
        // the category's place in the list, lower first.
        Assert.Contains("添加成功", b.Submit(b.Get(add), add, "classname", name, "classsort", sort, "ImageButton3", " 添 加 分 类 "));
        // Relies on the new category having the highest ClassID, which holds while nothing else
        // inserts in between.
        return site.Int("select max(ClassID) from SystemClass");
    }

    /// <summary>Saves web.config's text and puts it back (the app restarts on both changes).</summary>
    private void KeepingConfig(Action test)
    {
        // The original text is read before the test runs, so the finally block can write it back
        // even when an assertion fails.
        string config = site.InRoot("Web.Config"), text = File.ReadAllText(config);
        try { test(); }
        finally
        {
            // A browser is logged in before the file is restored, so Restarted has a session that
            // the reload will end and can detect it.
            Browser b = site.Admin();
            File.WriteAllText(config, text);
            // Waits for the reload so the next test does not reach the app mid-restart or with the
            // changed settings.
            Restarted(b);
        }
    }

    /// <summary>Waits until the app has restarted after web.config changed: the logged-in browser's session is gone.</summary>
    private static void Restarted(Browser loggedIn)
    {
        // Polls once a second for at most 60 tries; if the error text never appears, the loop
        // simply ends without failing the test.
        for (int i = 0; i < 60; i++)
        {
            Thread.Sleep(1000);
            // Requests that fail while the app restarts throw; those exceptions are swallowed and
            // polling goes on.
            try
            {
                // Once the old session is gone, this page shows its error text instead of the
                // admin home, which is taken as the sign that the app has reloaded.
                if (loggedIn.Get("Admin/M_Default.aspx").Contains("你在访问页面时出现了以下错误"))
                    return;
            }
            catch (Exception) { }
        }
    }

    [Fact]
    public void AdminAddsEditsAndDeletesAccountsAndEachActionIsLogged()
    {
        Browser b = site.Admin();
        // The same form is posted three times: without a user name, with a new account, and with
        // that name again, which must be refused as a duplicate.
        string add = "Admin/admin.aspx?Action=ADD", form = b.Get(add);
        Assert.Contains("用户名和密码不能为空", b.Submit(form, add, "password1", "secret1", "password2", "secret1", "ImageButton1", "添 加"));
        Assert.Contains("管理员添加成功", b.Submit(form, add, "username", "clerk", "password1", "secret1", "password2", "secret1", "ImageButton1", "添 加"));
        Assert.Contains("添加失败：可能存在了相同的用户名", b.Submit(form, add, "username", "clerk", "password1", "secret2", "password2", "secret2", "ImageButton1", "添 加"));
        // The new account logs in with the password it was created with.
        Assert.True(LogsIn("clerk", "secret1"));

        string list = b.Get("Admin/admin.aspx");
        Assert.Contains("clerk", list);
        // Presses the Edit link in the clerk row; the edit form comes back with the current name
        // filled in.
        string edit = b.Submit(list, "Admin/admin.aspx", "__EVENTTARGET", Target(list, ">clerk<", "修改"));
        Assert.Contains("value=\"clerk\"", edit);
        // Only the name changes here and the password stays, so the renamed account still logs in
        // with secret1.
        Assert.Contains("资料修改成功", b.Submit(edit, "Admin/admin.aspx", "Eusername", "clerk2", "ImageButton3", "修 改"));
        Assert.True(LogsIn("clerk2", "secret1"));
        // Posts the earlier list page again; its clerk row still yields the Edit target for the
        // same account, now named clerk2.
        edit = b.Submit(list, "Admin/admin.aspx", "__EVENTTARGET", Target(list, ">clerk<", "修改"));
        // After the password change, the old password must fail and the new one must work.
        Assert.Contains("资料修改成功", b.Submit(edit, "Admin/admin.aspx", "Epassword1", "secret3", "Epassword2", "secret3", "ImageButton3", "修 改"));
        Assert.False(LogsIn("clerk2", "secret1"));
        Assert.True(LogsIn("clerk2", "secret3"));

        list = b.Get("Admin/admin.aspx");
        // The list is fetched again so the Delete target is taken from the row now showing clerk2.
        Assert.Contains("删除成功", b.Submit(list, "Admin/admin.aspx", "__EVENTTARGET", Target(list, ">clerk2<", "删除")));
        Assert.Equal(0, site.Int("select count(*) from Admin where UserName like 'clerk%'"));
        // The built-in admin account is still listed after the delete.
        Assert.Contains("admin", b.Get("Admin/admin.aspx"));
        // The add, the refused duplicate, the edit and the delete must each leave its own log
        // entry.
        string[] logs = Logs();
        foreach (string s in new[] { "成功添加管理员clerk", "添加管理员clerk失败。可能原因：存在了相同的用户名！", "clerk2资料修改成功！", "删除会员成功" })
            Assert.Contains(s, logs);
    }

    [Fact]
    public void AdminChangesOwnPasswordAndOnlyTheNewOneLogsIn()
    {
        // Seeded directly with purview 1, which the own-account page accepts.
        Account("owner", "oldpass1", 1);
        Browser b = site.Client();
        b.Login("owner", "oldpass1");
        string form = b.Get("Admin/Admin_Edit.aspx");
        Assert.Contains("value=\"owner\"", form);
        // A three-character password is refused by the six-character minimum; the same form is
        // then posted with a valid one.
        Assert.Contains("密码长度不能小于6位", b.Submit(form, "Admin/Admin_Edit.aspx", "password1", "abc", "password2", "abc", "ImageButton3", "修 改"));
        Assert.Contains("修改资料成功", b.Submit(form, "Admin/Admin_Edit.aspx", "password1", "newpass1", "password2", "newpass1", "ImageButton3", "修 改"));
        // The login checks use other browsers, while b keeps its own session.
        Assert.False(LogsIn("owner", "oldpass1"));
        Assert.True(LogsIn("owner", "newpass1"));
        // After its password changed, b's own session no longer counts as logged in.
        Assert.Contains("你还没有登陆", b.Get("Admin/Admin_Edit.aspx"));
    }

    [Fact]
    public void AdminAddsEditsOrdersAndDeletesChannelsAndTheMenuFollows()
    {
        Browser b = site.Admin();
        string add = "Admin/Admin_Channel.aspx?Action=ADD", form = b.Get(add);
        // Posting without a channel title is refused.
        Assert.Contains("请输入频道标题", b.Submit(form, add, "itemname", "新闻", "Button2", " 添  加 "));
        // Each row gives type, channel name and item name. Type 0 is the link channel and is the
        // only one posted with a ChannelUrl. Types 1, 2 and 3 get news, single-page and product
        // menu entries.
        string[][] channels = { new[] { "1", "测试新闻", "新闻" }, new[] { "2", "测试单页", "介绍" }, new[] { "3", "测试产品", "产品" }, new[] { "0", "测试链接", "链接" } };
        foreach (string[] c in channels)
        {
            string done = b.Submit(form, add, "type", c[0], "channelname", c[1], "itemname", c[2], "ChannelUrl", c[0] == "0" ? "http://example.com/" : "", "Button2", " 添  加 ");
            // Each added channel makes the page reload the left menu frame and names the new
            // channel.
            Assert.Contains("top.parent.left.location.reload()", done);
            Assert.Contains("成功添加了频道" + c[1], done);
        }
        // IDs are looked up by the unique test names instead of assumed.
        Func<string, int> id = name => site.Int("select ChannelID from Channel where ChannelName='" + name + "'");
        // The left menu gets entries matching each channel's type. Type 1 gets the news add page
        // and its category page, type 2 the Simple page, and type 3 the product add page.
        string menu = b.Get("Admin/LeftTree.aspx");
        Assert.Contains("news/newsadd.aspx?ChannelID=" + id("测试新闻"), menu);
        Assert.Contains("class/systemClass.aspx?ChannelID=" + id("测试新闻") + "&TypeID=1", menu);
        Assert.Contains("Simple/Simple.aspx?ChannelID=" + id("测试单页"), menu);
        Assert.Contains("Product/ProductADD.aspx?ChannelID=" + id("测试产品"), menu);
        Assert.Equal("http://example.com/|0", site.Query("select ChannelUrl||'|'||Type from Channel where ChannelName='测试链接'")[0]);

        string list = b.Get("Admin/Admin_Channel.aspx");
        // Before the edit, the product channel is listed ahead of the single-page one.
        Assert.True(list.IndexOf("测试产品") < list.IndexOf("测试单页"));
        string edit = b.Submit(list, "Admin/Admin_Channel.aspx", "__EVENTTARGET", Target(list, ">测试单页<", "修改"));
        Assert.Contains("修改频道信息", edit);
        // OrderID -1 moves the channel ahead of the product channel. The MetaKey holds &, quotes
        // and < to check how they are stored.
        string done2 = b.Submit(edit, "Admin/Admin_Channel.aspx", "channelname", "测试简介", "orderid", "-1", "MetaKey", "R&D \"新\" <品", "Button2", " 修  改 ");
        Assert.Contains("成功修改了频道测试简介", done2);
        Assert.Contains("top.parent.left.location.reload()", done2);
        // Only the name and order change; the item name and type keep the values from the add
        // form.
        Assert.Equal("测试简介|介绍|2|-1", site.Query("select ChannelName||'|'||ItemName||'|'||Type||'|'||OrderID from Channel where ChannelID=" + id("测试简介"))[0]);
        list = b.Get("Admin/Admin_Channel.aspx");
        Assert.True(list.IndexOf("测试简介") < list.IndexOf("测试产品"));
        Assert.Contains(">测试简介<", b.Get("Admin/LeftTree.aspx"));
        edit = b.Submit(list, "Admin/Admin_Channel.aspx", "__EVENTTARGET", Target(list, ">测试简介<", "修改"));
        // Saving the edit form unchanged must leave the stored key encoded only once: the next
        // check expects each special character HTML-encoded a single time.
        Assert.Contains("成功修改了频道测试简介", b.Submit(edit, "Admin/Admin_Channel.aspx", "Button2", " 修  改 "));
        Assert.Equal("R&amp;D &quot;新&quot; &lt;品", site.Query("select ChannelKey from Channel where ChannelID=" + id("测试简介"))[0]);
        // Emptying the hidden CID field is refused with the message not to change the parameters
        // by hand.
        Assert.Contains("<li>请不要手动修改各项参数</li>", b.Submit(edit, "Admin/Admin_Channel.aspx", "CID", "", "Button2", " 修  改 "));

        // The ID is kept before the delete, since id() can no longer find the row afterwards.
        int news = id("测试新闻");
        Assert.Contains("成功删除该频道", b.Submit(list, "Admin/Admin_Channel.aspx", "__EVENTTARGET", Target(list, ">测试新闻<", "删除")));
        Assert.Equal(0, site.Int("select count(*) from Channel where ChannelID=" + news));
        // The trailing quote keeps, e.g., ChannelID=5 from also matching ChannelID=50 in the menu.
        Assert.DoesNotContain("ChannelID=" + news + "\"", b.Get("Admin/LeftTree.aspx"));
    }

    [Fact]
    public void AdminAddsEditsOrdersAndDeletesCategories()
    {
        // A type-1 channel of its own keeps these categories apart from those of other tests.
        string url = Channel(1);
        Browser b = site.Admin();
        string add = url + "&Action=ADD", form = b.Get(add);
        // Posting without a name is refused.
        Assert.Contains("分类的名称不能为空", b.Submit(form, add, "ImageButton3", " 添 加 分 类 "));
        // top gets sort 2 and other later gets sort 1, so other is listed first until its sort is
        // raised to 3.
        int top = Category(b, url, "国内新闻", "0", "2");
        int child = Category(b, url, "北京", "0|" + top);
        // The child stores its parent's path as ClassPath and the parent's ID as ParentID; with
        // top 12, ClassPath||'|'||ParentID gives "0|12|12".
        Assert.Equal("0|" + top + "|" + top, site.Query("select ClassPath||'|'||ParentID from SystemClass where ClassID=" + child)[0]);
        // The list offers a link to add a child under top, carrying its path as pid.
        Assert.Contains("pid=0|" + top + "'", b.Get(url));
        // Opening the add form with a pid preselects that parent in the parent list.
        Assert.Contains("selected=\"selected\" value=\"0|" + top + "\"", b.Get(url + "&Action=ADD&pid=0|" + top));

        string edit = url + "&Action=Edit&ClassID=" + child;
        form = b.Get(edit);
        Assert.Contains("value=\"北京\"", form);
        // Name, key and picture path with & and quotes are saved; the unchanged form is then
        // posted again, which must not encode them a second time.
        Assert.Contains("修改成功", b.Submit(form, edit, "classname", "北京市", "metakey", "京&\"津\"", "ImgUpload1$PicUrl", "/UploadFiles/Class/R&D.gif", "ImageButton3", " 修  改  "));
        Assert.Contains("修改成功", b.Submit(b.Get(edit), edit, "ImageButton3", " 修  改  "));
        // Key and picture path end up HTML-encoded exactly once, and the edit keeps ClassPath
        // under top.
        Assert.Equal("北京市|京&amp;&quot;津&quot;|/UploadFiles/Class/R&amp;D.gif|0|" + top, site.Query("select ClassName||'|'||ClassKey||'|'||ClassImg||'|'||ClassPath from SystemClass where ClassID=" + child)[0]);

        int other = Category(b, url, "国际新闻", "0", "1");
        string list = b.Get(url);
        // A lower sort comes first, and a child is listed right after its parent.
        Assert.True(list.IndexOf("国际新闻") < list.IndexOf("国内新闻") && list.IndexOf("国内新闻") < list.IndexOf("北京市"));
        form = b.Get(url + "&Action=Edit&ClassID=" + other);
        // Raising other's sort to 3 moves it after top.
        b.Submit(form, url + "&Action=Edit&ClassID=" + other, "classsort", "3", "ImageButton3", " 修  改  ");
        list = b.Get(url);
        Assert.True(list.IndexOf("国内新闻") < list.IndexOf("国际新闻"));

        // A delete address built by hand lacks the Key that the list puts on its links, and is
        // refused.
        Assert.Contains("不是从本次登录的后台页面打开的", b.Get(url + "&Action=Del&ClassID=" + child));
        // Click follows the list's own delete link for the child, which carries the Key.
        Assert.Contains("成功删除分类", b.Click(b.Get(url), "&ClassID=" + child + "&Key="));
        Assert.Equal(0, site.Int("select count(*) from SystemClass where ClassID=" + child));
        // The parent survives deleting its child.
        Assert.Contains("国内新闻", b.Get(url));
    }

    [Fact]
    public void DeletingACategoryTakesItsSubtreeAndTheirArticlesButNotItsSiblings()
    {
        string url = Channel(1);
        Browser b = site.Admin();
        int top = Category(b, url, "父类", "0");
        int child = Category(b, url, "子类", "0|" + top);
        // Builds a chain of three levels under top, and a top-level sibling that must survive.
        int grand = Category(b, url, "孙类", "0|" + top + "|" + child);
        int sibling = Category(b, url, "兄弟", "0");
        // A category whose ID starts with the deleted one's digits (path "0|" + top + "0" below it) stays.
        site.Execute("insert into SystemClass(ClassID,ClassName,ChannelID) select " + top * 10 + ",'十倍',ChannelID from SystemClass where ClassID=" + top);
        int cousin = Category(b, url, "表亲", "0|" + top * 10);
        // Each of the five categories gets one article in its category's channel, so deleting
        // articles can be checked per category.
        foreach (int c in new[] { top, child, grand, sibling, cousin })
            site.Execute("insert into Article(ClassID,ChannelID,Title) values(" + c + ",(select ChannelID from SystemClass where ClassID=" + c + "),'文章" + c + "')");
        // A picture file set as the child's image; deleting the subtree must remove it from disk.
        File.WriteAllText(site.InRoot("UploadFiles/del.gif"), "GIF");
        site.Execute("update SystemClass set ClassImg='/UploadFiles/del.gif' where ClassID=" + child);
        Assert.Contains("成功删除分类", b.Click(b.Get(url), "&ClassID=" + top + "&Key="));
        Assert.False(File.Exists(site.InRoot("UploadFiles/del.gif")));
        string among = " where ClassID in(" + top + "," + child + "," + grand + "," + sibling + "," + cousin + ")";
        // Only the sibling and the cousin survive, both as categories and as articles. The cousin
        // was added after the tenfold row and has the higher ID, which gives this order.
        Assert.Equal(new[] { sibling, cousin }, site.Query("select ClassID from SystemClass" + among + " order by ClassID").Select(Convert.ToInt32));
        Assert.Equal(new[] { sibling, cousin }, site.Query("select ClassID from Article" + among + " order by ClassID").Select(Convert.ToInt32));
    }

    [Fact]
    public void ImageUploadSavesShowsAndDeletesAPictureAndRefusesOtherFiles()
    {
        // The category add form holds the ImgUpload1 picture control.
        string url = Channel(1) + "&Action=ADD";
        Browser b = site.Admin();
        string form = b.Get(url);
        Assert.Contains("点此上传文件", form);
        // Pressing the upload button with the placeholder path switches the control to a file
        // input and must leave the placeholder picture on disk.
        form = b.Submit(form, url, "ImgUpload1$PicUrl", "/Admin/images/nopic.gif", "ImgUpload1$Button4", "点此上传文件");
        Assert.Contains("type=\"file\"", form);
        Assert.True(File.Exists(site.InRoot("Admin/images/nopic.gif")));

        // A text file is refused because of its type.
        string refused = b.Upload(form, url, "a.txt", "text/plain", new byte[] { 65, 66 });
        Assert.Contains("*只允许上传jpg,gif,png,bmp类型的图片", refused);
        // The picture bytes are kept to compare with what the server later serves.
        byte[] gif = Convert.FromBase64String("R0lGODlhAQABAIAAAP///wAAACH5BAEAAAAALAAAAAABAAEAAAICRAEAOw==");
        string done = b.Upload(refused, url, "a.gif", "image/gif", gif);
        Assert.Contains("上传成功", done);
        // The saved name is a run of digits followed by the uploaded name under
        // /UploadFiles/Class/, e.g. /UploadFiles/Class/123a.gif.
        string path = Regex.Match(done, "value=\"(/UploadFiles/Class/[0-9]+a\\.gif)\"").Groups[1].Value;
        // The leading slash is dropped so that the path is relative for both Browser and InRoot.
        Assert.Equal(gif, b.GetBytes(path.Substring(1)));
        Assert.Contains("上传文件 " + path, Logs());
        Assert.True(File.Exists(site.InRoot(path.Substring(1))));

        // Uploading again deletes the previously saved file and shows the file input again.
        Assert.Contains("type=\"file\"", b.Submit(done, url, "ImgUpload1$Button4", "重新上传"));
        Assert.False(File.Exists(site.InRoot(path.Substring(1))));
    }

    [Fact]
    public void SettingsShowWebConfigAndSaveChangesBackToIt()
    {
        KeepingConfig(() =>
        {
            Browser b = site.Admin();
            string form = b.Get("Admin/Admin_Config.aspx");
            Assert.Contains("value=\"企业网站\"", form);
            // The logo path holds & to check that it comes back in the form encoded once.
            string done = b.Submit(form, "Admin/Admin_Config.aspx", "sitetitle", "新的网站名", "companytel", "010-123", "SiteLogo$PicUrl", "/UploadFiles/a&b.gif", "Button1", " 保  存 ");
            Assert.Contains("配置修改成功", done);
            string config = File.ReadAllText(site.InRoot("Web.Config"));
            Assert.Contains("key=\"SiteTitle\" value=\"新的网站名\"", config);
            Assert.Contains("key=\"CompanyTel\" value=\"010-123\"", config);
            // Writing web.config reloads the app, which ends b's session, so a new admin browser
            // reads the saved settings.
            Restarted(b);
            string saved = site.Admin().Get("Admin/Admin_Config.aspx");
            Assert.Contains("value=\"新的网站名\"", saved);
            Assert.Contains("value=\"/UploadFiles/a&amp;b.gif\"", saved);
            // A home template is added only when none of type 1 exists, so the [Z:SiteTitle] tag
            // puts the new title on the front page.
            if (site.Query("select count(*) from Template where Type=1").Cast<long>().First() == 0)
                site.Execute("insert into Template(ProjectID,TemplateName,Type,IsDefault,TemplateContent) values((select ProjectID from Project where IsDefault=1),'首页',1,1,'<title>[Z:SiteTitle]</title>')");
            Assert.Contains("新的网站名", site.Client().Get("Default.aspx"));
        });
    }

    [Fact]
    public void DatabaseIsBackedUpRestoredAndCompacted()
    {
        Browser b = site.Admin();
        string page = "Admin/Admin_Database.aspx", form = b.Get(page);
        // Backing up without a file name is refused.
        Assert.Contains("你还没有输入数据库备份后的名字", b.Submit(form, page, "Button4", " 备  份 "));
        Assert.Contains("你已成功备份数据库", b.Submit(form, page, "backupFile", "/App_Data/Backup", "backupName", "bak.db", "Button4", " 备  份 "));
        Assert.True(File.Exists(site.InRoot("App_Data/Backup/bak.db")));

        // A row added after the backup must be gone once the backup is restored.
        site.Execute("insert into Channel(ChannelName,ItemName,Type) values('备份之后','x',1)");
        // The restore button first brings up the restore form.
        form = b.Submit(b.Get(page), page, "Button2", "还原数据库");
        Assert.Contains("你已经成功还原了数据库", b.Submit(form, page, "RestoreFile", "/App_Data/Backup/bak.db", "Button5", " 还  原 "));
        Assert.Equal(0, site.Int("select count(*) from Channel where ChannelName='备份之后'"));
        Assert.Contains("还原数据库成功，未找到备份数据库的路径", Logs());

        // Writes a 100000-byte blob for each Log row into a scratch table and drops it. This
        // leaves free space in the file that compacting should give back.
        site.Execute("create table Waste(x); insert into Waste select zeroblob(100000) from Log; drop table Waste;");
        long before = new FileInfo(site.InRoot("App_Data/site.db")).Length;
        form = b.Submit(b.Get(page), page, "Button3", "压缩数据库");
        Assert.Contains("你已成功压缩数据库", b.Submit(form, page, "Button6", " 压  缩 "));
        Assert.True(new FileInfo(site.InRoot("App_Data/site.db")).Length < before);
        // The site still works on the compacted database.
        Assert.Contains("admin", b.Get("Admin/admin.aspx"));
    }

    [Fact]
    public void SystemLogListsEntriesAndDeletesChosenOldOnes()
    {
        // A wrong password leaves a failed-login entry for admin.
        site.Client().Login("admin", "wrong");
        // An old entry, whose ID is taken right after the insert so that it can be chosen for
        // deletion.
        site.Execute("insert into Log(UserName,LogTime,LogType,LogIP,LogContent) values('admin','2020-01-01 00:00:00',3,'1.2.3.4','上传文件 旧')");
        int old = site.Int("select max(LogID) from Log");
        Browser b = site.Admin();
        string list = b.Get("Admin/sysLog.aspx");
        Assert.Contains("登陆成功", list);
        Assert.Contains("使用账号admin登陆失败！", list);
        Assert.Contains("上传文件 旧", list);
        // Deleting with nothing chosen is refused.
        Assert.Contains("请至少选者一个需要删除的对象", b.Submit(list, "Admin/sysLog.aspx", "delall", "删除选中"));
        Assert.Contains("批量删除成功", b.Submit(list, "Admin/sysLog.aspx", "delid", old.ToString(), "delall", "删除选中"));
        Assert.Equal(0, site.Int("select count(*) from Log where LogID=" + old));
        // The batch delete itself is logged.
        Assert.Contains("批量删除系统日志", Logs());
    }

    [Fact]
    public void LogPurgeKeepsTheLastThreeDays()
    {
        // Entries 2, 3 and 10 days old are all chosen for deletion, yet only the 2-day one must
        // remain. The 3-day one is already past three days when the delete runs.
        string[] ids = new[] { 2, 3, 10 }.Select(days =>
        {
            site.Execute("insert into Log(UserName,LogTime,LogType,LogIP,LogContent) values('admin','" + DateTime.Now.AddDays(-days).ToString("yyyy-MM-dd HH:mm:ss") + "',1,'1.2.3.4','" + days + "天前')");
            // The new ID is returned as text to join into the delid list.
            return site.Query("select max(LogID) from Log")[0].ToString();
        }).ToArray();
        Browser b = site.Admin();
        b.Submit(b.Get("Admin/sysLog.aspx"), "Admin/sysLog.aspx", "delid", string.Join(",", ids), "delall", "删除选中");
        Assert.Equal(new object[] { "2天前" }, site.Query("select LogContent from Log where LogID in(" + string.Join(",", ids) + ")").ToArray());
    }

    [Fact]
    public void InstallWritesTheSettingsIntoWebConfigAndTheSiteRunsWithThem()
    {
        // The install start page links to Step1.
        Assert.Contains("Step1.aspx", site.Client().Get("Install/Default.aspx"));
        // Copies the live database so that the install can point at the copy, and counts its
        // successful logins beforehand.
        File.Copy(site.InRoot("App_Data/site.db"), site.InRoot("App_Data/installed.db"), true);
        long logins = Logins("installed.db");
        KeepingConfig(() =>
        {
            // admin is kept for Restarted, and b is the same browser that posts the install forms.
            Browser admin = site.Admin(), b = admin;
            string form = b.Get("Install/Step1.aspx");
            Assert.Contains("value=\"/\"", form);
            // Missing fields are refused, and so is a post with every field but TextBox6 filled.
            Assert.Contains("请填写完整", b.Submit(form, "Install/Step1.aspx", "TextBox2", "http://127.0.0.1/", "Button1", " 安  装 "));
            Assert.Contains("请填写完整", b.Submit(form, "Install/Step1.aspx", "TextBox1", "安装的网站", "TextBox2", "http://127.0.0.1/", "TextBox3", "/",
                "TextBox4", "~/App_Data/installed.db", "TextBox5", "InstalledCookie", "TextBox6", "", "Button1", " 安  装 "));
            string done = b.Submit(form, "Install/Step1.aspx", "TextBox1", "安装的网站", "TextBox2", "http://127.0.0.1/", "TextBox3", "/",
                "TextBox4", "~/App_Data/installed.db", "TextBox5", "InstalledCookie", "TextBox6", "版权", "Button1", " 安  装 ");
            Assert.Contains("安装成功", done);
            // Each setting must appear in web.config, including the upload path and the connection
            // string to the copy.
            string config = File.ReadAllText(site.InRoot("Web.Config"));
            foreach (string s in new[] { "\"SiteTitle\" value=\"安装的网站\"", "\"SiteUrl\" value=\"http://127.0.0.1/\"", "\"SiteCookie\" value=\"InstalledCookie\"", "\"FCKeditor:UserFilesPath\" value=\"/UploadFiles/\"", "connectionString=\"~/App_Data/installed.db\"" })
                Assert.Contains(s, config);
            Restarted(admin);
            Assert.Contains("value=\"安装的网站\"", site.Admin().Get("Admin/Admin_Config.aspx"));
            // Logging in after the reload adds one success entry to the copy, which shows the site
            // now runs on installed.db.
            Assert.Equal(logins + 1, Logins("installed.db"));
        });
    }

    /// <summary>
    /// Opens the named file under App_Data directly, without going through the site, and counts its
    /// successful-login entries; SQLite's count(*) comes back as a long.
    /// </summary>
    private long Logins(string db)
    {
        using (Mono.Data.Sqlite.SqliteConnection c = new Mono.Data.Sqlite.SqliteConnection("Data Source=" + site.InRoot("App_Data/" + db)))
        using (Mono.Data.Sqlite.SqliteCommand cmd = c.CreateCommand())
        {
            c.Open();
            cmd.CommandText = "select count(*) from Log where LogContent='登陆成功'";
            return (long)cmd.ExecuteScalar();
        }
    }

    [Fact]
    public void AdminPagesAnswerAPageOrIdThatIsNoNumberOrIsGoneWithTheListOrTheErrorText()
    {
        Browser b = site.Admin();
        // A page value that is no number must still render the list, judged by the presence of
        // __VIEWSTATE.
        foreach (string list in new[] { "Admin/Admin_Channel.aspx?", "Admin/admin.aspx?", "Admin/sysLog.aspx?", "Admin/FriendLink/FriendLink.aspx?", "Admin/GuestBook/GuestBook.aspx?",
            "Admin/News/NewsManage.aspx?ChannelID=1&", "Admin/News/Recycle.aspx?ChannelID=1&", "Admin/Product/ProductManage.aspx?ChannelID=2&", "Admin/Product/ProductRecycle.aspx?ChannelID=2&" })
            Assert.True(b.Get(list + "page=x").Contains("__VIEWSTATE"), list);
        // IDs that are gone or are no number must give an error text and no exception text.
        foreach (string gone in new[] { "Admin/FriendLink/FriendLink.aspx?Action=Edit&FID=99999", "Admin/News/NewsAdd.aspx?ChannelID=1&Action=Edit&id=99999",
            "Admin/Product/ProductAdd.aspx?ChannelID=2&Action=Edit&id=99999", "Admin/Template/Template.aspx?Action=Edit&TID=99999",
            "Admin/Template/TemplateClass.aspx?Action=Edit&PID=99999", "Admin/News/ShowNews.aspx?ChannelID=1&ID=x", "Admin/Product/ShowProduct.aspx?ChannelID=2&ID=x",
            "Admin/Simple/ShowSimple.aspx?ChannelID=3&ID=x", "Admin/Class/SystemClass.aspx?ChannelID=x&TypeID=1", "Admin/GuestBook/GuestBook.aspx?Action=Edit&ID=x",
            "ShoppingCar.aspx?Action=Order&PID=x" })
        {
            string html = b.Get(gone);
            Assert.True(!html.Contains("Exception") && Regex.IsMatch(html, "出现了以下错误|出错|不存在"), gone);
        }
    }

    [Fact]
    public void AnAdminWithoutPurviewTwoIsRefusedOnTheSiteAdministrationPages()
    {
        // Purview 1 only, so the site administration pages must refuse it.
        Account("editor", "editor1", 1);
        Browser b = site.Client();
        b.Login("editor", "editor1");
        foreach (string page in new[] { "admin.aspx", "Admin_Channel.aspx", "Admin_Config.aspx", "Admin_Database.aspx", "sysLog.aspx" })
            Assert.Contains(NoPurview, b.Get("Admin/" + page));
        // The own-account page stays open to it.
        Assert.DoesNotContain(NoPurview, b.Get("Admin/Admin_Edit.aspx"));
    }
}
