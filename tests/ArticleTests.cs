/*
 * Tests the news channel in the admin area and on the front site: adding, editing, listing,
 * searching, checking, binning and restoring articles, and showing them to visitors. Each test
 * first calls Channel, which seeds a fresh article channel with a top and a child category and
 * keeps their IDs in fields. Article inserts rows straight into the database with a fixed add time
 * and returns the new ID, Col reads one column back, and Link finds a list row's postback target
 * by the article ID in its delete checkbox.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

[Collection("site")]
public class ArticleTests
{
    private readonly Site site;
    /// <summary>
    /// Set by Channel(). xUnit builds a new instance for each test, so each test calls Channel()
    /// before using them.
    /// </summary>
    private int ch, top, child;
    public ArticleTests(Site site) { this.site = site; }

    private int Last(string table, string key)
    {
        // Highest key in the table, which is the row just inserted while nothing else inserts in
        // between.
        return site.Int("select max(" + key + ") from " + table);
    }

    /// <summary>A shown article channel with a top category and a child category of it.</summary>
    private void Channel()
    {
        // A shown channel of type 1, which the news admin pages and Article.aspx work with.
        site.Execute("insert into Channel(ChannelName,ItemName,Type,Display) values('新闻中心','新闻',1,1)");
        ch = Last("Channel", "ChannelID");
        // The top category has path "0" and parent 0. The child's path is "0|" plus top's ID, so
        // top 40 gives "0|40" with ParentID 40.
        site.Execute("insert into SystemClass(ClassName,ClassPath,ParentID,ChannelID) values('公司新闻','0',0," + ch + ")");
        top = Last("SystemClass", "ClassID");
        site.Execute("insert into SystemClass(ClassName,ClassPath,ParentID,ChannelID) values('行业动态','0|" + top + "'," + top + "," + ch + ")");
        child = Last("SystemClass", "ClassID");
    }

    private int Article(string title, int cls, bool isChecked = true, string more = "", string values = "")
    {
        // more and values add extra columns and their values, each starting with a comma, e.g.
        // ",isDel" with ",1". The content is the title in a paragraph followed by " text", which
        // the search and front tests look for.
        site.Execute("insert into Article(ClassID,ChannelID,Title,AddTime,isChecked,Content" + more + ") values(" + cls + "," + ch + ",'" + title
            + "','2024-05-06 07:08:09'," + (isChecked ? 1 : 0) + ",'<p>" + title + " text</p>'" + values + ")");
        return Last("Article", "ArticleID");
    }

    private object Col(string col, int id)
    {
        // Single throws unless exactly one row matches, so reading a deleted article fails here.
        return site.Query("select " + col + " from Article where ArticleID=" + id).Single();
    }

    /// <summary>Presses a list row's LinkButton (by the row's article ID), as its __doPostBack link does.</summary>
    private static string[] Link(string html, int id, string button)
    {
        // The row is found by its delid checkbox, and only the text after it is searched, so the
        // first matching button belongs to this row.
        string row = html.Substring(html.IndexOf("name=\"delid\" value=\"" + id + "\""));
        // Returns the field name and value pair that Submit takes; the target must end in the
        // given button name and sit between quotes encoded as &#39;.
        return new[] { "__EVENTTARGET", Regex.Match(row, "__doPostBack\\(&#39;([^&]*" + button + ")&#39;").Groups[1].Value };
    }

    [Fact]
    public void AddAndEditAnArticle()
    {
        Channel();
        Browser b = site.Admin();
        string path = "Admin/News/NewsAdd.aspx?ChannelID=" + ch;
        string form = b.Get(path);
        Assert.Contains("添加新闻", form);
        Assert.Contains("行业动态", form);

        // A blank class, a whitespace title and empty content are all reported together, and
        // nothing is stored.
        string err = b.Submit(form, path, "classid", "", "title", " ", "content", "", "Button1", " 添　　加 ");
        Assert.Contains("你在添加新闻时出现了以下错误", err);
        Assert.Contains("你还没有输入新闻标题", err);
        Assert.Contains("你没有输入新闻内容", err);
        Assert.Contains("请选者新闻所属分类", err);
        Assert.Empty(site.Query("select ArticleID from Article where ChannelID=" + ch));

        // The title holds < and >, and MetaKey holds &, to check how each is stored.
        string ok = b.Submit(form, path, "classid", child.ToString(), "title", "新品<发布>", "username", "张三", "copyfrom", "新华社", "metakey", "R&D",
            "content", "<p>正文</p>", "ImgUpload1$PicUrl", "/UploadFiles/News/a.gif", "isChecked", "on", "ontop", "on", "elite", "on", "isindex", "on",
            "Button1", " 添　　加 ");
        Assert.Contains("新闻发布成功", ok);
        int id = Last("Article", "ArticleID");
        // The title is stored HTML-encoded, the content as given, each ticked flag as 1, and isDel
        // as 0.
        Assert.Equal("新品&lt;发布&gt;|张三|新华社|<p>正文</p>|/UploadFiles/News/a.gif|" + child + "|" + ch + "|1|1|1|1|0",
            site.Query("select Title||'|'||Author||'|'||CopyFrom||'|'||Content||'|'||DefaultPicUrl||'|'||ClassID||'|'||ChannelID||'|'||isChecked||'|'||OnTop||'|'||Elite||'|'||isIndex||'|'||isDel from Article where ArticleID=" + id).Single());

        path = "Admin/News/NewsAdd.aspx?Action=Edit&ChannelID=" + ch + "&id=" + id;
        form = b.Get(path);
        Assert.Contains("修改新闻", form);
        Assert.Contains("value=\"新品&lt;发布", form);
        Assert.Contains("/UploadFiles/News/a.gif", form);
        // isChecked is passed as null here, and the article ends up unchecked.
        Assert.Contains("新闻修改成功", b.Submit(form, path, "title", "新品上市", "classid", top.ToString(), "isChecked", null, "Button1", " 修　　改 "));
        // The editor becomes the logged-in admin, and the key stays encoded once.
        Assert.Equal("新品上市|" + top + "|0|admin|R&amp;D", site.Query("select Title||'|'||ClassID||'|'||isChecked||'|'||Editor||'|'||ArticleKey from Article where ArticleID=" + id).Single());
    }

    [Fact]
    public void ManageArticlesPageSearchCheckAndRecycle()
    {
        Channel();
        // Alpha is unchecked and sits in the top category with author, source and intro; the nine
        // fillers go to the child.
        int a = Article("Alpha", top, false, ",Author,CopyFrom,Intro", ",'Wang','Xinhua','about apples'");
        for (int i = 0; i < 9; i++)
            Article("Filler" + i, child);
        Browser b = site.Admin();
        string path = "Admin/News/NewsManage.aspx?ChannelID=" + ch;
        string list = b.Get(path);
        // Ten articles fill two pages, with Alpha only on the second.
        Assert.Contains("第1/2页", list);
        Assert.DoesNotContain("Alpha", list);
        Assert.Contains("Alpha", b.Get(path + "&page=2"));
        Assert.Contains("请输入搜索关键字", b.Submit(list, path, "Key", "", "Button1", "搜索"));
        // Search types: 1 title, 2 intro, 3 author, 4 content, 5 source.
        foreach (string[] s in new[] { new[] { "1", "Alph" }, new[] { "2", "apples" }, new[] { "3", "Wang" }, new[] { "4", "Alpha text" }, new[] { "5", "Xinhua" } })
        {
            string found = b.Submit(list, path, "DropDownList2", s[0], "Key", s[1], "Button1", "搜索");
            Assert.Contains(">Alpha<", found);
            Assert.DoesNotContain("Filler", found);
        }
        // Choosing a category in DropDownList3 posts back by itself and lists only that category.
        string byClass = b.Submit(list, path, "DropDownList3", child.ToString(), "__EVENTTARGET", "DropDownList3");
        Assert.Contains("Filler", byClass);
        Assert.DoesNotContain("Alpha", byClass);
        // DropDownList1 narrows a search to one category.
        Assert.Contains(">Filler0<", b.Submit(list, path, "DropDownList1", child.ToString(), "DropDownList2", "1", "Key", "Filler0", "Button1", "搜索"));

        list = b.Get(path + "&page=2");
        Assert.Contains(">审　　核<", list);
        // LinkButton1 toggles checking: it checks an unchecked article and unchecks a checked one.
        Assert.Contains("审核文章成功", b.Submit(list, path + "&page=2", Link(list, a, "LinkButton1")));
        Assert.Equal(true, Col("isChecked", a));
        list = b.Get(path + "&page=2");
        Assert.Contains("取消审核文章成功", b.Submit(list, path + "&page=2", Link(list, a, "LinkButton1")));
        Assert.Equal(false, Col("isChecked", a));

        list = b.Get(path);
        // The fillers were inserted right after Alpha, so their IDs follow it.
        int f1 = a + 1, f2 = a + 2;
        Assert.Contains("取消审核文章成功", b.Submit(list, path, "delid", f1 + "," + f2, "Button2", "取消审核"));
        Assert.Equal(3L, site.Query("select count(*) from Article where isChecked=0 and ArticleID in(" + a + "," + f1 + "," + f2 + ")").Single());
        // Unchecking f1 and f2 and then checking them again leaves Alpha unchecked, as it was not
        // chosen.
        Assert.Contains("审核文章成功", b.Submit(list, path, "delid", f1 + "," + f2, "Button3", "审核"));
        Assert.Equal(false, Col("isChecked", a));
        Assert.Equal(true, Col("isChecked", f2));
        Assert.Contains("请选者需要放入回收站的文章", b.Submit(list, path, "Button4", "放入回收站"));

        // In a row, LinkButton2 opens the edit form and LinkButton3 moves the article to the bin.
        Assert.Contains("修改新闻", b.Submit(list, path, Link(list, f1, "LinkButton2")));
        Assert.Contains("删除文章成功", b.Submit(list, path, Link(list, f1, "LinkButton3")));
        Assert.Contains("删除文章成功", b.Submit(list, path, "delid", f2 + "," + (a + 3), "Button4", "放入回收站"));
        // f1, f2 and the filler after them are now in the bin.
        Assert.Equal(3L, site.Query("select count(*) from Article where isDel=1 and ChannelID=" + ch).Single());
        Assert.DoesNotContain("Filler0", b.Get(path));

        // A key with + or & reaches the search and the page links whole.
        for (int i = 0; i < 10; i++)
            Article("C++ " + i, child);
        // With ten C++ titles added, a title search fills two pages.
        string cpp = b.Submit(b.Get(path), path, "DropDownList2", "1", "Key", "C++", "Button1", "搜索");
        Assert.Contains("第1/2页", cpp);
        // The page-2 href is taken from the HTML as it is and requested relative to Admin/News.
        Assert.Contains(">C++ ", b.Get("Admin/News/" + Regex.Match(cpp, "href=\"([^\"]*page=2)\"").Groups[1].Value));
    }

    [Fact]
    public void ViewAnArticleWithItsPictureAndItsButtons()
    {
        Channel();
        int plain = Article("Plain", top, false);
        int pic = Article("Pictured", top, true, ",DefaultPicUrl,OnTop,Elite", ",'/UploadFiles/News/x.gif',1,1");
        Browser b = site.Admin();
        string path = "Admin/News/ShowNews.aspx?ChannelID=" + ch + "&ID=";
        string show = b.Get(path + plain);
        Assert.Contains("<p>Plain text</p>", show);
        // An article without a picture shows the placeholder sized through DrawImage to 400 by
        // 200; the next checks make sure that image and script are served.
        Assert.Matches("<img [^>]*OnLoad=\"DrawImage\\(this,400,200\\)\"[^>]*src=\"../images/nopic.gif\"", show);
        Assert.Contains("src=\"../js/common.js\"", show);
        Assert.Equal("GIF", System.Text.Encoding.ASCII.GetString(b.GetBytes("Admin/images/nopic.gif"), 0, 3));
        Assert.Contains("function DrawImage", b.Get("Admin/js/common.js"));
        string shown = b.Get(path + pic);
        Assert.Contains("src=\"/UploadFiles/News/x.gif\"", shown);
        Assert.Contains("置顶，推荐，", shown);
        Assert.Contains("value=\"取消审核\"", shown);
        // An ID past the last article gives the text for a deleted article.
        Assert.Contains("该文章可能已被彻底删除", b.Get(path + (pic + 100)));

        Assert.Contains("修改新闻", b.Submit(show, path + plain, "Button2", "编辑"));
        Assert.Contains("你已经成功审核了该篇文章", b.Submit(show, path + plain, "Button1", "审核"));
        Assert.Equal(true, Col("isChecked", plain));
        Assert.Contains("你已经取消审核了该篇文章", b.Submit(shown, path + pic, "Button1", "取消审核"));
        Assert.Equal(false, Col("isChecked", pic));
        // Button3 moves the article to the bin; once it is binned, the same button offers deleting
        // it for good.
        Assert.Contains("你已将该文章放入回收站", b.Submit(show, path + plain, "Button3", "放入回收站"));
        Assert.Equal(true, Col("isDel", plain));
        show = b.Get(path + plain);
        Assert.Contains("value=\"彻底删除\"", show);
        Assert.Contains("你已彻底删除该文", b.Submit(show, path + plain, "Button3", "彻底删除"));
        Assert.Empty(site.Query("select ArticleID from Article where ArticleID=" + plain));
    }

    [Fact]
    public void RecycleBinListsRestoresAndDeletesForGoodWithThePictures()
    {
        Channel();
        // Two pictures on disk: p.gif is used as the default picture and c.gif inside the content,
        // and deleting for good must remove both.
        Directory.CreateDirectory(site.InRoot("UploadFiles/News"));
        File.WriteAllText(site.InRoot("UploadFiles/News/p.gif"), "GIF89a");
        File.WriteAllText(site.InRoot("UploadFiles/News/c.gif"), "GIF89a");
        int kept = Article("Kept", top);
        int back = Article("Restored", top, true, ",isDel", ",1");
        int gone = Article("Gone", child, true, ",isDel,DefaultPicUrl", ",1,'/UploadFiles/News/p.gif'");
        site.Execute("update Article set Content='<p><img src=\"/UploadFiles/News/c.gif\" /></p>' where ArticleID=" + gone);
        Browser b = site.Admin();
        string path = "Admin/News/Recycle.aspx?ChannelID=" + ch;
        string bin = b.Get(path);
        Assert.Contains("Restored", bin);
        Assert.Contains("行业动态", bin);
        Assert.DoesNotContain("Kept", bin);
        // In the bin, LinkButton1 opens the article.
        Assert.Contains("Restored", b.Submit(bin, path, Link(bin, back, "LinkButton1")));
        Assert.Contains("请选者需要还原的文章", b.Submit(bin, path, "Button5", "还原"));

        Assert.Contains("你已成功的还原了所选文章", b.Submit(bin, path, "delid", back.ToString(), "Button5", "还原"));
        Assert.Equal(false, Col("isDel", back));
        Assert.Contains("你已成功删除所选文章", b.Submit(bin, path, Link(bin, gone, "LinkButton3")));
        Assert.Empty(site.Query("select ArticleID from Article where ArticleID=" + gone));
        Assert.False(File.Exists(site.InRoot("UploadFiles/News/p.gif")));
        Assert.False(File.Exists(site.InRoot("UploadFiles/News/c.gif")));
        Assert.DoesNotContain("Restored", b.Get(path));
        // The article uses the admin placeholder as its picture; deleting it must leave that
        // shared file in place.
        int placeholder = Article("Placeholder", top, true, ",isDel,DefaultPicUrl", ",1,'/Admin/images/nopic.gif'");
        bin = b.Get(path);
        Assert.Contains("你已成功删除所选文章", b.Submit(bin, path, Link(bin, placeholder, "LinkButton3")));
        Assert.True(File.Exists(site.InRoot("Admin/images/nopic.gif")));
    }

    [Fact]
    public void FrontChannelAndListsShowOnlyCheckedArticlesOutOfTheBinWithSubcategoriesAndPaging()
    {
        Channel();
        // Only checked articles outside the bin show, including the child category's article, so
        // the count is 2.
        Article("Shown", top);
        Article("Unchecked", top, false);
        Article("Binned", top, true, ",isDel", ",1");
        Article("Sub", child);
        Browser b = site.Client();
        string index = b.Get("Article.aspx?ChannelID=" + ch);
        Assert.Contains("新闻中心", index);
        Assert.Contains(">Shown<", index);
        Assert.Contains(">Sub<", index);
        Assert.DoesNotContain("Unchecked", index);
        Assert.DoesNotContain("Binned", index);
        Assert.Contains("共2条", index);
        // Unknown channel and class IDs, and a channel ID that is no number, give error texts.
        Assert.Contains("错误的频道信息", b.Get("Article.aspx?ChannelID=" + (ch + 100)));
        Assert.Contains("不存在该新闻分类", b.Get("Article.aspx?ClassID=" + (child + 100)));
        Assert.Contains("错误的频道信息", b.Get("Article.aspx?ChannelID=x"));

        // This channel gets a list template of its own that pages by two articles.
        site.Execute("insert into Template(ChannelID,ProjectID,TemplateName,Type,IsDefault,TemplateContent) values(" + ch
            + ",(select ProjectID from Project where IsDefault=1),'list',4,1,'<h2>[Z:Class_Name]</h2>[Z:ArticleLoopPage(AllClass,2,40,...,all,ArticleID desc)]<li>[Z:Article_Title]</li>[/Z:ArticleLoopPage] 第[Z:CurrentPage]/[Z:PageCount]页 [Z:NextPage]')");
        // Newest gets the highest ID. With ArticleID desc, two per page and child categories
        // included, page 1 holds Newest and Sub and page 2 holds Shown.
        Article("Newest", top);
        string list = b.Get("Article.aspx?ClassID=" + top);
        Assert.Contains("<li>Newest</li><li>Sub</li> 第1/2页 <a href='Article.Aspx?ClassID=" + top + "&page=2'>下一页</a>", list);
        Assert.Contains("<li>Shown</li> 第2/2页", b.Get("Article.aspx?ClassID=" + top + "&page=2"));
        // A page value that is no number falls back to page 1.
        Assert.Contains("<li>Newest</li><li>Sub</li> 第1/2页", b.Get("Article.aspx?ClassID=" + top + "&page=x"));
        // The child category lists only its own article.
        Assert.Contains("<h2>行业动态</h2><li>Sub</li> 第1/1页", b.Get("Article.aspx?ClassID=" + child));
    }

    [Fact]
    public void FrontArticleCountsHitsAndAnUnknownIdGivesTheErrorText()
    {
        Channel();
        int first = Article("First", top);
        int id = Article("Second", top, true, ",Author,CopyFrom", ",'Li','Reuters'");
        Browser b = site.Client();
        string page = b.Get("ShowArticle.aspx?ID=" + id);
        Assert.Contains("<h2>Second</h2>", page);
        Assert.Contains("<p>Second text</p>", page);
        Assert.Contains("作者：Li 来源：Reuters", page);
        // The previous link points to the earlier article.
        Assert.Contains("上一篇：<a href='ShowArticle.aspx?ID=" + first + "'>First</a>", page);
        // Each view adds one hit, so the second view shows 2.
        Assert.Contains("点击：2", b.Get("ShowArticle.aspx?ID=" + id));
        Assert.Equal(2, Col("Hits", id));
        // An unknown ID returns only the error text as the whole body.
        Assert.Equal("不存在的文章信息", b.Get("ShowArticle.aspx?ID=" + (id + 100)));
        // A missing, non-numeric or empty ID gives the parameter error.
        Assert.Contains("参数错误", b.Get("ShowArticle.aspx"));
        Assert.Contains("参数错误", b.Get("ShowArticle.aspx?ID=x"));
        Assert.Contains("参数错误", b.Get("ShowArticle.aspx?ID="));
    }
}
