/*
 * Drives the running site through the shared Site fixture. Each test seeds rows with raw SQL,
 * fetches pages as an anonymous client or a logged-in admin Browser, and asserts on the returned
 * HTML and on stored columns. Tests that change shared state (the home template, the default
 * template set, Web.Config) put it back in finally blocks, so the other tests in the "site"
 * collection still see the seeded site. Deletes are checked twice: a bare Del address is refused,
 * and only the link clicked from the list page, which carries a Key, deletes. Free-text fields are
 * asserted to be stored HTML-encoded.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;

/// <summary>Issue 3: the home page, templates, template sets, labels, tag help and the HTML mode's links.</summary>
[Collection("site")]
public class FrontTemplateTests
{
    /// <summary>
    /// The fixture comes through xUnit's "site" collection, so database and file changes made here
    /// are seen by every class in that collection.
    /// </summary>
    private readonly Site site;
    public FrontTemplateTests(Site site) { this.site = site; }


    /// <summary>Runs the action with the home template's content set to the given HTML, then puts the seeded one back.</summary>
    private void WithHome(string html, Action action)
    {
        // The stored form is read first so the finally block can write it back byte for byte, with
        // no re-encoding.
        string seeded = (string)site.Query("select TemplateContent from Template where TemplateID=1")[0];
        // Content is stored HTML-encoded, the same form the admin editor writes (compare the
        // TemplateContent assertion in the template test). Single quotes are doubled so the value
        // fits inside the SQL literal.
        site.Execute("update Template set TemplateContent='" + WebUtility.HtmlEncode(html).Replace("'", "''") + "' where TemplateID=1");
        try { action(); }
        finally { site.Execute("update Template set TemplateContent='" + seeded.Replace("'", "''") + "' where TemplateID=1"); }
    }

    [Fact]
    public void HomePageShowsLatestArticlesProductsMessagesLinksChannelsClassesAndSiteTags()
    {
        site.Execute("insert into SystemClass(ClassName,ChannelID) values('首页测试分类',1)");
        int cls = site.Int("select max(ClassID) from SystemClass");
        // The date '2024-05-06 08:00:00' is expected on the page as "2024-5-6", without leading
        // zeros.
        site.Execute("insert into Article(ClassID,ChannelID,Title,AddTime,isChecked) values(" + cls + ",1,'首页测试文章','2024-05-06 08:00:00',1)");
        site.Execute("insert into Product(ProductName,Price,AddTime,isChecked,ClassID,ChannelID) values('首页测试产品',88,'2024-05-06 08:00:00',1," + cls + ",2)");
        site.Execute("insert into GuestBook(UserName,Title,Content,AddTime,isChecked) values('访客','首页测试留言','内容','2024-05-06 08:00:00',1)");
        // The unchecked message (isChecked 0) is seeded so the page can be shown to leave it out.
        site.Execute("insert into GuestBook(UserName,Title,Content,AddTime,isChecked) values('访客','未审核的留言','内容','2024-05-06 08:00:00',0)");
        site.Execute("insert into FriendLink(LinkName,LinkUrl,LinkType,AddTime,Display,isIndex) values('首页测试链接','http://link.example/',0,'2024-05-06 08:00:00',1,1)");
        // Client() fetches without the admin login, as a visitor would.
        string html = site.Client().Get("Default.aspx");
        Assert.Contains("<title>企业网站</title>", html);
        Assert.Contains("<a href=\"Article.aspx?ChannelID=1\" target=\"\">新闻中心</a>", html);
        Assert.Contains("Simple.aspx?ChannelID=3", html);
        Assert.Contains(">首页测试分类</a>", html);
        Assert.Matches("<a href=\"ShowArticle.aspx\\?ID=\\d+\">首页测试文章</a>  \\(2024-5-6\\)", html);
        Assert.Matches("<a href=\"ShowProduct.aspx\\?ID=\\d+\">首页测试产品</a> 价格：88 <a href=\"ShoppingCar.aspx\\?Action=Order&PID=\\d+\"", html);
        Assert.Contains("首页测试留言 - 访客", html);
        Assert.DoesNotContain("未审核的留言", html);
        Assert.Contains("<a href=\"http://link.example/\" target=\"_blank\">首页测试链接</a>", html);
        Assert.Contains("<p>版权所有 企业网站", html);
        // Any leftover "[Z:" would be a template tag that was not replaced.
        Assert.DoesNotContain("[Z:", html);
    }

    [Fact]
    public void TemplatesAreListedAddedEditedThroughTheEditorAndDeleted()
    {
        Browser b = site.Admin();
        string list = b.Get("Admin/Template/Template.aspx");
        Assert.Contains("首页", list);
        Assert.Contains("查看订单", b.Get("Admin/Template/Template.aspx?ProjectID=1"));
        // The list for channel 2 must not offer the home template (TID 1) for editing.
        Assert.DoesNotContain("Action=Edit&TID=1\"", b.Get("Admin/Template/Template.aspx?ChannelID=2"));

        string form = b.Get("Admin/Template/Template.aspx?Action=ADD");
        // Submitting the form without a name triggers the empty-title message, and no row is
        // added.
        Assert.Contains("模板标题不能为空", b.Submit(form, "Admin/Template/Template.aspx?Action=ADD", "ImageButton3", "添加模板"));
        // The content and intro hold quotes, an ampersand and angle brackets, so the stored
        // encoding of each character can be checked.
        string done = b.Submit(form, "Admin/Template/Template.aspx?Action=ADD", "TemplateName", "测试频道模板", "ChannelID", "1",
            "TemplateType", "3", "TemplateContent", "<p class=\"x\">频道'A'</p>", "intro", "R&D \"新\" <品", "ImageButton3", "添加模板");
        Assert.Contains("你已成功的添加模板", done);
        int tid = site.Int("select max(TemplateID) from Template");
        // Each special character is encoded, and a single quote becomes "&#39;".
        Assert.Equal("&lt;p class=&quot;x&quot;&gt;频道&#39;A&#39;&lt;/p&gt;", site.Query("select TemplateContent from Template where TemplateID=" + tid)[0]);
        Assert.Contains("测试频道模板", b.Get("Admin/Template/Template.aspx?ChannelID=1"));
        string again = "Admin/Template/Template.aspx?Action=Edit&TID=" + tid;
        // Resubmitting the edit form unchanged must not double-encode the intro: the form shows it
        // decoded and saving encodes it once again.
        Assert.Contains("你已成功的修改模板", b.Submit(b.Get(again), again, "ImageButton3", "修改模板"));
        Assert.Equal("R&amp;D &quot;新&quot; &lt;品", site.Query("select Intro from Template where TemplateID=" + tid)[0]);

        string seeded = (string)site.Query("select TemplateContent from Template where TemplateID=1")[0];
        try
        {
            string edit = b.Get("Admin/Template/Template.aspx?Action=Edit&TID=1");
            // The textarea text and the column may encode differently, so both are decoded before
            // they are compared.
            string content = Regex.Match(edit, "<textarea name=\"TemplateContent\"[^>]*>(.*?)</textarea>", RegexOptions.Singleline).Groups[1].Value;
            Assert.Equal(WebUtility.HtmlDecode(seeded), WebUtility.HtmlDecode(content));
            string saved = WebUtility.HtmlDecode(content).Replace("<h2>最新文章</h2>", "<h2>改过的首页</h2>");
            // The change is posted through the editor, then read back from the table and seen on
            // the home page. The finally block restores the seeded content whether or not an
            // assertion fails.
            Assert.Contains("你已成功的修改模板", b.Submit(edit, "Admin/Template/Template.aspx?Action=Edit&TID=1", "TemplateContent", saved, "ImageButton3", "修改模板"));
            Assert.Equal(saved, WebUtility.HtmlDecode((string)site.Query("select TemplateContent from Template where TemplateID=1")[0]));
            string home = site.Client().Get("Default.aspx");
            Assert.Contains("<h2>改过的首页</h2>", home);
            Assert.Contains("版权所有", home);
        }
        finally { site.Execute("update Template set TemplateContent='" + seeded.Replace("'", "''") + "' where TemplateID=1"); }

        // A Del address typed directly, without the Key from the list page, is refused.
        Assert.Contains("不是从本次登录的后台页面打开的", b.Get("Admin/Template/Template.aspx?Action=Del&TID=" + tid));
        // Click follows the link on the list page whose href contains "TID=<id>&Key=".
        Assert.Contains("删除模板成功", b.Click(b.Get("Admin/Template/Template.aspx"), "TID=" + tid + "&Key="));
        Assert.Empty(site.Query("select * from Template where TemplateID=" + tid));
    }

    [Fact]
    public void TemplateSetsAreListedAddedEditedMadeDefaultAndDeleted()
    {
        Browser b = site.Admin();
        Assert.Contains("默认模板", b.Get("Admin/Template/TemplateClass.aspx"));
        string form = b.Get("Admin/Template/TemplateClass.aspx?Action=ADD");
        Assert.Contains("模板方案标题不能为空", b.Submit(form, "Admin/Template/TemplateClass.aspx?Action=ADD", "ImageButton3", "添加方案"));
        Assert.Contains("你已成功的添加模板方案", b.Submit(form, "Admin/Template/TemplateClass.aspx?Action=ADD",
            "ProjectName", "蓝色方案", "ProjectPath", "Blue", "intro", "说明 R&D", "ImageButton3", "添加方案"));
        int pid = site.Int("select max(ProjectID) from Project");
        // The folder name "Blue" is stored as the path "Template/Blue/".
        Assert.Equal("Template/Blue/", site.Query("select ProjectPath from Project where ProjectID=" + pid)[0]);
        Assert.Contains("蓝色方案", b.Get("Admin/Template/TemplateClass.aspx"));
        try
        {
            string edit = b.Get("Admin/Template/TemplateClass.aspx?Action=Edit&PID=" + pid);
            Assert.Contains("value=\"Blue\"", edit);
            Assert.Contains("你已成功的修改模板方案", b.Submit(edit, "Admin/Template/TemplateClass.aspx?Action=Edit&PID=" + pid,
                "ProjectName", "绿色方案", "isDefault", "on", "ImageButton3", "修改分类"));
            // Setting isDefault on the new set leaves it the only default. Query returns integer
            // columns as long, hence the cast.
            Assert.Equal(new object[] { (long)pid }, site.Query("select ProjectID from Project where IsDefault=1").ToArray());
            Assert.Equal("说明 R&amp;D", site.Query("select Intro from Project where ProjectID=" + pid)[0]);
            // The new set has no templates, so the home page reports that none was found.
            Assert.Contains("未找到模板", site.Client().Get("Default.aspx"));
        }
        finally
        {
            // The seeded set 1 is made default again by submitting its own edit form with
            // isDefault on.
            string seeded = b.Get("Admin/Template/TemplateClass.aspx?Action=Edit&PID=1");
            Assert.Contains("你已成功的修改模板方案", b.Submit(seeded, "Admin/Template/TemplateClass.aspx?Action=Edit&PID=1", "isDefault", "on", "ImageButton3", "修改分类"));
        }
        Assert.Equal(new object[] { 1L }, site.Query("select ProjectID from Project where IsDefault=1").ToArray());
        Assert.Contains("不是从本次登录的后台页面打开的", b.Get("Admin/Template/TemplateClass.aspx?Action=Del&PID=" + pid));
        Assert.Contains("删除方案成功", b.Click(b.Get("Admin/Template/TemplateClass.aspx"), "PID=" + pid + "&Key="));
        Assert.Empty(site.Query("select * from Project where ProjectID=" + pid));
    }

    [Fact]
    public void LabelsAndLabelClassesAreAddedEditedDeletedAndLabelsRenderOnTheFront()
    {
        Browser b = site.Admin();
        string cform = b.Get("Admin/Template/LabelClass.aspx?Action=ADD");
        Assert.Contains("分类标题不能为空", b.Submit(cform, "Admin/Template/LabelClass.aspx?Action=ADD", "ImageButton3", "添加分类"));
        Assert.Contains("你已成功的添加标签分类", b.Submit(cform, "Admin/Template/LabelClass.aspx?Action=ADD", "classname", "测试分类", "ImageButton3", "添加分类"));
        int lc = site.Int("select max(LabelClassID) from LabelClass");
        string cedit = b.Get("Admin/Template/LabelClass.aspx?Action=Edit&LCID=" + lc);
        Assert.Contains("你已成功的修改标签分类", b.Submit(cedit, "Admin/Template/LabelClass.aspx?Action=Edit&LCID=" + lc, "classname", "改名分类", "classintro", "R&D", "ImageButton3", "修改分类"));
        // Submitting the edit form unchanged keeps the intro "R&amp;D" encoded once.
        Assert.Contains("你已成功的修改标签分类", b.Submit(b.Get("Admin/Template/LabelClass.aspx?Action=Edit&LCID=" + lc), "Admin/Template/LabelClass.aspx?Action=Edit&LCID=" + lc, "ImageButton3", "修改分类"));
        Assert.Equal("R&amp;D", site.Query("select Intro from LabelClass where LabelClassID=" + lc)[0]);
        Assert.Contains("改名分类", b.Get("Admin/Template/LabelClass.aspx"));

        string form = b.Get("Admin/Template/Label.aspx?Action=ADD&pid=" + lc);
        // The title "Hello" is stored as the label name "[Z:User_Hello]".
        Assert.Contains("添加标签成功", b.Submit(form, "Admin/Template/Label.aspx?Action=ADD&pid=" + lc, "title", "Hello", "content", "<b>标签内容一</b>", "ImageButton3", "添加"));
        // "hello" differs only in case from "Hello" and is still rejected as a duplicate. The
        // message echoes the submitted spelling.
        Assert.Contains("已经存在的标签[Z:User_hello]", b.Submit(form, "Admin/Template/Label.aspx?Action=ADD&pid=" + lc, "title", "hello", "content", "x", "ImageButton3", "添加"));
        Assert.Contains("标签名称和标签内容不能为空", b.Submit(form, "Admin/Template/Label.aspx?Action=ADD&pid=" + lc, "title", "", "content", "x", "ImageButton3", "添加"));
        Assert.Contains("标签名称和标签内容不能为空", b.Submit(form, "Admin/Template/Label.aspx?Action=ADD&pid=" + lc, "title", "Other", "content", "", "ImageButton3", "添加"));
        Assert.Single(site.Query("select LabelID from Label where LabelName='[Z:User_Hello]'"));
        // Neither rejected submission left a row behind.
        Assert.Empty(site.Query("select LabelID from Label where LabelName in ('[Z:User_]','[Z:User_Other]')"));
        int id = site.Int("select LabelID from Label where LabelName='[Z:User_Hello]'");
        Assert.Contains("[Z:User_Hello]", b.Get("Admin/Template/Label.aspx"));
        // A non-numeric page value still lists the labels.
        Assert.Contains("[Z:User_Hello]", b.Get("Admin/Template/Label.aspx?page=x"));

        string edit = b.Get("Admin/Template/Label.aspx?Action=Edit&ID=" + id);
        Assert.Contains("value=\"Hello\"", edit);
        Assert.Contains("修改标签信息成功", b.Submit(edit, "Admin/Template/Label.aspx?Action=Edit&ID=" + id, "content", "<b>标签内容二</b>", "ImageButton3", "修改"));
        // Renaming to "Head" collides with an existing label, the one the home template below also
        // uses.
        Assert.Contains("已经存在的标签[Z:User_Head]", b.Submit(edit, "Admin/Template/Label.aspx?Action=Edit&ID=" + id, "title", "Head", "ImageButton3", "修改"));
        // Label content is inserted into the page as raw HTML, not encoded.
        WithHome("[Z:User_Head]<p>[Z:User_Hello]</p>[Z:User_Foot]", () =>
            Assert.Contains("<p><b>标签内容二</b></p>", site.Client().Get("Default.aspx")));

        Assert.Contains("不是从本次登录的后台页面打开的", b.Get("Admin/Template/Label.aspx?Action=Del&ID=" + id));
        Assert.Contains("不是从本次登录的后台页面打开的", b.Get("Admin/Template/LabelClass.aspx?Action=Del&LCID=" + lc));
        // Label links are matched on "&ID=<id>&Key=", so the ampersand keeps the match off other
        // ID parameters.
        Assert.Contains("成功删除标签信息", b.Click(b.Get("Admin/Template/Label.aspx"), "&ID=" + id + "&Key="));
        Assert.Contains("删除标签分类成功", b.Click(b.Get("Admin/Template/LabelClass.aspx"), "LCID=" + lc + "&Key="));
        Assert.Empty(site.Query("select LabelID from Label where LabelID=" + id + " union all select LabelClassID from LabelClass where LabelClassID=" + lc));
        Assert.Contains("不存在该标签分类信息", b.Get("Admin/Template/LabelClass.aspx?Action=Edit&LCID=" + lc));
        // A missing id and a non-numeric id both give the not-found message.
        Assert.Contains("不存在该标签分类信息", b.Get("Admin/Template/LabelClass.aspx?Action=Edit&LCID=x"));
        Assert.Contains("不存在该标签信息", b.Get("Admin/Template/Label.aspx?Action=Edit&ID=x"));
    }

    [Fact]
    public void TagHelpOpens()
    {
        string html = site.Admin().Get("Admin/Template/Help.aspx");
        Assert.Contains("模板标签说明", html);
        Assert.Contains("[Z:ArticleLoop(", html);
    }

    /// <summary>
    /// The links that Z_Publish writes with isHtml=1 (HtmlName "html"), each on the page and query it stands for.
    /// (isHtml itself is not switched here: a changed Web.Config restarts the shared site.)
    /// </summary>
    [Fact]
    public void HtmlModeLinksLeadToTheirPages()
    {
        site.Execute("insert into SystemClass(ClassName,ChannelID) values('静态测试分类',1)");
        int cls = site.Int("select max(ClassID) from SystemClass");
        site.Execute("insert into Article(ClassID,ChannelID,Title,AddTime,isChecked) values(" + cls + ",1,'静态测试文章','2024-05-06 08:00:00',1)");
        site.Execute("insert into Product(ProductName,AddTime,isChecked,ClassID,ChannelID) values('静态测试产品','2024-05-06 08:00:00',1," + cls + ",2)");
        site.Execute("insert into Simple(Title,Content,ChannelID) values('静态单页','单页内容',3)");
        site.Execute("insert into OrderForm(UserName,AddTime,PassWord) values('静态','2024-05-06 08:00:00','X')");
        int aid = site.Int("select max(ArticleID) from Article"), oid = site.Int("select max(OrderID) from OrderForm"), pid = site.Int("select max(ProductID) from Product"), sid = site.Int("select max(SimpleID) from Simple");
        Browser b = site.Client();
        // The static names follow the pattern Article_C_<channel>.html for a channel,
        // Article_<class>.html for a class, and an extra _<n> for page n.
        Assert.Contains("<h2>新闻中心</h2>", b.Get("Article_C_1.html"));
        Assert.Contains("第2/", b.Get("Article_C_1_2.html"));
        Assert.Contains("<h2>静态测试分类</h2>", b.Get("Article_" + cls + ".html"));
        Assert.Contains("第3/", b.Get("Article_" + cls + "_3.html"));
        Assert.Contains("<h2>静态测试文章</h2>", b.Get("ShowArticle_" + aid + ".html"));
        Assert.Contains("<h2>产品展示</h2>", b.Get("Product_C_2.html"));
        Assert.Contains("第2/", b.Get("Product_C_2_2.html"));
        Assert.Contains("<h2>静态测试分类</h2>", b.Get("Product_" + cls + ".html"));
        // The product heading carries a trailing space after the name, and the assertion matches
        // it.
        Assert.Contains("<h2>静态测试产品 </h2>", b.Get("ShowProduct_" + pid + ".html"));
        // The query form ShowProduct.html?ID= reaches the same page as ShowProduct_<id>.html.
        Assert.Contains("<h2>静态测试产品 </h2>", b.Get("ShowProduct.html?ID=" + pid));
        Assert.Contains("<h3>关于我们</h3>", b.Get("Simple_C_3.html"));
        Assert.Contains("<h2>静态单页</h2>", b.Get("Simple_" + sid + ".html"));
        Assert.Contains("<h2>静态单页</h2>", b.Get("Simple.html?ID=" + sid));
        Assert.Contains("第1/", b.Get("GuestBook.html"));
        Assert.Contains("第2/", b.Get("GuestBook_2.html"));
        Assert.Contains("<h2>文字链接</h2>", b.Get("FriendLinks.html"));
        Assert.Contains("<h2>文字链接</h2>", b.Get("FriendLinks_2.html"));
        Assert.Contains("<h2>发表留言</h2>", b.Get("Write.html"));
        // Posting without a title shows the empty-title validation message.
        Assert.Contains("留言标题不能为空", b.Post("Write.html?Action=WriteSave", new Dictionary<string, string> { { "content", "x" } }));
        Assert.Contains("<h2>订单查询</h2>", b.Get("Order_2.html"));
        Assert.Contains("没有搜索到相应记录", b.Post("Order.html?Action=Search", new Dictionary<string, string> { { "UserName", "nobody" } }));
        // An anonymous client may not view the order.
        Assert.Contains("你没有权利查看该订单", b.Get("ShowOrder.html?ID=" + oid));
    }

    /// <summary>The page at path once the restarted site writes mark in it (a minute at most).</summary>
    private string Restarted(string path, string mark)
    {
        string html = "";
        // The loop polls once a second, for at most 60 tries, until the mark appears.
        for (int i = 0; i < 60 && !html.Contains(mark); i++)
        {
            Thread.Sleep(1000);
            // Errors while the site restarts are swallowed. If the mark never appears, the last
            // HTML is returned and the caller's assertion fails.
            try { html = site.Client().Get(path); }
            catch (Exception) { }
        }
        return html;
    }

    [Fact]
    public void HtmlModeLinksASubPageAndThePagesOfANamedClassByTheirStaticNames()
    {
        site.Execute("insert into Simple(Title,Content,ChannelID,ClassPath,ParentID) values('静态父页','x',3,'0',0)");
        int parent = site.Int("select max(SimpleID) from Simple");
        // The child's ClassPath is "0|<parent>" and its ParentID is the parent.
        site.Execute("insert into Simple(Title,Content,ChannelID,ClassPath,ParentID) values('静态子页','x',3,'0|" + parent + "'," + parent + ")");
        int child = site.Int("select max(SimpleID) from Simple");
        site.Execute("insert into SystemClass(ClassName,ChannelID) values('静态分页分类',2)");
        int cls = site.Int("select max(ClassID) from SystemClass");
        site.Execute("insert into Product(ProductName,AddTime,isChecked,ClassID,ChannelID) values('静态分页甲','2024-05-06 08:00:00',1," + cls + ",2),('静态分页乙','2024-05-06 08:00:00',1," + cls + ",2)");
        // In template 6 the argument prefix "(0,12,20," is swapped for one that starts with the
        // new class and 1. The next-page link to Product_<cls>_2.html that is asserted below
        // depends on this change. The finally block swaps it back.
        site.Execute("update Template set TemplateContent=replace(TemplateContent,'(0,12,20,','(" + cls + ",1,20,') where TemplateID=6");
        string config = site.InRoot("Web.Config"), text = File.ReadAllText(config);
        // Writing Web.Config restarts the site, so the next page is fetched through Restarted.
        File.WriteAllText(config, text.Replace("key=\"isHtml\" value=\"0\"", "key=\"isHtml\" value=\"1\""));
        try
        {
            // Waiting for "Simple_C_" shows that the restarted site writes static links.
            Assert.Contains("<a href='Simple_" + child + ".html'>静态子页</a>", Restarted("Simple_" + child + ".html", "Simple_C_"));
            Assert.Contains("<a href='Product_" + cls + "_2.html'>下一页</a>", site.Client().Get("Product_C_2.html"));
        }
        finally
        {
            site.Execute("update Template set TemplateContent=replace(TemplateContent,'(" + cls + ",1,20,','(0,12,20,') where TemplateID=6");
            File.WriteAllText(config, text);
            // The original config is written back, then the test waits for ".aspx" links to show
            // the site is back in dynamic mode.
            Restarted("Simple_" + child + ".html", "Simple.aspx?ChannelID=");
        }
    }

    [Fact]
    public void LoopTagsWithTheWrongNumberOfAttributesShowTheirErrorText()
    {
        // Each loop tag gets the wrong number of arguments, and the page must begin with their
        // error texts in the same order. The texts are matched exactly as the site writes them,
        // and the channel list's text has a different form.
        WithHome("[Z:ArticleLoop(1,0,10)]a[/Z:ArticleLoop]|[Z:ProductLoop(2)]p[/Z:ProductLoop]|[Z:BookLoop(5,true)]b[/Z:BookLoop]|"
            + "[Z:LinkLoop(0)]l[/Z:LinkLoop]|[Z:Channel_List(0,0)]c[/Z:Channel_List]|[Z:Class_List(1)]k[/Z:Class_List]", () =>
            Assert.StartsWith("[Z:ArticleLoop]参数不正确|{Z:ProductLoopPage]参数不正确|[Z:BookLoop]参数不正确|[Z:LinkLoop]参数不正确|频道列表参数不正确|[Z:Class_List]参数不正确",
                site.Client().Get("Default.aspx")));
    }

    [Fact]
    public void SqlTagFillsItsLastRowWithEmptyCellsAndLinkLoopTellsALinkOffTheHomePage()
    {
        for (int i = 1; i <= 4; i++)
            site.Execute("insert into Article(ClassID,ChannelID,Title,AddTime,isChecked) values(1,1,'补格" + i + "','2024-05-06 08:00:00',1)");
        site.Execute("insert into FriendLink(LinkName,LinkUrl,LinkType,AddTime,Display,isIndex) values('内页友链','http://in.example/',0,'2024-05-06 08:00:00',1,0)");
        // The SQL tag lays out 3 rows per line, separated by "<br>". With the 4 seeded titles, 补格1
        // to 补格3 fill the first line and 补格4 starts the second.
        WithHome("[Z:SQL(select Title from Article where Title like '补格%',3,<br>)]<td>[Z:Field(Title,10,)]</td>[/Z:SQL]"
            + "[Z:LinkLoop(0,both,both,false,LinkID)]<i>[Z:Link_Name]:[Z:Link_isIndex]</i>[/Z:LinkLoop]", () =>
        {
            string html = site.Client().Get("Default.aspx");
            // The last line has one real cell, so two empty cells pad it to three.
            Assert.Contains("<td>补格3</td><br><td>补格4</td><td></td><td></td>", html);
            // The link was seeded with isIndex 0, and Link_isIndex shows that as not shown on the
            // home page.
            Assert.Contains("<i>内页友链:首页不显示</i>", html);
        });
    }

    [Fact]
    public void AClassPageNamesEachAncestorInItsTitleAndLinksNoGoneChannel()
    {
        site.Execute("insert into SystemClass(ClassName,ClassPath,ParentID,ChannelID) values('祖类','0',0,1)");
        int a = site.Int("select max(ClassID) from SystemClass");
        site.Execute("insert into SystemClass(ClassName,ClassPath,ParentID,ChannelID) values('父类','0|" + a + "'," + a + ",1)");
        int b = site.Int("select max(ClassID) from SystemClass");
        site.Execute("insert into SystemClass(ClassName,ClassPath,ParentID,ChannelID) values('子类','0|" + a + "|" + b + "'," + b + ",1)");
        // The ClassPath chain 0|grandparent|parent makes the title list the class first, then each
        // ancestor in turn.
        Assert.Contains("<title>子类 - 父类 - 祖类 - ", site.Client().Get("Article.aspx?ClassID=" + site.Int("select max(ClassID) from SystemClass")));
        site.Execute("insert into Channel(ChannelName,ItemName,Type,Display) values('删掉的频道','新闻',1,1)");
        site.Execute("insert into SystemClass(ClassName,ClassPath,ParentID,ChannelID) values('留下的分类','0',0,(select max(ChannelID) from Channel))");
        // After its channel is deleted, the class is still shown, but its link has an empty href.
        site.Execute("delete from Channel where ChannelName='删掉的频道'");
        Assert.Contains("<a href=''>留下的分类</a>", site.Client().Get("Article.aspx?ClassID=" + site.Int("select max(ClassID) from SystemClass")));
    }

    [Fact]
    public void AListIsPagedNewestFirstWithPageLinks()
    {
        site.Execute("insert into SystemClass(ClassName,ChannelID) values('分页测试分类',1)");
        int cls = site.Int("select max(ClassID) from SystemClass");
        for (int i = 1; i <= 25; i++)
            site.Execute("insert into Article(ClassID,ChannelID,Title,AddTime,isChecked) values(" + cls + ",1,'分页文章" + i + "号','2024-05-06 08:00:00',1)");
        // The unchecked article is left out of both the list and the count of 25.
        site.Execute("insert into Article(ClassID,ChannelID,Title,AddTime,isChecked) values(" + cls + ",1,'未审核文章',datetime('now'),0)");
        string first = site.Client().Get("Article.aspx?ClassID=" + cls);
        // Page 1 holds 20 of the 25 articles, 25 down to 6. Article 5 falls on page 2.
        Assert.Equal(20, Regex.Matches(first, "分页文章\\d+号").Count);
        Assert.Contains(">分页文章25号<", first);
        Assert.DoesNotContain(">分页文章5号<", first);
        Assert.Contains("共25条 每页20条 第1/2页", first);
        // The pager writes "Article.Aspx" with a capital A, and the assertion matches that
        // spelling.
        Assert.Contains("<a href='Article.Aspx?ClassID=" + cls + "&page=2'>下一页</a>", first);
        string second = site.Client().Get("Article.aspx?ClassID=" + cls + "&page=2");
        // Page 2 holds the remaining 5 articles, in descending order.
        Assert.Equal(new[] { "5", "4", "3", "2", "1" }, Regex.Matches(second, "分页文章(\\d+)号").Cast<Match>().Select(m => m.Groups[1].Value));
        Assert.Contains("第2/2页", second);
        Assert.Contains("<a href='Article.Aspx?ClassID=" + cls + "&page=1'>上一页</a>", second);
    }
}
