/*
 * Tests the product channel from end to end: adding, editing, listing, checking, recycling and
 * deleting products in the admin; the visitor's cart and order submission; the admin order list;
 * and the front product list, detail page and a customer's order lookup. Helpers seed a product
 * channel with one category, products and orders straight into the database so each test knows its
 * rows. Many checks join several columns with '|' in SQL and compare one string, which covers all
 * those fields in a single assertion.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

[Collection("site")]
public class ProductTests
{
    private readonly Site site;
    public ProductTests(Site site) { this.site = site; }

    /// <summary>A product channel with one category; returns the channel's ID and the category's.</summary>
    private int[] Channel()
    {
        site.Execute("insert into Channel(ChannelName,ItemName,Type,Display) values('产品中心','产品',3,1)");
        int ch = site.Int("select max(ChannelID) from Channel");
        site.Execute("insert into SystemClass(ClassName,ClassPath,ParentID,ChannelID) values('手机','0',0," + ch + ")");
        return new[] { ch, site.Int("select max(ClassID) from SystemClass") };
    }

    /// <summary>
    /// Inserts a product in the category c[1] of channel c[0] with a fixed AddTime and returns the
    /// new ID; the name is pasted into the SQL unescaped.
    /// </summary>
    private int Product(int[] c, string name, bool isChecked = true, int price = 100)
    {
        site.Execute("insert into Product(ProductName,ProductNo,Price,Units,Content,AddTime,isChecked,ClassID,ChannelID) values('" + name
            + "','P1'," + price + ",'台','<p>详细</p>','2024-01-02 03:04:05'," + (isChecked ? 1 : 0) + "," + c[1] + "," + c[0] + ")");
        return site.Int("select max(ProductID) from Product");
    }


    /// <summary>The postback target of the link button named id that follows the text after.</summary>
    private static string Target(string html, string after, string id)
    {
        int at = html.IndexOf(after, StringComparison.Ordinal);
        // Fails with a readable message when the anchor text is missing, instead of Substring
        // throwing.
        Assert.True(at >= 0, after + " not found");
        // Each alternative, for encoded or raw quotes, has its own group. Skip(1) drops the
        // whole-match group and First picks the group that matched; if neither matched, First
        // throws.
        return Regex.Match(html.Substring(at), "__doPostBack\\(&#39;([^&']*\\$" + id + ")&#39;|__doPostBack\\('([^']*\\$" + id + ")'").Groups.Cast<Group>().Skip(1).First(g => g.Success).Value;
    }

    [Fact]
    public void AdminAddsAndEditsAProductAndAnEmptyFormGivesTheErrorPage()
    {
        int[] c = Channel();
        Browser b = site.Admin();
        string url = "Admin/Product/ProductAdd.aspx?ChannelID=" + c[0];
        string form = b.Get(url);
        Assert.Contains("手机", form);
        // Only a price that is not an integer is posted, so all four validation messages must show
        // on one error page.
        string err = b.Submit(form, url, "price", "19.9", "Button1", " 添　　加 ");
        Assert.Contains("你还没有输入产品名称", err);
        Assert.Contains("你没有输入产品详细内容", err);
        Assert.Contains("请选者产品所属分类", err);
        Assert.Contains("产品价格必须为整数", err);

        // Values with &, quotes and < test how each field is stored; "on" is what a ticked
        // checkbox posts.
        string done = b.Submit(form, url, "productname", "新手机", "classid", c[1].ToString(), "price", "1999", "units", "台&套",
            "keywords", "R&D \"新\" <品", "productno", "P&1", "db1", "a&b", "db2", "c&d", "db3", "e&f",
            "intro", "简介", "content", "<p>内容</p>", "isChecked", "on", "elite", "on", "ImgUpload1$PicUrl", "/UploadFiles/a.jpg", "Button1", " 添　　加 ");
        Assert.Contains("产品添加成功", done);
        int id = site.Int("select max(ProductID) from Product");
        // Units are stored HTML-encoded while Content keeps its markup. isChecked and Elite come
        // out 1, OnTop 0, and UserName is the logged-in admin.
        Assert.Equal("新手机|1999|台&amp;套|<p>内容</p>|/UploadFiles/a.jpg|1|1|0|" + c[1] + "|admin",
            site.Query("select ProductName||'|'||Price||'|'||Units||'|'||Content||'|'||DefaultPicUrl||'|'||isChecked||'|'||Elite||'|'||OnTop||'|'||ClassID||'|'||UserName from Product where ProductID=" + id)[0]);

        string edit = "Admin/Product/ProductAdd.aspx?ChannelID=" + c[0] + "&Action=Edit&id=" + id;
        form = b.Get(edit);
        Assert.Contains("新手机", form);
        // In edit mode the page has exactly one Button1, and its caption is the edit caption.
        Assert.Contains("修　　改", Assert.Single(Regex.Matches(form, "<input[^>]*Button1[^>]*>").Cast<Match>()).Value);
        Assert.Contains("产品修改成功", b.Submit(form, edit, "price", "1499", "Button1", " 修　　改 "));
        Assert.Equal(1499, site.Int("select Price from Product where ProductID=" + id));
        // After the edit round trip, every text field is still encoded once and not twice.
        Assert.Equal("台&amp;套|R&amp;D &quot;新&quot; &lt;品|P&amp;1|a&amp;b|c&amp;d|e&amp;f", site.Query("select Units||'|'||KeyWords||'|'||ProductNo||'|'||DB1||'|'||DB2||'|'||DB3 from Product where ProductID=" + id)[0]);
        // Editing updates the row instead of inserting a copy.
        Assert.Equal(1, site.Int("select count(*) from Product where ProductName='新手机'"));
    }

    [Fact]
    public void ManageListsTenAPageAndChecksUnchecksAndRecyclesOneOrSeveral()
    {
        int[] c = Channel();
        // Twelve unchecked products: with ten a page and the newest first, 最后 is on page 1 and 第一
        // on page 2.
        int first = Product(c, "第一", false);
        for (int i = 2; i <= 11; i++)
            Product(c, "产品" + i, false);
        int last = Product(c, "最后", false);
        Browser b = site.Admin();
        string url = "Admin/Product/ProductManage.aspx?ChannelID=" + c[0];
        string list = b.Get(url);
        // One delid checkbox per row, so ten of them means ten rows.
        Assert.Equal(10, Regex.Matches(list, "name=\"delid\"").Count);
        Assert.Contains("最后", list);
        Assert.DoesNotContain("第一", list);
        Assert.Contains("第一", b.Get(url + "&page=2"));

        // The row is found from its checkbox value; LinkButton1 in that row checks the product.
        Assert.Contains("审核产品成功", b.Submit(list, url, "__EVENTTARGET", Target(list, "value=\"" + last + "\"", "LinkButton1")));
        Assert.True((bool)site.Query("select isChecked from Product where ProductID=" + last)[0]);
        list = b.Get(url);
        Assert.Contains("取消审核", list);
        // The same LinkButton1 now unchecks it.
        Assert.Contains("取消审核产品成功", b.Submit(list, url, "__EVENTTARGET", Target(list, "value=\"" + last + "\"", "LinkButton1")));
        Assert.False((bool)site.Query("select isChecked from Product where ProductID=" + last)[0]);

        list = b.Get(url);
        string two = last + "," + (last - 1);
        // delid holds two IDs joined by a comma, as two ticked checkboxes would post.
        Assert.Contains("审核产品成功", b.Submit(list, url, "delid", two, "Button3", "审核所选"));
        Assert.Equal(2, site.Int("select count(*) from Product where isChecked=1 and ChannelID=" + c[0]));
        Assert.Contains("取消审核产品成功", b.Submit(list, url, "delid", two, "Button2", "取消审核所选"));
        Assert.Equal(0, site.Int("select count(*) from Product where isChecked=1 and ChannelID=" + c[0]));
        // With no delid posted, the recycle button returns a page that sends the browser back.
        Assert.Contains("history.back()", b.Submit(list, url, "Button4", "所选放入回收站"));

        Assert.Contains("删除产品成功", b.Submit(list, url, "__EVENTTARGET", Target(list, "value=\"" + last + "\"", "LinkButton3")));
        Assert.Contains("删除产品成功", b.Submit(list, url, "delid", (last - 1) + "," + (last - 2), "Button4", "所选放入回收站"));
        // One product went by link and two by button, so three are marked isDel.
        Assert.Equal(3, site.Int("select count(*) from Product where isDel=1 and ChannelID=" + c[0]));
        Assert.DoesNotContain("最后", b.Get(url));
    }

    [Fact]
    public void AdminViewShowsAPlaceholderWithoutPictureAndItsButtonsWork()
    {
        int[] c = Channel();
        int id = Product(c, "看看", false);
        Browser b = site.Admin();
        string url = "Admin/Product/ShowProduct.aspx?ChannelID=" + c[0] + "&ID=" + id;
        string html = b.Get(url);
        Assert.Contains("看看", html);
        // Without a picture the admin view shows the placeholder image and the script call that
        // resizes it.
        Assert.Contains("src=\"../images/nopic.gif\"", html);
        Assert.Contains("DrawImage(this,400,200)", html);
        Assert.Contains("成功审核了产品", b.Submit(html, url, "Button1", "审核"));
        Assert.True((bool)site.Query("select isChecked from Product where ProductID=" + id)[0]);
        html = b.Get(url);
        Assert.Contains("value=\"取消审核\"", html);
        Assert.Contains("看看", b.Submit(html, url, "Button2", "编辑"));
        // The edit button redirects to the product's edit page, which LastUrl shows.
        Assert.EndsWith("ProductAdd.aspx?Action=Edit&ChannelID=" + c[0] + "&ID=" + id, b.LastUrl);
        Assert.Contains("你已将该产品放入回收站", b.Submit(html, url, "Button3", "放入回收站"));
        // After recycling, the reloaded view's Button3 deletes for good and removes the row.
        html = b.Get(url);
        Assert.Contains("你已彻底删除该产品", b.Submit(html, url, "Button3", "彻底删除"));
        Assert.Equal(0, site.Int("select count(*) from Product where ProductID=" + id));
    }

    [Fact]
    public void RecycleBinRestoresAndDeletesForGood()
    {
        int[] c = Channel();
        int a = Product(c, "甲"), d = Product(c, "乙"), e = Product(c, "丙");
        // All three products start in the recycle bin.
        site.Execute("update Product set isDel=1 where ChannelID=" + c[0]);
        Browser b = site.Admin();
        string url = "Admin/Product/ProductRecycle.aspx?ChannelID=" + c[0];
        string list = b.Get(url);
        Assert.Equal(3, Regex.Matches(list, "name=\"delid\"").Count);
        Assert.Contains("还原产品成功", b.Submit(list, url, "delid", a.ToString(), "Button5", "还原所选"));
        Assert.Contains("删除成功", b.Submit(list, url, "__EVENTTARGET", Target(list, "value=\"" + d + "\"", "LinkButton3")));
        Assert.Contains("删除成功", b.Submit(list, url, "delid", e.ToString(), "Button4", "彻底删除所选"));
        // a is restored and d and e are deleted, so only a is left in the channel.
        Assert.Equal(a.ToString(), string.Join(",", site.Query("select ProductID from Product where ChannelID=" + c[0])));
        Assert.False((bool)site.Query("select isDel from Product where ProductID=" + a)[0]);
    }

    /// <summary>The postback (target and argument) of the first link with the given text.</summary>
    private static string[] Link(string html, string text)
    {
        // Finds the link whose text is text and captures its postback target and argument,
        // accepting raw or encoded quotes. The result is two name/value pairs ready to pass to
        // Submit.
        Match m = Regex.Match(html, "__doPostBack\\((?:'|&#39;)([^'&]*)(?:'|&#39;),(?:'|&#39;)([^'&]*)(?:'|&#39;)\\)\"[^>]*>" + text + "<");
        Assert.True(m.Success, text + " not found");
        return new[] { "__EVENTTARGET", m.Groups[1].Value, "__EVENTARGUMENT", m.Groups[2].Value };
    }

    /// <summary>
    /// Uppercase hex SHA-1 of the UTF-8 text with BitConverter's dashes removed; a submitted order
    /// stores its password in this form.
    /// </summary>
    private static string Sha1(string s)
    {
        using (var sha = System.Security.Cryptography.SHA1.Create())
            return BitConverter.ToString(sha.ComputeHash(System.Text.Encoding.UTF8.GetBytes(s))).Replace("-", "");
    }

    /// <summary>
    /// Inserts an order with the given state and hashed password, plus two items: 3 × 50 = 150 and
    /// 1 × 100 = 100, which add up to the order's Total of 250.
    /// </summary>
    private int Order(string name, string password, int state = 0)
    {
        site.Execute("insert into OrderForm(UserName,Tel,Phone,ZIP,Address,Total,Email,Way,Other,AddTime,IP,State,PassWord) values('" + name
            + "','010-1','139','100000','北京路1号',250,'a@b.c','快递','请尽快','2024-03-04 05:06:07','127.0.0.1'," + state + ",'" + Sha1(password) + "')");
        int id = site.Int("select max(OrderID) from OrderForm");
        site.Execute("insert into OrderFormItem(PID,PName,PPrice,PNumber,Total,CartID) values(1,'订单货品甲',50,3,150," + id + "),(2,'订单货品乙',100,1,100," + id + ")");
        return id;
    }

    [Fact]
    public void CartAddsChangesRemovesAndSubmitsTheOrderWithItsTotals()
    {
        int[] c = Channel();
        int p1 = Product(c, "购物甲", price: 120), p2 = Product(c, "购物乙", price: 35);
        Browser b = site.Client();
        // The cart starts empty for a new Browser; adding the same product twice is refused.
        Assert.Contains("你还没有订购任何商品", b.Get("ShoppingCar.aspx"));
        Assert.Contains("你选择的产品已放入购物车", b.Get("ShoppingCar.aspx?Action=Order&PID=" + p1));
        Assert.Contains("你选择的产品已放入购物车", b.Get("ShoppingCar.aspx?Action=Order&PID=" + p2));
        Assert.Contains("你已订购过该产品", b.Get("ShoppingCar.aspx?Action=Order&PID=" + p1));
        string html = b.Get("ShoppingCar.aspx");
        Assert.Contains("购物乙", html);
        // 120 + 35 = 155.
        Assert.Contains(">155<", html);

        // The first edit-quantity link puts the first row, 购物甲, into edit mode. The quantity box
        // is the GridView1 text input, whichever way its attributes are ordered.
        html = b.Submit(html, "ShoppingCar.aspx", Link(html, "修改数量"));
        string box = Regex.Match(html, "<input[^>]*name=\"(GridView1[^\"]*)\"[^>]*type=\"text\"|<input[^>]*type=\"text\"[^>]*name=\"(GridView1[^\"]*)\"").Groups.Cast<Group>().Skip(1).First(g => g.Success).Value;
        string[] update = Link(html, "确定");
        // A quantity that is not a whole number is refused.
        Assert.Contains("请输入正整数", b.Submit(html, "ShoppingCar.aspx", update.Concat(new[] { box, "两个" }).ToArray()));
        html = b.Submit(html, "ShoppingCar.aspx", update.Concat(new[] { box, "3" }).ToArray());
        // 3 × 120 + 35 = 395.
        Assert.Contains(">395<", html);
        // Searching from 购物乙 picks the delete link of that row; the total becomes 3 × 120 = 360.
        html = b.Submit(html, "ShoppingCar.aspx", Link(html.Substring(html.IndexOf("购物乙")), "删除"));
        Assert.DoesNotContain("购物乙", html);
        Assert.Contains(">360<", html);

        html = b.Submit(html, "ShoppingCar.aspx", "Button1", "提交订单");
        string[] fields = { "username", "张三", "TextBox1", "mima", "tel", "010-1", "phone", "139", "email", "z@s.cn", "zip", "100000", "address", "北京路1号", "Button6", "确认提交" };
        // The appended empty username is expected to replace the earlier one, so the missing-name
        // message appears.
        Assert.Contains("收货人姓名不能为空", b.Submit(html, "ShoppingCar.aspx", fields.Concat(new[] { "username", "" }).ToArray()));
        Assert.Contains("你已成功提交该订单", b.Submit(html, "ShoppingCar.aspx", fields));
        int id = site.Int("select max(OrderID) from OrderForm");
        // TextBox1 is the password field, and State 0 is an unprocessed order. Way is never
        // posted, so 送货上门 is the value the site writes.
        Assert.Equal("张三|360.0|0|" + Sha1("mima") + "|送货上门", site.Query("select UserName||'|'||Total||'|'||State||'|'||PassWord||'|'||Way from OrderForm where OrderID=" + id)[0]);
        Assert.Equal("购物甲|120.0|3|360.0", string.Join(",", site.Query("select PName||'|'||PPrice||'|'||PNumber||'|'||Total from OrderFormItem where CartID=" + id)));
        // Submitting the order empties the cart.
        Assert.Contains("你还没有订购任何商品", b.Get("ShoppingCar.aspx"));
    }

    [Fact]
    public void CartShowsFiveAPageAndRemovesTheRowChosenOnTheSecondPage()
    {
        int[] c = Channel();
        Browser b = site.Client();
        // Six products priced 1 to 6 are added; the cart shows five a page, so 分页货6 is alone on
        // page 2.
        for (int i = 1; i <= 6; i++)
            b.Get("ShoppingCar.aspx?Action=Order&PID=" + Product(c, "分页货" + i, price: i));
        string html = b.Get("ShoppingCar.aspx");
        Assert.DoesNotContain("分页货6", html);
        html = b.Submit(html, "ShoppingCar.aspx", "Button4", "下一页");
        Assert.Contains("分页货6", html);
        html = b.Submit(html, "ShoppingCar.aspx", Link(html, "修改数量"));
        string box = Regex.Match(html, "<input[^>]*name=\"(GridView1[^\"]*)\"[^>]*type=\"text\"|<input[^>]*type=\"text\"[^>]*name=\"(GridView1[^\"]*)\"").Groups.Cast<Group>().Skip(1).First(g => g.Success).Value;
        html = b.Submit(html, "ShoppingCar.aspx", Link(html, "确定").Concat(new[] { box, "2" }).ToArray());
        // Setting 分页货6 to quantity 2 gives 1 + 2 + 3 + 4 + 5 + 12 = 27.
        Assert.Contains(">27<", html);
        html = b.Submit(html, "ShoppingCar.aspx", Link(html, "删除"));
        // Deleting the only row on page 2 removes 分页货6, leaving 1 + 2 + 3 + 4 + 5 = 15.
        Assert.Contains(">15<", html);
        Assert.DoesNotContain("分页货6", b.Submit(html, "ShoppingCar.aspx", "Button2", "首页"));
    }

    [Fact]
    public void OrdersAdminListsNewAndProcessedOrdersMarksThemAndDeletes()
    {
        // Three unprocessed orders, each with two items.
        int a = Order("李四", "x"), d = Order("王五", "x"), e = Order("赵六", "x");
        Browser b = site.Admin();
        string url = "Admin/Order/OrderForm.aspx?State=0";
        string list = b.Get(url);
        Assert.Contains("李四", list);
        Assert.Contains("订单货品乙", list);
        Assert.Contains("北京路1号", list);
        Assert.Contains("李四", b.Get(url + "&page=x"));
        // With no delid posted, marking orders returns a page that sends the browser back.
        Assert.Contains("history.back()", b.Submit(list, url, "Button2", "设为已处理"));
        Assert.Contains("设置已处理订单成功", b.Submit(list, url, "delid", a + "," + d, "Button2", "设为已处理"));
        // Marking sets State 1, records the admin's name and sets StateTime; "is not null" gives
        // 1.
        Assert.Equal("1|admin|1", site.Query("select State||'|'||StateUserName||'|'||(StateTime is not null) from OrderForm where OrderID=" + a)[0]);
        string done = b.Get("Admin/Order/OrderForm.aspx?State=1");
        Assert.Contains("王五", done);
        Assert.DoesNotContain("李四", b.Get(url));

        // LinkButton1 in the processed list deletes order a.
        Assert.Contains("删除订单成功", b.Submit(done, "Admin/Order/OrderForm.aspx?State=1", "__EVENTTARGET", Target(done, "value=\"" + a + "\"", "LinkButton1")));
        Assert.Contains("删除订单成功", b.Submit(list, url, "delid", e.ToString(), "Button4", "删除所选"));
        // Repeating the delete for the now-removed order e is expected to return a page containing
        // the given markup instead of the success text.
        Assert.Contains("官方论坛</a></li></ul>", b.Submit(list, url, "delid", e.ToString(), "Button4", "删除所选"));
        // Deleting an order also removes its items.
        Assert.Equal(0, site.Int("select count(*) from OrderFormItem where CartID in (" + a + "," + e + ")"));
        Assert.Equal(d.ToString(), string.Join(",", site.Query("select OrderID from OrderForm where OrderID in (" + a + "," + d + "," + e + ")")));
        Assert.Contains("成功删除了ID为" + a + "的订单", site.Query("select LogContent from Log").Cast<string>());
    }

    [Fact]
    public void FrontListsOnlyCheckedProductsByChannelAndClassWithPagingAndCountsHits()
    {
        int[] c = Channel();
        // Thirteen checked products are visible (the oldest plus twelve); one unchecked and one
        // recycled product must never show.
        int oldest = Product(c, "最早一件");
        for (int i = 0; i < 12; i++)
            Product(c, "前台产品" + i);
        Product(c, "没审核的", false);
        int gone = Product(c, "回收了的");
        site.Execute("update Product set isDel=1 where ProductID=" + gone);
        Browser b = site.Client();
        // The list must behave the same by channel and by category.
        foreach (string list in new[] { "Product.aspx?ChannelID=" + c[0], "Product.aspx?ClassID=" + c[1] })
        {
            string html = b.Get(list);
            Assert.Contains("前台产品11", html);
            Assert.DoesNotContain("最早一件", html);
            Assert.DoesNotContain("没审核的", html);
            Assert.DoesNotContain("回收了的", html);
            Assert.Contains("最早一件", b.Get(list + "&Page=2"));
            Assert.Contains("前台产品11", b.Get(list + "&Page=x"));
        }

        string show = b.Get("ShowProduct.aspx?ID=" + oldest);
        Assert.Contains("最早一件", show);
        b.Get("ShowProduct.aspx?ID=" + oldest);
        // Each of the two views adds one to Hits.
        Assert.Equal(2, site.Int("select Hits from Product where ProductID=" + oldest));
        Assert.Contains("参数错误", b.Get("ShowProduct.aspx?ID=x"));
        // The order link may be quoted or not and may have its & encoded; it is decoded before it
        // is requested.
        string order = Regex.Match(show, "href=['\"]?(ShoppingCar\\.aspx\\?Action=Order&(?:amp;)?PID=" + oldest + ")").Groups[1].Value;
        Assert.Contains("你选择的产品已放入购物车", b.Get(order.Replace("&amp;", "&")));
        Assert.Contains("最早一件", b.Get("ShoppingCar.aspx"));
    }

    [Fact]
    public void ACustomerFindsAndViewsOnlyTheOrdersOfHisNameAndPasswordAlsoWhenProcessed()
    {
        int a = Order("客户甲", "pw1"), other = Order("客户乙", "pw2");
        Browser b = site.Client();
        Assert.Contains("name=\"PassWord\"", b.Get("Order.aspx"));
        Assert.Contains("name=\"PassWord\"", b.Get("Order.aspx?Page="));
        Func<string, string, string> search = (n, p) => b.Post("Order.aspx?Action=Search", new System.Collections.Generic.Dictionary<string, string> { { "UserName", n }, { "PassWord", p } });
        // The right name with another order's password finds nothing.
        Assert.Contains("没有搜索到相应记录", search("客户甲", "pw2"));
        // Double quotes are turned into single quotes, so either quote style around the link
        // matches.
        Assert.Contains("ShowOrder.Aspx?ID=" + a + "'", search("客户甲", "pw1").Replace('"', '\''));
        Assert.DoesNotContain("ShowOrder.Aspx?ID=" + other, search("客户甲", "pw1"));
        string view = b.Get("ShowOrder.aspx?ID=" + a);
        Assert.Contains("订单货品乙", view);
        Assert.Contains("北京路1号", view);
        Assert.Contains("未处理", view);
        // This Browser may view only the order its search found; a new Browser that never searched
        // is refused even for order a.
        Assert.Contains("你没有权利查看该订单", b.Get("ShowOrder.aspx?ID=" + other));
        Assert.Contains("你没有权利查看该订单", site.Client().Get("ShowOrder.aspx?ID=" + a));
        Assert.Contains("参数错误", b.Get("ShowOrder.aspx?ID=x"));

        Browser admin = site.Admin();
        string list = admin.Get("Admin/Order/OrderForm.aspx?State=0");
        Assert.Contains("设置已处理订单成功", admin.Submit(list, "Admin/Order/OrderForm.aspx?State=0", "delid", a.ToString(), "Button2", "设为已处理"));
        // Compares the processed time as HH:mm:ss, the part that appears in the search results and
        // the order view.
        string time = Convert.ToDateTime(site.Query("select StateTime from OrderForm where OrderID=" + a)[0]).ToString("HH:mm:ss");
        string found = search("客户甲", "pw1");
        Assert.Contains("已处理", found);
        Assert.Contains(time, found);
        // Adds an order loop to template 12 that prints StateTime. The finally block removes
        // exactly that text again, so later tests see the original template.
        site.Execute("update Template set TemplateContent=TemplateContent||'[Z:OrderLoopPage(0,true,OrderID desc)]<i>[Z:Order_StateTime]</i>[/Z:OrderLoopPage]' where TemplateID=12");
        try { Assert.Contains(time + "</i>", b.Get("Order.aspx")); }
        finally { site.Execute("update Template set TemplateContent=replace(TemplateContent,'[Z:OrderLoopPage(0,true,OrderID desc)]<i>[Z:Order_StateTime]</i>[/Z:OrderLoopPage]','') where TemplateID=12"); }
        view = b.Get("ShowOrder.aspx?ID=" + a);
        Assert.Contains("已处理", view);
        Assert.Contains(time, view);
        Assert.Contains("订单货品甲", view);
    }
}
