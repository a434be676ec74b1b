/*
 * Renders front-end pages of a content site by loading a stored HTML template and rewriting its
 * bracketed [Z:...] tags in a fixed series of string passes. Each public page method checks its
 * record, stores the current channel, class, item and page number in instance fields, fetches the
 * template through TemplateContent (which also sets ProjectID), then pipes the string through user
 * labels, loop blocks, channel, class and project tags, the site-wide SysTag values and finally
 * Z_AD. Loop tags parse a comma-separated attribute list, build a SQL query, render their inner
 * text once per row and, in the paged variants, fill the pager tags through PageListTag. PageNav
 * and PageTitle collect breadcrumb and title text across passes, so SysTag has to run after the
 * passes that extend them, and one instance serves one page render.
 */
using System;
using System.Text;
using System.IO;
using System.Data;
using System.Configuration;
using System.Web;
using System.Text.RegularExpressions;
using System.Web.Security;


namespace Z_Publish
{
/// <summary>
/// Per-render state lives in the instance fields, and every public page method changes PageNav,
/// PageTitle and the id fields. A second render on the same instance therefore starts from the
/// breadcrumb, title and ids the first render left behind, and its links and titles pile up on top
/// of the first page's.
/// </summary>
public class Template
{
    #region 实例化&初始化
    /// <summary>
    /// Breadcrumb HTML that starts with a link to the site root. ChannelTag, ClassTag, SimpleTag,
    /// ArticleTag, OrderItemTag, WriteBookTag, OrderFormTag and the guest book and friend link page
    /// methods append ' - &lt;a ...&gt;' segments to it, and SysTag writes whatever it holds at
    /// that moment into [Z:PageNav].
    /// </summary>
    private string PageNav = @" <a href='/'>首页</a> ";
    /// <summary>
    /// Starts as the SiteTitle setting; the tag passes prepend names with ' - ', so the most
    /// specific item ends up first, for example 'Article - Class - Channel - Site'. It is read when
    /// the object is constructed, so a missing SiteTitle key makes ToString throw at construction
    /// time.
    /// </summary>
    private string PageTitle = ConfigurationManager.AppSettings["SiteTitle"].ToString();
    
    /// <summary>
    /// When the isHtml setting is exactly the string "1", every generated link takes the static
    /// form Name_id.HtmlName; any other value gives .aspx links with query strings. The test is a
    /// string comparison, so values such as "true" or " 1" select the .aspx form.
    /// </summary>
    public string isHtml = ConfigurationManager.AppSettings["isHtml"].ToString();
    /// <summary>
    /// Extension placed after a dot in static links: with HtmlName set to htm, article 42 links to
    /// ShowArticle_42.htm and page 2 of a list based on Article_C_5 links to Article_C_5_2.htm.
    /// </summary>
    public string HtmlName = ConfigurationManager.AppSettings["HtmlName"].ToString();
      

    //频道ID和分类ID实例化
    private int ChannelID;
    /// <summary>
    /// Current class. ArticleList, ProductList, ShowArticle and ShowProduct load it from their row,
    /// and SimpleContent stores the single page's own id in it. Zero means no class: the paged
    /// loops then filter by channel, and ClassLoop's "0" parent turns into parent 0, the same value
    /// "channel" gives.
    /// </summary>
    private int ClassID;
    /// <summary>
    /// Id of the item being shown, an article, product, single page or cart; ArticleTag,
    /// ProductTag, SimpleTag and OrderItemTag look their row up by it, so the page method must set
    /// it before calling them.
    /// </summary>
    private int ID;
    /// <summary>
    /// Set by TemplateContent from the template row. ProjectTag leaves the project tags alone while
    /// it is 0, so ProjectTag only has an effect when it runs after TemplateContent has loaded a
    /// row with a nonzero project.
    /// </summary>
    private int ProjectID;
    /// <summary>
    /// One-based page number from the request. The *LoopPage methods skip (pageIndex - 1) * size
    /// rows and PageListTag marks it as the current page; page 1 skips nothing, and a value below 1
    /// makes the skip count negative.
    /// </summary>
    private int pageIndex;
    

    #endregion

    #region 自定义颜敏数据
    private string Z_AD(string template)
    {
        template = Replace(template, "</title>", "</title>\r<meta name=\"generator\" content=\"示例工作室网站管理系统，http://net.site.example\">\r<Meta name=\"Author\" Content=\"author,author@site.example\">\r <Meta name=\"Copyright\" Content=\"本程序版权归示例工作室所有。All Rights Reserved。http://site.example\">");

        // Appended to the whole string, after any closing tags the template has, so it is always
        // the last text of the page, including on error messages that came back from
        // TemplateContent.
        template = template + "\r<!--Powered By 示例工作室 v1.0 beta bulid 20090405 -->";     
        return template;
    }
    #endregion

    #region 首页

        #region 显示
        /// <summary>
        /// Renders the home page from template type 1 with channel 0. Loop passes run before
        /// ChannelTag and ClassTag so list blocks are expanded with their own rows, and SysTag runs
        /// after every pass that can extend PageNav or PageTitle so [Z:PageNav] and [Z:PageTitle]
        /// carry the final text.
        /// </summary>
        public string ShowIndex()
        {
            // Channel 0 asks for the site-wide home template. If no template row exists, the
            // returned message goes through the later passes, which find no tags in it, and Z_AD
            // still appends its trailing comment.
            string template = TemplateContent(0, 1);
            // User labels are expanded first, so a label's content may itself hold loop blocks,
            // [Z:SQL] blocks or system tags that the following passes then expand; labels inserted
            // after a pass would stay raw.
            template = UserTag(template);
            template = ProductLoopTag(template);
            template = ArticleLoopTag(template);
            template = GuestBookLoop(template);
            template = FriendLinkLoop(template);
            // ChannelTag and ClassTag run after the loop passes because their page-wide
            // replacement of tags such as [Z:Channel_ID] and [Z:Class_Name] would otherwise also
            // hit copies of those tags inside loop templates.
            template = ChannelTag(template);
            template = ClassTag(template);
            template = ProjectTag(template);
            // SysTag comes after every pass that changes PageNav or PageTitle; a pass placed after
            // it could still change the fields but its additions would never reach the page.
            template = SysTag(template);       
            //自定义
            template = Z_AD(template);
            return template;
        }
        #endregion

        #region 首页模板标签
        #endregion

    #endregion


    #region 文章频道主页和分类
    #region 显示
        #region ArticleIndex 文章列表主页
        /// <summary>
        /// Renders a channel's article home page. The channel must exist and have type 1; otherwise
        /// an error string is returned before any field changes. ClassID stays 0 on a fresh
        /// instance, which makes ArticleLoopPageTag filter by this channel and base its pager links
        /// on Article_C_&lt;id&gt; or Article.Aspx?ChannelID=&lt;id&gt;.
        /// </summary>
        public string ArticleIndex( int _channelid, int _pageIndex)
        {
            DataRow dr = Z_BLL.Channel.oneChannel(_channelid);
            // The null test short-circuits, so a missing row never reaches the conversion; a row
            // whose type column holds DBNull makes Convert.ToInt32 throw instead of returning the
            // message.
            if (dr == null || Convert.ToInt32(dr["type"])!=1)
                  return "错误的频道信息";
            
             // Stored before the passes run because ArticleLoopPageTag, ArticleLoopTag (channel
             // attribute 0) and ChannelTag all read the field rather than a parameter.
             ChannelID= _channelid;
             pageIndex = _pageIndex;

              // Template type 3 is the article channel home, looked up for this channel.
              string template = TemplateContent(ChannelID, 3);
              template = UserTag(template);
              // The paged list runs first; it also fills the page-wide pager tags through
              // PageListTag, so if a template has two paged blocks, the first one's counts and
              // links are what the pager shows.
              template = ArticleLoopPageTag(template);
              // The tag names differ, so [Z:ArticleLoop( never matches inside a
              // [Z:ArticleLoopPage( block; the unpaged pass only expands its own blocks, wherever
              // they sit.
              template = ArticleLoopTag(template);
              template = ChannelTag(template);
              template = ClassTag(template);
              template = ProjectTag(template);
              template = FriendLinkLoop(template);
              template = SysTag(template);
              template = Z_AD(template);
              return template;

          
        }
        #endregion

        #region ArticleList 文章分类列表
        /// <summary>
        /// Renders one article class page. The class row supplies both ChannelID and ClassID, so
        /// the paged loop filters by this class and the breadcrumb shows channel, then the class
        /// ancestry. ID is left as it was.
        /// </summary>
        public string ArticleList(int _ClassID, int _pageIndex)
        {
            DataRow dr = Z_BLL.SystemClass.oneClass(_ClassID);
            if (dr == null)
                return "不存在该新闻分类";

            // The values go through ToString before conversion, so a DBNull ChannelID or ClassID
            // becomes an empty string and Convert.ToInt32 throws a FormatException.
            ChannelID = Convert.ToInt32(dr["ChannelID"].ToString());
            ClassID = Convert.ToInt32(dr["ClassID"].ToString());
            pageIndex = _pageIndex;

            // Template type 4 is the article class list, stored per channel, so classes of one
            // channel share one list template.
            string template = TemplateContent(ChannelID, 4);
            template = UserTag(template);
            template = ArticleLoopPageTag(template);
            template = ArticleLoopTag(template);
            template = ChannelTag(template);
            template = ClassTag(template);
            template = ProjectTag(template);
            // SysTag only has to follow the passes that touch PageNav and PageTitle;
            // FriendLinkLoop changes neither, so running it after SysTag does not affect the
            // breadcrumb or title.
            template = SysTag(template);
            template = FriendLinkLoop(template);
            template = Z_AD(template);
            return template;
       }
        #endregion
     
        #region ShowArticle 文章内容
        /// <summary>
        /// Renders one article. ID, ClassID and ChannelID come from the article row; ChannelTag and
        /// ClassTag add the channel and class segments, then ArticleTag appends the article's own
        /// segment, giving Home - Channel - Class(es) - article title.
        /// </summary>
        public string ShowArticle(int ArticleID)
        {
            DataRow dr = Z_BLL.Article.oneNews(ArticleID);
            if (dr == null)
                return "不存在的文章信息";

            // ID is set before the passes because ArticleTag looks the article up again by this
            // field, not by the argument.
            ID = ArticleID; 
            ClassID = Convert.ToInt32(dr["ClassID"].ToString());
            ChannelID = Convert.ToInt32(dr["ChannelID"].ToString());
         
            // Template type 5 is the article detail page for the article's channel.
            string template = TemplateContent(ChannelID, 5);
            template = UserTag(template);
            // ArticleLoopTag runs before ArticleTag, so a related-article list fills its per-row
            // [Z:Article_Title] tags from its own rows; in the other order the page-wide
            // replacement would give every row this article's title.
            template = ArticleLoopTag(template);
            template = ChannelTag(template);
            template = ClassTag(template);
            // ArticleTag runs after ClassTag so its breadcrumb segment lands after the class
            // ancestry; if the article row is gone it returns a message in place of the template
            // and later passes work on that text.
            template = ArticleTag(template);
            template = ProjectTag(template);
            template = SysTag(template);
            template = FriendLinkLoop(template);
            template = Z_AD(template);
            return template;
            
        }
        #endregion        
    #endregion

        #region 文章  页面模板标签
        #endregion
   
    #endregion


    #region 产品频道主页和分类
    #region 显示
        #region ProductIdex 产品主页
        /// <summary>
        /// Product version of ArticleIndex: the channel must exist with type 3, template type 6 is
        /// used, and ClassID left at 0 makes ProductLoopPageTag filter by channel and build
        /// Product_C_&lt;id&gt; pager links.
        /// </summary>
        public string ProductIndex(int _channelid, int _pageIndex)
        {
            DataRow dr = Z_BLL.Channel.oneChannel(_channelid);
            if (dr == null || Convert.ToInt32(dr["type"]) != 3)
                return "错误的频道信息";

            ChannelID = _channelid;
            pageIndex = _pageIndex;

            // Template type 6 is the product channel home.
            string template = TemplateContent(ChannelID, 6);
            template = UserTag(template);
            // As with articles, the paged block runs first and owns the pager tags; the unpaged
            // ProductLoop blocks follow.
            template = ProductLoopPageTag(template);
            template = ProductLoopTag(template);
            template = ChannelTag(template);
            template = ClassTag(template);
            template = ProjectTag(template); 
            template = SysTag(template);
            template = FriendLinkLoop(template);
            template = Z_AD(template);
            return template;
        }
        #endregion        
        #region ProductList 产品列表
        /// <summary>
        /// Product version of ArticleList using template type 7; ChannelID and ClassID come from
        /// the class row and the paged product block follows that class.
        /// </summary>
        public string ProductList(int _ClassID, int _pageIndex)
        {
            DataRow dr = Z_BLL.SystemClass.oneClass(_ClassID);
            if (dr == null)
                return "不存在该产品分类";

            ChannelID = Convert.ToInt32(dr["ChannelID"].ToString());
            ClassID = Convert.ToInt32(dr["ClassID"].ToString());
            
            // The page number is kept for ProductLoopPageTag's skip query and PageListTag's
            // current-page marker.
            pageIndex = _pageIndex;


            string template = TemplateContent(ChannelID, 7);
            template = UserTag(template);
            template = ProductLoopPageTag(template);
            template = ProductLoopTag(template);
            template = ChannelTag(template);
            template = ClassTag(template);
            template = ProjectTag(template); 
            template = SysTag(template);
            template = FriendLinkLoop(template);
            template = Z_AD(template);
            return template;
        }
        #endregion
        #region ShowProduct 产品内容
        /// <summary>
        /// Renders one product from template type 8. The not-found message here ends with the
        /// requested id, so a missing product shows which id was asked for.
        /// </summary>
        public string ShowProduct(int ProductID)
        {
            DataRow dr = Z_BLL.Product.oneProduct(ProductID);
            if (dr == null)
                return "不存在的产品信息" + ProductID;

            // ProductTag re-reads the product by this field, so it has to be set before the
            // passes.
            ID = ProductID; 
            ClassID = Convert.ToInt32(dr["ClassID"].ToString());
            ChannelID = Convert.ToInt32(dr["ChannelID"].ToString());
      
            string template = TemplateContent(ChannelID, 8);
            template = UserTag(template);
            // ProductLoopTag runs before ProductTag so list rows keep their own [Z:Product_Name]
            // and similar values; the page-wide product tags are filled afterwards.
            template = ProductLoopTag(template);
            template = ChannelTag(template);
            template = ClassTag(template);
            // ProductTag does not touch PageNav or PageTitle, so this page's breadcrumb ends with
            // the class ancestry added by ClassTag.
            template = ProductTag(template);
            template = ProjectTag(template); 
            template = SysTag(template);
            template = FriendLinkLoop(template);
            template = Z_AD(template);
            return template;
        }
        #endregion

    #endregion

        #region 产品页面模板标签
        #endregion
    #endregion

    #region 单页频道主页和分类
        #region 显示
        #region SimpleContent 单页内容
           /// <summary>
           /// Renders a single page from template type 2. ClassID and ID both take the page's
           /// SimpleID, which SimpleClassTag's type 1 list and SimpleTag's lookup rely on. ClassTag
           /// is not run here; SimpleClassTag supplies this page type's navigation tags instead.
           /// </summary>
           public string SimpleContent(int SimpleID)
           {
               DataRow dr = Z_BLL.Simple.oneSimple(SimpleID);
               if (dr == null)
                   return "不存在该单页信息";

               ChannelID = Convert.ToInt32(dr["ChannelID"].ToString());
               // ClassID holds the page's own id, so a [Z:Simple_List(1,...)] block passes this
               // page's id as the first SimpleList argument, where the type-0 form passes 0.
               ClassID = Convert.ToInt32(dr["SimpleID"].ToString());
               ID = Convert.ToInt32(dr["SimpleID"].ToString());


               // The template is chosen by the channel read from the page row, so all single pages
               // of one channel share a template.
               string template = TemplateContent(ChannelID, 2);
               template = UserTag(template);
               template = ChannelTag(template);
               // SimpleClassTag runs after ChannelTag; if the channel has no single pages it
               // returns a message in place of the whole template, and every later pass then works
               // on that message.
               template = SimpleClassTag(template);
               // SimpleTag appends the parent and page links to PageNav and prefixes the page
               // title, so it must run before SysTag for them to show in [Z:PageNav] and
               // [Z:PageTitle].
               template = SimpleTag(template);
               template = SysTag(template);
               template = ProjectTag(template);
               template = FriendLinkLoop(template);
               template = SimpleTag(template);
               template = FriendLinkLoop(template);
               template = Z_AD(template);
               return template;
           }
        #endregion
      
    #endregion
    #region 单页模板标签
        #endregion
    #endregion


    #region 留言页面系列模板标签
        #region GuestBook 留言主页
        /// <summary>
        /// Renders the guest book listing from site-wide template type 10 (channel 0). The guest
        /// book segment is appended to PageNav before any pass runs, so it sits right after the
        /// home link, and a fixed label is prefixed to the title with no separator.
        /// </summary>
        public string GuestBookContent(int _pageIndex)
        {

            // Static mode links to GuestBook.<HtmlName>, otherwise to GuestBook.Aspx; the label
            // after the link is plain text.
            if (isHtml == "1")
            {
                PageNav = PageNav + @" - <a href='GuestBook." + HtmlName + "'>留言本</a> - 查看留言";
            }
            else
            {
                PageNav += @" - <a href='GuestBook.Aspx'>留言本</a> - 查看留言";
            }
            PageTitle = "查看留言" + PageTitle;

            // Must be set before GuestBookLoopPage, which computes the skip count from it.
            pageIndex = _pageIndex;

            string template = TemplateContent(0, 10);
            template = UserTag(template);
            // The paged block runs first and fills the pager tags; an unpaged [Z:BookLoop(...)]
            // block in the same template is expanded afterwards and has no pager.
            template = GuestBookLoopPage(template);
            template = GuestBookLoop(template);
            template = ClassTag(template);
            template = ChannelTag(template);
            template = ProjectTag(template);
            template = SysTag(template);
            template = FriendLinkLoop(template);
            template = Z_AD(template);
            return template;
        }
        #endregion
        #region WriteBook 发表留言
        /// <summary>
        /// Renders the post-message page from template type 11. type chooses which of the post
        /// form, success and error blocks survives, and ErrContent is written into
        /// [Z:Book_ErrContent]. WriteBookTag extends PageNav and PageTitle, so it runs before
        /// SysTag.
        /// </summary>
        public string WriteBook(int _pageIndex, string type,string ErrContent)
        {

            pageIndex = _pageIndex;

            // Channel 0: the post-message template is site-wide.
            string template = TemplateContent(0, 11);
            // Runs first so the blocks it removes are gone before the list and system passes spend
            // work on their contents.
            template = WriteBookTag(template, type,ErrContent);
            template = UserTag(template);
            template = GuestBookLoopPage(template);           
            template = GuestBookLoop(template);          
            template = ClassTag(template);
            template = ChannelTag(template);
            template = ProjectTag(template);
            template = SysTag(template);
            template = FriendLinkLoop(template);
            template = Z_AD(template);
            return template;
        }
        #endregion
        #region SearchOrder 查询订单
        /// <summary>
        /// Renders the order search page from template type 12. OrderFormTag picks the form,
        /// success or error block and also expands [Z:OrderResultLoopPage(...)] for the orders
        /// matching the session credentials, so that paged block is rendered before OrderLoopPage
        /// and fills the shared pager tags first.
        /// </summary>
        public string SearchOrder(int _pageIndex, string type, string ErrContent)
        {

            pageIndex = _pageIndex;

            string template = TemplateContent(0, 12);
            // type and ErrContent come from the caller, which decides whether the search form, the
            // result block or the error block is shown.
            template = OrderFormTag(template, type, ErrContent);
            template = UserTag(template);
            template = OrderLoopPage(template);
            template = OrderLoop(template);
            template = ClassTag(template);
            template = ChannelTag(template);
            template = ProjectTag(template);
            template = SysTag(template);
            template = FriendLinkLoop(template);
            template = Z_AD(template);
            return template;
        }
        #endregion      
        #region ShowOrderItem 订单浏览
        /// <summary>
        /// Renders one order from template type 13. ChannelID is not assigned here, so the template
        /// lookup uses the field's current value, 0 on a fresh instance. The check of the order
        /// against the session values happens inside OrderItemTag.
        /// </summary>
        public string ShowOrderItem( int CartID)
        {
            DataRow ShopDr = Z_BLL.Shop.oneCart(CartID);
            if (ShopDr  == null)
                return "不存在的订单信息" + CartID;
            // OrderItemTag reads the cart and its items again by this field.
            ID = CartID;

            string template = TemplateContent(ChannelID, 13);
            // OrderItemTag runs first; it fills the order tags and adds the breadcrumb and title
            // segment before SysTag writes them.
            template = OrderItemTag(template);
            template = UserTag(template);
            template = ChannelTag(template);
            template = ClassTag(template);
            template = ProjectTag(template); 
            template = SysTag(template);
            template = Z_AD(template);
            return template;
        }
        #endregion      
    #endregion
      #region 友情链接系列模板标签

        #region FriendLinkContent 友情链接主页
        /// <summary>
        /// Renders the friend link listing from site-wide template type 9, with the same breadcrumb
        /// and title pattern as GuestBookContent: the friend link segment follows the home link and
        /// a fixed label is prefixed to the title.
        /// </summary>
        public string FriendLinkContent(int _pageIndex)
        {
            if (isHtml == "1")
            {
                // Static mode links to FriendLinks.<HtmlName>, otherwise to FriendLinks.Aspx.
                PageNav = PageNav + @" - <a href='FriendLinks." + HtmlName + "'>友情链接</a> - 查看链接";
            }
            else
            {
                PageNav += @" - <a href='FriendLinks.Aspx'>友情链接</a> - 查看链接";
            }
            PageTitle = "友情链接" + PageTitle;

            pageIndex = _pageIndex;

            string template = TemplateContent(0, 9);
            template = UserTag(template);
            // The paged block runs before the plain [Z:LinkLoop(...)] blocks and fills the pager
            // tags; FriendLinkLoop is called once here, before SysTag.
            template = FriendLinkLoopPage(template);
            template = FriendLinkLoop(template);
            template = ClassTag(template);
            template = ChannelTag(template);
            template = ProjectTag(template); 
            template = SysTag(template);
            template = Z_AD(template);
            return template;
        }
        #endregion

        #endregion

        #region 留言（发表留言，留言列表）
        #region 留言显示标签
        /// <summary>
        /// Chooses which part of the post-message template is shown. "Success" keeps the inner text
        /// of [Z:Book_Success] blocks, "Err" keeps [Z:Book_Err] blocks, and any other value,
        /// including null, keeps [Z:Book_Post]; the other two kinds are removed along with their
        /// content. Then each [Z:Book_PostForm] block is wrapped in a form posting to Write with
        /// Action=WriteSave and its field tags become inputs. Finally PageNav, PageTitle and
        /// [Z:Book_ErrContent] are updated.
        /// </summary>
        public string WriteBookTag(string template, string type, string ErrContent)
        {
            Regex regex;
            string RegString;
            string MatchString;  //匹配标签
            string MatchValue;
            //根据错误处理显示标签
            switch (type)
            {
                // Success: the post form and the error blocks disappear, and the success blocks
                // lose only their wrapper tags.
                case "Success":
                    //清除发表标签
                    regex = new Regex(@"\[Z:Book_Post\](?<text1>[\s\S]*?)\[/Z:Book_Post\]", RegexOptions.IgnoreCase | RegexOptions.Compiled);
                    // Each match is removed with string.Replace on its exact text, which removes
                    // every identical copy at once; later matches of the same text find nothing
                    // left. Blocks end at the first closing tag, so same-name blocks cannot nest.
                    foreach (Match match1 in regex.Matches(template))
                    {
                        MatchString = match1.Value;
                        template = template.Replace(MatchString, "");
                    }

                    //清除错误标签
                    regex = new Regex(@"\[Z:Book_Err\](?<text1>[\s\S]*?)\[/Z:Book_Err\]", RegexOptions.IgnoreCase | RegexOptions.Compiled);
                    foreach (Match match1 in regex.Matches(template))
                    {
                        MatchString = match1.Value;
                        template = template.Replace(MatchString, "");
                    }

                    //替换成功标签
                    regex = new Regex(@"\[Z:Book_Success\](?<text1>[\s\S]*?)\[/Z:Book_Success\]", RegexOptions.IgnoreCase | RegexOptions.Compiled);
                    foreach (Match match1 in regex.Matches(template))
                    {
                        // Group text1 is the content between the wrapper tags, so replacing the
                        // whole match with it drops the tags and keeps the content.
                        RegString = match1.Groups["text1"].ToString();
                        MatchString = match1.Value;
                        template = template.Replace(MatchString, RegString);
                    }
                    break;
                // Err mirrors Success: the post and success blocks go, and the error blocks keep
                // their content, where [Z:Book_ErrContent] is filled at the end of the method.
                case "Err":
                    //清除发表标签
                    regex = new Regex(@"\[Z:Book_Post\](?<text1>[\s\S]*?)\[/Z:Book_Post\]", RegexOptions.IgnoreCase | RegexOptions.Compiled);
                    foreach (Match match1 in regex.Matches(template))
                    {
                        MatchString = match1.Value;
                        template = template.Replace(MatchString, "");
                    }

                    //清除成功标签
                    regex = new Regex(@"\[Z:Book_Success\](?<text1>[\s\S]*?)\[/Z:Book_Success\]", RegexOptions.IgnoreCase | RegexOptions.Compiled);
                    foreach (Match match1 in regex.Matches(template))
                    {
                        MatchString = match1.Value;
                        template = template.Replace(MatchString, "");
                    }

                    //替换错误标签
                    regex = new Regex(@"\[Z:Book_Err\](?<text1>[\s\S]*?)\[/Z:Book_Err\]", RegexOptions.IgnoreCase | RegexOptions.Compiled);
                    foreach (Match match1 in regex.Matches(template))
                    {
                        RegString = match1.Groups["text1"].ToString();
                        MatchString = match1.Value;
                        template = template.Replace(MatchString, RegString);
                    }
                    break;
                // Any other type, null included since a switch on a null string takes the default
                // branch, shows the empty post form: error and success blocks are dropped and the
                // post block is unwrapped.
                default:
                    //清除错误标签
                    regex = new Regex(@"\[Z:Book_Err\](?<text1>[\s\S]*?)\[/Z:Book_Err\]", RegexOptions.IgnoreCase | RegexOptions.Compiled);
                    foreach (Match match1 in regex.Matches(template))
                    {
                        MatchString = match1.Value;
                        template = template.Replace(MatchString, "");
                    }

                    //清除成功标签
                    regex = new Regex(@"\[Z:Book_Success\](?<text1>[\s\S]*?)\[/Z:Book_Success\]", RegexOptions.IgnoreCase | RegexOptions.Compiled);
                    foreach (Match match1 in regex.Matches(template))
                    {
                        MatchString = match1.Value;
                        template = template.Replace(MatchString, "");
                    }

                    //替换发表标签
                    regex = new Regex(@"\[Z:Book_Post\](?<text1>[\s\S]*?)\[/Z:Book_Post\]", RegexOptions.IgnoreCase | RegexOptions.Compiled);
                    foreach (Match match1 in regex.Matches(template))
                    {
                        RegString = match1.Groups["text1"].ToString();
                        MatchString = match1.Value;
                        template = template.Replace(MatchString, RegString);
                    }

                    break;
            }
   
            //使用FCK
            regex = new Regex(@"\[Z:Book_PostForm\](?<text1>[\s\S]*?)\[/Z:Book_PostForm\]", RegexOptions.IgnoreCase | RegexOptions.Compiled);
            // Runs after the switch, so a [Z:Book_PostForm] that sat inside a removed
            // [Z:Book_Post] block is already gone and produces no form on success or error pages.
            foreach (Match match1 in regex.Matches(template))
            {
                RegString = match1.Groups["text1"].ToString();
                MatchString = match1.Value;
                MatchValue = "";
                // The form action follows the isHtml setting: Write.<HtmlName>?Action=WriteSave in
                // static mode, Write.aspx?Action=WriteSave otherwise; both post the fields named
                // below.
                if (isHtml == "1")
                    MatchValue = "<form action=\"Write." + HtmlName + "?Action=WriteSave\" method=\"post\" name=\"Book\" id=\"Book\">";
                else
                    MatchValue = "<form action=\"Write.aspx?Action=WriteSave\" method=\"post\" name=\"Book\" id=\"Book\">";
                // Field tags are replaced only inside the form block; copies of these tags outside
                // any [Z:Book_PostForm] stay in the page as text. Replace matches them
                // case-insensitively.
                RegString = Replace(RegString, "\\[Z:Book_Post_Title\\]", "<input type=\"text\" name=\"Title\"  id=\"Title\" />");
                RegString = Replace(RegString, "\\[Z:Book_Post_UserName\\]", "<input type=\"text\" name=\"UserName\"  id=\"UserName\" />");
                // The sex field is a select with two fixed options whose values equal their
                // labels, so the posted value is one of those two strings.
                RegString = Replace(RegString, "\\[Z:Book_Post_Sex\\]", "<select name=\"Sex\"><option value=\"男\">男</option><option value=\"女\">女</option></select>");
                RegString = Replace(RegString, "\\[Z:Book_Post_QQ\\]", "<input type=\"text\" name=\"QQ\"  id=\"QQ\" />");
                RegString = Replace(RegString, "\\[Z:Book_Post_Email\\]", "<input type=\"text\" name=\"Email\"  id=\"Email\" />");
                RegString = Replace(RegString, "\\[Z:Book_Post_Phone\\]", "<input type=\"text\" name=\"Phone\"  id=\"Phone\" />");
                RegString = Replace(RegString, "\\[Z:Book_Post_Tel\\]", "<input type=\"text\" name=\"Tel\"  id=\"Tel\" />");
                // Submit and reset buttons share the name Submit; only the submit button's value
                // is posted with the form.
                RegString = Replace(RegString, "\\[Z:Book_Post_Submit\\]", "<input type=\"submit\" name=\"Submit\" value=\"发表留言\" />");
                RegString = Replace(RegString, "\\[Z:Book_Post_Reset\\]", "<input type=\"reset\" name=\"Submit\" value=\"重写\" />");
                
                // The content tag becomes a script that loads FCKeditor from <SitePath>fckeditor/
                // and creates an editor named content with the book toolbar, 300 pixels high and
                // empty. With SitePath "/" the script source is /fckeditor/fckeditor.js and the
                // base path /fckeditor/.
                string fckEditor = "<script type=\"text/javascript\" src=\"" + ConfigurationManager.AppSettings["SitePath"].ToString() + "fckeditor/fckeditor.js\"></script>\r";
                fckEditor += "<script type=\"text/javascript\">\r";
                fckEditor += "<!--\r";
                fckEditor += "var sBasePath = '" + ConfigurationManager.AppSettings["SitePath"].ToString() + "fckeditor/' ;\r";
                // The editor name content is also the name its text is posted under, matching the
                // content column the guest book loops read.
                fckEditor += "var oFCKeditor = new FCKeditor( 'content' ) ;\r";
                fckEditor += "oFCKeditor.BasePath\t= sBasePath ;\r";
                fckEditor += "oFCKeditor.ToolbarSet='book' ;\r";
                fckEditor += "oFCKeditor.Height\t= 300 ;\r";
                fckEditor += "oFCKeditor.Value\t= '' ;\r";
                fckEditor += "oFCKeditor.Create() ;\r";
                fckEditor += "//-->\r";
                fckEditor += "</script>\r";
                RegString = Replace(RegString, "\\[Z:Book_Post_Content\\]", fckEditor);

                // The opening form tag, the processed inner text and </form> replace the whole
                // block, so the [Z:Book_PostForm] wrapper tags never reach the page.
                MatchValue = MatchValue + RegString;
                MatchValue = MatchValue + @"</form>";
                template = template.Replace(MatchString, MatchValue);

            }
    

            // Posting segment of the breadcrumb, linking back to the guest book list in the active
            // URL style, followed by a plain label.
            if (isHtml == "1")
            {
                PageNav = PageNav + @" - <a href='GuestBook." + HtmlName + "'>留言本</a> - 发表留言";
            }
            else
            {
                PageNav += @" - <a href='GuestBook.Aspx'>留言本</a> - 发表留言";
            }
            // The posting label is prefixed to the title with a ' - ' separator.
            PageTitle = "发表留言 - " + PageTitle;
            // A null or empty ErrContent removes the placeholder through Replace's empty-value
            // branch, so the success and form views show no stray tag.
            template = Replace(template, "\\[Z:Book_ErrContent\\]", ErrContent);
     
            return template;


        }
        #endregion
        #region 留言标签
        #endregion
        #endregion

        #region 订单查询相关
        #region 订单前台管理相关（查看查询订单，订单提交后结果页面）


        #region 显示标签
        /// <summary>
        /// Same three-way block choice as WriteBookTag for the order search page, using Order_Post,
        /// Order_Success and Order_Err blocks. The [Z:Order_PostForm] block becomes a form posting
        /// to Order with Action=Search that holds a user name field, a password field and submit
        /// and reset buttons. Afterwards it extends PageNav and PageTitle, writes ErrContent and
        /// expands the session-filtered result list.
        /// </summary>
        public string OrderFormTag(string template, string type, string ErrContent)
        {
            Regex regex;
            string RegString;
            string MatchString;  //匹配标签
            string MatchValue;
            //根据错误处理显示标签
            switch (type)
            {
                // Success keeps the result block and removes the search form and error blocks.
                case "Success":
                    //清除查询标签
                    regex = new Regex(@"\[Z:Order_Post\](?<text1>[\s\S]*?)\[/Z:Order_Post\]", RegexOptions.IgnoreCase | RegexOptions.Compiled);
                    foreach (Match match1 in regex.Matches(template))
                    {
                        MatchString = match1.Value;
                        template = template.Replace(MatchString, "");
                    }

                    //清除错误标签
                    regex = new Regex(@"\[Z:Order_Err\](?<text1>[\s\S]*?)\[/Z:Order_Err\]", RegexOptions.IgnoreCase | RegexOptions.Compiled);
                    foreach (Match match1 in regex.Matches(template))
                    {
                        MatchString = match1.Value;
                        template = template.Replace(MatchString, "");
                    }

                    //替换成功标签
                    regex = new Regex(@"\[Z:Order_Success\](?<text1>[\s\S]*?)\[/Z:Order_Success\]", RegexOptions.IgnoreCase | RegexOptions.Compiled);
                    foreach (Match match1 in regex.Matches(template))
                    {
                        RegString = match1.Groups["text1"].ToString();
                        MatchString = match1.Value;
                        template = template.Replace(MatchString, RegString);
                    }
                    break;
                // Err keeps the error block, whose [Z:Order_ErrContent] receives ErrContent below,
                // and hides the form and results.
                case "Err":
                    //清除查询标签
                    regex = new Regex(@"\[Z:Order_Post\](?<text1>[\s\S]*?)\[/Z:Order_Post\]", RegexOptions.IgnoreCase | RegexOptions.Compiled);
                    foreach (Match match1 in regex.Matches(template))
                    {
                        MatchString = match1.Value;
                        template = template.Replace(MatchString, "");
                    }

                    //清除成功标签
                    regex = new Regex(@"\[Z:Order_Success\](?<text1>[\s\S]*?)\[/Z:Order_Success\]", RegexOptions.IgnoreCase | RegexOptions.Compiled);
                    foreach (Match match1 in regex.Matches(template))
                    {
                        MatchString = match1.Value;
                        template = template.Replace(MatchString, "");
                    }

                    //替换错误标签
                    regex = new Regex(@"\[Z:Order_Err\](?<text1>[\s\S]*?)\[/Z:Order_Err\]", RegexOptions.IgnoreCase | RegexOptions.Compiled);
                    foreach (Match match1 in regex.Matches(template))
                    {
                        RegString = match1.Groups["text1"].ToString();
                        MatchString = match1.Value;
                        template = template.Replace(MatchString, RegString);
                    }
                    break;
                // Default, including null, shows only the search form.
                default:
                    //清除错误标签
                    regex = new Regex(@"\[Z:Order_Err\](?<text1>[\s\S]*?)\[/Z:Order_Err\]", RegexOptions.IgnoreCase | RegexOptions.Compiled);
                    foreach (Match match1 in regex.Matches(template))
                    {
                        MatchString = match1.Value;
                        template = template.Replace(MatchString, "");
                    }

                    //清除成功标签
                    regex = new Regex(@"\[Z:Order_Success\](?<text1>[\s\S]*?)\[/Z:Order_Success\]", RegexOptions.IgnoreCase | RegexOptions.Compiled);
                    foreach (Match match1 in regex.Matches(template))
                    {
                        MatchString = match1.Value;
                        template = template.Replace(MatchString, "");
                    }

                    //替换查询标签
                    regex = new Regex(@"\[Z:Order_Post\](?<text1>[\s\S]*?)\[/Z:Order_Post\]", RegexOptions.IgnoreCase | RegexOptions.Compiled);
                    foreach (Match match1 in regex.Matches(template))
                    {
                        RegString = match1.Groups["text1"].ToString();
                        MatchString = match1.Value;
                        template = template.Replace(MatchString, RegString);
                    }

                    break;
            }

            // Runs after the switch, so a form block inside a removed [Z:Order_Post] block is
            // already gone.
            regex = new Regex(@"\[Z:Order_PostForm\](?<text1>[\s\S]*?)\[/Z:Order_PostForm\]", RegexOptions.IgnoreCase | RegexOptions.Compiled);
            foreach (Match match1 in regex.Matches(template))
            {
                RegString = match1.Groups["text1"].ToString();
                MatchString = match1.Value;
                MatchValue = "";
                // Static mode posts to Order.<HtmlName>?Action=Search, dynamic mode to
                // Order.aspx?Action=Search.
                if (isHtml == "1")
                    MatchValue = "<form action=\"Order." + HtmlName + "?Action=Search\" method=\"post\" name=\"Order\" id=\"Order\">";
                else
                    MatchValue = "<form action=\"Order.aspx?Action=Search\" method=\"post\" name=\"Order\" id=\"Order\">";
                // The posted form fields are named UserName and PassWord; the password input uses
                // type password so the browser masks it.
                RegString = Replace(RegString, "\\[Z:Order_Post_UserName\\]", "<input type=\"text\" name=\"UserName\"  id=\"Title\" />");
                RegString = Replace(RegString, "\\[Z:Order_Post_PassWord\\]", "<input type=\"password\" name=\"PassWord\"  id=\"UserName\" />");

                RegString = Replace(RegString, "\\[Z:Order_Post_Submit\\]", "<input type=\"submit\" name=\"Submit\" value=\"查询\" />");
                RegString = Replace(RegString, "\\[Z:Order_Post_Reset\\]", "<input type=\"reset\" name=\"Submit\" value=\"重写\" />");           

                MatchValue = MatchValue + RegString;
                MatchValue = MatchValue + @"</form>";
                template = template.Replace(MatchString, MatchValue);

            }


            // Order search segment of the breadcrumb, linking to the order page in the active URL
            // style.
            if (isHtml == "1")
            {
                PageNav = PageNav + @" - <a href='Order." + HtmlName + "'>订单</a> - 订单查询";
            }
            else
            {
                PageNav += @" - <a href='Order.Aspx'>订单</a> - 订单查询";
            }
            PageTitle = "订单查询 - " + PageTitle;
            // A null or empty ErrContent simply removes the placeholder.
            template = Replace(template, "\\[Z:Order_ErrContent\\]", ErrContent);
            // The result list is expanded here, not in SearchOrder, so it runs before
            // SearchOrder's OrderLoopPage and fills the shared pager tags first. OrderUserName and
            // OrderPassWord must both be in session whenever the template holds this block,
            // because OrderResultLoopPage calls ToString on them.
            template = OrderResultLoopPage(template);
            return template;


        }
        #endregion

        #endregion

        #region 订单标签
        #endregion

        #endregion

        #region 更新系统标签
        /// <summary>
        /// Fills site-wide tags from appSettings plus the collected PageNav and PageTitle. Each
        /// setting read must exist, since ToString on a missing key throws. Page methods call it
        /// after the passes that extend PageNav and PageTitle; anything appended after this call no
        /// longer reaches the page.
        /// </summary>
        private string SysTag(string template)
        {
            template = Replace(template, @"\[Z:SiteTitle\]", ConfigurationManager.AppSettings["SiteTitle"].ToString());
            template = Replace(template, @"\[Z:SiteIntro\]", ConfigurationManager.AppSettings["SiteIntro"].ToString());
            template = Replace(template, @"\[Z:SiteUrl\]", ConfigurationManager.AppSettings["SiteUrl"].ToString());
            template = Replace(template, @"\[Z:QQ1\]", ConfigurationManager.AppSettings["CompanyQQ1"].ToString());
            template = Replace(template, @"\[Z:QQ2\]", ConfigurationManager.AppSettings["CompanyQQ2"].ToString());
            template = Replace(template, @"\[Z:Email\]", ConfigurationManager.AppSettings["CompanyEmail"].ToString());
            template = Replace(template, @"\[Z:Tel\]", ConfigurationManager.AppSettings["CompanyTel"].ToString());
            template = Replace(template, @"\[Z:Fax\]", ConfigurationManager.AppSettings["CompanyFax"].ToString());
            template = Replace(template, @"\[Z:Phone\]", ConfigurationManager.AppSettings["CompanyPhone"].ToString());
            template = Replace(template, @"\[Z:Address\]", ConfigurationManager.AppSettings["CompanyAddr"].ToString());
            // [Z:SitePath] is filled here, after the loop passes, so SitePath tags inside rendered
            // rows and user labels are replaced too.
            template = Replace(template, @"\[Z:SitePath\]", ConfigurationManager.AppSettings["SitePath"].ToString());
            template = Replace(template, @"\[Z:SiteLogo\]", ConfigurationManager.AppSettings["SiteLogo"].ToString());
            template = Replace(template, @"\[Z:SiteBanner\]", ConfigurationManager.AppSettings["SiteBanner"].ToString());
            template = Replace(template, @"\[Z:CopyRight\]", ConfigurationManager.AppSettings["SiteCopyright"].ToString());
            // PageNav and PageTitle are written as they stand at this point; every replacement is
            // case-insensitive, so [z:pagenav] is filled as well.
            template = Replace(template, @"\[Z:PageNav\]", PageNav);
            template = Replace(template, @"\[Z:PageTitle\]", PageTitle);
            template = Replace(template, @"\[Z:SiteMetaKey\]", ConfigurationManager.AppSettings["MetaKey"].ToString());
            template = Replace(template, @"\[Z:SiteMetaDescription\]", ConfigurationManager.AppSettings["MetaDescription"].ToString());
            return template;
        }

   
        #endregion

        #region 更新项目信息
        /// <summary>
        /// Fills the project tags from the project row whose id TemplateContent stored. While
        /// ProjectID is 0 the template comes back unchanged and the project tags stay in the page.
        /// </summary>
        private string ProjectTag(string template)
        {
            if (ProjectID == 0)
                return template;
            DataRow ProjectDr = Z_BLL.Project.OneProject(ProjectID);
            template = Replace(template, @"\[Z:ProjectPath\]", ProjectDr["ProjectPath"].ToString());
            template = Replace(template, @"\[Z:ProjectName\]", ProjectDr["ProjectName"].ToString());
            template = Replace(template, @"\[Z:ProjectIntro\]", ProjectDr["Intro"].ToString());
            return template;
        }
        #endregion

        #region 更新用户定义标签
        /// <summary>
        /// Expands user labels: each label row's LabelName text is replaced by its LabelContent,
        /// taking rows in the order TableSearch returns for the sort string 'sort desc,labelid
        /// desc'. A label whose content holds another label's name gets that name replaced too if
        /// the other label comes later in that order. Then SqlTag expands [Z:SQL(...)] blocks,
        /// including those brought in by labels.
        /// </summary>
        private string UserTag(string template)
        {
            DataTable dt = Z_BLL.Label.allLabel();
            dt = Z_Common.Inc.TableSearch(dt,"",0,"sort desc,labelid desc");           
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                // string.Replace here is ordinal and case-sensitive, unlike the regex-based
                // Replace helper used for [Z:...] tags, so a label name matches only with its
                // exact spelling.
                template = template.Replace(dt.Rows[i]["LabelName"].ToString(), dt.Rows[i]["LabelContent"].ToString());
            }
            template = SqlTag(template);
            return template;
        }
        #endregion

        #region 更新频道标签
        #region ChannelTag 频道标签
        /// <summary>
        /// 频道列表标签 
        /// 参数 （type，size，orderBy,"标题长度，截取附加符"）
        /// </summary>
        private string ChannelTag(string template)
        {

            // List blocks are expanded first. Attribute text ends at the first ')', so no
            // attribute can contain parentheses, and the lazy body ends at the first closing tag.
            // att[0] 0 means no type filter, any other value the filter 'type=<value>'; att[1],
            // att[2] and that filter go to TableSearch, and att[3] and att[4] to LenStr for the
            // name.
            Regex regex = new Regex(@"\[Z:Channel_List\((?<attributes>[^\)]*?)\)\](?<text>[\s\S]*?)\[/Z:Channel_List\]", RegexOptions.IgnoreCase | RegexOptions.Compiled);
            foreach (Match match1 in regex.Matches(template))
            {
                string LoopAttribute = match1.Groups["attributes"].ToString();
                string LoopText = match1.Groups["text"].ToString();
                String[] att = LoopAttribute.Split(',');
                string MatchString = match1.Value;
                string MatchValue = "";
                // A wrong attribute count replaces this block with an error text and the loop goes
                // on to the next block, unlike ClassTag and the loop methods, which stop at the
                // first bad block.
                if (att.Length != 5)
                {
                    MatchValue = "频道列表参数不正确";
                }else{
                    int NameLen = Convert.ToInt32(att[3]);
                    string NameSuffix = att[4];               
                    string Where;
                    // With att[0] = 3 the filter is 'type=3'; with 0 it is empty and every channel
                    // row is kept.
                    if (att[0] == "0")
                        Where = "";
                    else
                        Where = "type=" + att[0];
                    DataTable dt = Z_BLL.Channel.allchannel();
                    dt = Z_Common.Inc.TableSearch(dt, Where, Convert.ToInt32(att[1]), att[2]);

                    foreach (DataRow dr in dt.Rows)
                    {
                        string ItemText = LoopText;
                        ItemText = Replace(ItemText, "\\[Z:Channel_ID\\]", dr["ChannelID"].ToString());
                        // Only [Z:Channel_Name] is passed through LenStr; the intro and item name
                        // are inserted at full length.
                        ItemText = Replace(ItemText, "\\[Z:Channel_Name\\]", Z_Common.Inc.LenStr(dr["ChannelName"].ToString(), NameLen, NameSuffix));
                        ItemText = Replace(ItemText, "\\[Z:Channel_ItemName\\]", dr["ItemName"].ToString());
                        ItemText = Replace(ItemText, "\\[Z:Channel_Target\\]", dr["Target"].ToString());
                        // Channel_Url comes from ChannelUrl, which reads the channel row again for
                        // every item.
                        ItemText = Replace(ItemText, "\\[Z:Channel_Url\\]", ChannelUrl(Convert.ToInt32(dr["ChannelID"])));
                        ItemText = Replace(ItemText, "\\[Z:Channel_Intro\\]", dr["Intro"].ToString());
                        MatchValue = MatchValue + ItemText;
                    }

                }
                // Replacing the exact block text substitutes every identical copy at once, so
                // repeated identical blocks are filled in one step.
                template = template.Replace(MatchString, MatchValue);
            }



            

            //替换指定频道信息
            DataRow ChannelDr = Z_BLL.Channel.oneChannel(ChannelID);

            // After the lists, the remaining single tags take the current ChannelID's values; in
            // the other order the per-item tags inside list blocks would be filled with the
            // current channel too. When the lookup gives null, these tags, the breadcrumb and the
            // title stay as they are.
            if (ChannelDr != null)
            {
                template = Replace(template, @"\[Z:Channel_ID\]", ChannelDr["ChannelID"].ToString());
                template = Replace(template, @"\[Z:Channel_Name\]", ChannelDr["ChannelName"].ToString());
                template = Replace(template, @"\[Z:Channel_ItemName\]", ChannelDr["ItemName"].ToString());
                template = Replace(template, @"\[Z:Channel_Url\]", ChannelUrl(Convert.ToInt32(ChannelDr["ChannelID"])));
                template = Replace(template, @"\[Z:Channel_Intro\]", ChannelDr["Intro"].ToString());
                template = Replace(template, @"\[Z:ChannelKey\]", ChannelDr["ChannelKey"].ToString());
                // Adds the channel link to the breadcrumb and prefixes its name to the title; in
                // the page methods ClassTag runs next and appends its segments after this one.
                PageNav = PageNav + @" - <a href='" + ChannelUrl(Convert.ToInt32(ChannelDr["ChannelID"])) + "'>" + ChannelDr["ChannelName"].ToString() + "</a> ";

                PageTitle = ChannelDr["ChannelName"].ToString() + " - " + PageTitle;
            }


            return template;
        }
        #endregion
        #endregion

        #region 更新分类标签
        /// <summary>
        /// Expands [Z:Class_List(channel,parent,withSub,orderBy,nameLen,suffix)] blocks through
        /// ClassLoop, then fills the single class tags for the current ClassID and appends the
        /// class ancestry to PageNav and PageTitle.
        /// </summary>
        private string ClassTag(string template)
        {
            #region ClassList 分类列表
            Regex regex = new Regex(@"\[Z:Class_List\((?<attributes>[^\)]*?)\)\](?<text>[\s\S]*?)\[/Z:Class_List\]", RegexOptions.IgnoreCase | RegexOptions.Compiled);
            foreach (Match match1 in regex.Matches(template))
            {
                string LoopAttribute = match1.Groups["attributes"].ToString();
                string LoopText = match1.Groups["text"].ToString();
                String[] att = LoopAttribute.Split(',');
                string MatchString = match1.Value;
                string MatchValue = "";
                // Anything other than six attributes replaces this block with an error text and
                // stops processing of later list blocks.
                if (att.Length != 6)
                {
                    template = template.Replace(MatchString, "[Z:Class_List]参数不正确");
                    break;
                }
                string ParentID = att[1];
                // withSub must parse as an integer; 1 turns on nested children, any other number
                // lists one level.
                int WithSubClass = Convert.ToInt32(att[2]);
                string OrderBy = att[3];

                int NameLen = Convert.ToInt32(att[4]);
                string NameSuffix = att[5];
                int ChanID = Convert.ToInt32(att[0]);
                // Channel 0 means the current page's channel: on a page for channel 5,
                // [Z:Class_List(0,channel,1,...)] lists channel 5's top-level classes, each
                // followed by its descendants.
                if (ChanID == 0) ChanID = ChannelID;
                // MatchValue starts empty and is handed to ClassLoop as the accumulator it appends
                // each rendered item to.
                MatchValue = ClassLoop(LoopText, MatchValue,ChanID,ParentID, WithSubClass, OrderBy, NameLen, NameSuffix);
                template = template.Replace(MatchString, MatchValue);
            }


            #endregion
            //替换指定分类信息 


            DataRow ClassDr = Z_BLL.SystemClass.oneClass(ClassID);
    
            // Single tags are filled after the lists for the same reason as in ChannelTag; when no
            // class row is found for ClassID, they, the breadcrumb and the title are left
            // unchanged.
            if (ClassDr != null)
            {
                template = Replace(template, @"\[Z:Class_ID\]", ClassDr["ClassID"].ToString());
                template = Replace(template, @"\[Z:Class_Name\]", ClassDr["ClassName"].ToString());
                template = Replace(template, @"\[Z:Class_Content\]", ClassDr["ClassContent"].ToString());
                template = Replace(template, @"\[Z:Class_ImageUrl\]", ClassDr["ClassImg"].ToString());
                template = Replace(template, @"\[Z:ClassKey\]", ClassDr["ClassKey"].ToString());
                template = Replace(template, @"\[Z:Class_Url\]", ClassUrl(Convert.ToInt32( ClassDr["ClassID"])));
                // ClassPath "0" marks a class with no ancestors, so only its own link is added to
                // the breadcrumb.
                if (ClassDr["ClassPath"].ToString() == "0")
                {
                    PageNav = PageNav + @" - <a href='" + ClassUrl(Convert.ToInt32(ClassDr["ClassID"])) + "'>" + ClassDr["ClassName"].ToString() + "</a> ";
                    PageTitle = ClassDr["ClassName"].ToString() + " - " + PageTitle;
                }
                else
                {
                    //分类树
                    string[] ParentIDs;
                    string ClassPath = ClassDr["ClassPath"].ToString();
                    // ClassPath holds ancestor ids separated by '|', with index 0 skipped. For
                    // path 0|3|7 on class 12, after ChannelTag made the title Chan - Site, the
                    // loop adds links for 3 then 7 and the title becomes 7 - 3 - Chan - Site; the
                    // class's own step below makes it 12 - 7 - 3 - Chan - Site, with names in
                    // place of ids.
                    ParentIDs = ClassPath.Split('|');
                    for (int i = 1; i < ParentIDs.Length; i++)
                    {
                        // Every id in the path must name an existing class, because the returned
                        // row's columns are read directly for the link and the title.
                        DataRow clsDr = DBFun.GetDataRow("Select ClassID,ClassName From SystemClass Where ClassID=" + ParentIDs[i] + " ");
                        PageNav = PageNav + @" - <a href='" + ClassUrl( Convert.ToInt32(clsDr["ClassID"])) + "'>" + clsDr["ClassName"].ToString() + "</a> ";
                        PageTitle = clsDr["ClassName"].ToString() + " - " + PageTitle;
                    }
                    // The class's own link always comes last, after its ancestors, so the
                    // breadcrumb reads from the top class down.
                    PageNav = PageNav + @" - <a href='" + ClassUrl(Convert.ToInt32(ClassDr["ClassID"])) + "'>" + ClassDr["ClassName"].ToString() + "</a> ";
                    PageTitle = ClassDr["ClassName"].ToString() + " - " + PageTitle;
                }

               
            }

            return template;
        }

        /// <summary>
        /// Appends one rendered copy of LoopText per class under a parent and returns the grown
        /// accumulator. Parent is text: "channel" in any case means parent 0, "0" means the current
        /// ClassID, anything else must parse as an integer. With WithSubClass 1 each item is
        /// followed at once by its own children, recursively, so classes A(B,C) and D come out as
        /// A, B, C, D.
        /// </summary>
        private string ClassLoop(string LoopText, string LoopValue, int ChanID, string Parent, int WithSubClass, string OrderBy, int NameLen, string NameSuffix)
        {
            int ParentID;
            switch (Parent.ToLower())
            {
                case "channel":
                    ParentID = 0;
                    break;
                case "0":
                    ParentID = ClassID;
                    break;
                default:
                    ParentID = Convert.ToInt32(Parent);
                    break;
            }

            // Rows come from SystemClass.ClassList for the parent and channel, then go through
            // TableSearch with an empty filter and the OrderBy text.
            DataTable dt = Z_BLL.SystemClass.ClassList(ParentID,ChanID);
            dt = Z_Common.Inc.TableSearch(dt, "", 0, OrderBy);
            foreach (DataRow dr in dt.Rows)
            {
                string ItemText = LoopText;
                ItemText = Replace(ItemText, "\\[Z:Class_ID\\]", dr["ClassID"].ToString());
                // The name is passed through LenStr with the length and suffix attributes; content
                // and image are inserted as stored.
                ItemText = Replace(ItemText, "\\[Z:Class_Name\\]", Z_Common.Inc.LenStr(dr["ClassName"].ToString(),NameLen,NameSuffix));
                ItemText = Replace(ItemText, @"\[Z:Class_Content\]", dr["ClassContent"].ToString());
                ItemText = Replace(ItemText, @"\[Z:Class_ImageUrl\]", dr["ClassImg"].ToString());
                ItemText = Replace(ItemText, @"\[Z:Class_Url\]", ClassUrl(Convert.ToInt32(dr["ClassID"])));
                LoopValue = LoopValue + ItemText;
                // The recursive call keeps ChanID, the sort and the name options, so children come
                // from the same channel and use the same format, and their output is appended
                // right after their parent.
                if (WithSubClass == 1)
                    LoopValue = ClassLoop(LoopText, LoopValue, ChanID, dr["ClassID"].ToString(), WithSubClass, OrderBy, NameLen, NameSuffix);
            }

            return LoopValue;
        }
        
        #region 生成URL
        /// <summary>
        /// Builds a channel link from its type: 1 articles, 2 single pages, 3 products, each as
        /// Name_C_&lt;id&gt;.&lt;HtmlName&gt; in static mode or Name.aspx?ChannelID=&lt;id&gt;
        /// otherwise, e.g. Article_C_5.htm. Types 0 and any other use the row's stored ChannelUrl.
        /// An unknown channel gives an empty string. The parameter shadows the ChannelID field, so
        /// the field is not read here.
        /// </summary>
        private string ChannelUrl(int ChannelID)
        {        
            string URL = "";
            DataRow Dr = Z_BLL.Channel.oneChannel(ChannelID);
            if (Dr != null)
            {
                switch (Dr["Type"].ToString())
                {
                    case "1":  
                        if (isHtml == "1")
                        {
                            URL = "Article_C_" + Dr["ChannelID"].ToString() + "." + HtmlName + "";
                        }
                        else
                        {
                            URL = "Article.aspx?ChannelID=" + Dr["ChannelID"].ToString();
                        }
                        break;
                    case "2": 
                        if (isHtml == "1")
                        {
                            URL = "Simple_C_" + Dr["ChannelID"].ToString() + "." + HtmlName + "";
                        }
                        else
                        {
                            URL = "Simple.aspx?ChannelID=" + Dr["ChannelID"].ToString();
                        }
                        break;
                    case "3":
                        if (isHtml == "1")
                        {
                            URL = "Product_C_" + Dr["ChannelID"].ToString() + "." + HtmlName + "";
                        }
                        else
                        {
                            URL = "Product.Aspx?ChannelID=" + Dr["ChannelID"].ToString();
                        }
                        break;
                    case "0":
                        URL = Dr["ChannelUrl"].ToString();
                        break;
                    default:
                        URL = Dr["ChannelUrl"].ToString();
                        break;
                }               
            }
           
            return URL;
        }

        /// <summary>
        /// Same scheme as ChannelUrl for a class, using the type of the class's channel: static
        /// links are Article_&lt;classId&gt;.&lt;HtmlName&gt; without _C_, dynamic links carry both
        /// ChannelID and ClassID. The parameter shadows the ClassID field. No matching row gives an
        /// empty string.
        /// </summary>
        private string ClassUrl(int ClassID)
        {
            string URL = "";
            // An inner join, so a class whose channel row is missing returns no row and the link
            // is empty.
            string Sql = "SELECT * FROM Channel INNER JOIN SystemClass ON Channel.ChannelID = SystemClass.ChannelID WHERE SystemClass.ClassID=" + ClassID;
            DataRow Dr = DBFun.GetDataRow(Sql);
            if (Dr != null)
            {
                switch (Dr["Type"].ToString())
                {
                    case "1":  
                        if (isHtml == "1")
                        {
                            URL = "Article_" + Dr["ClassID"].ToString() + "." + HtmlName + "";
                        }
                        else
                        {
                            // The channel id is read by the qualified name Channel.ChannelID
                            // because both joined tables have a ChannelID column.
                            URL = "Article.aspx?ChannelID=" + Dr["Channel.ChannelID"].ToString() + "&ClassID=" + Dr["ClassID"].ToString();
                        }
                        break;
                    case "2": 
                        if (isHtml == "1")
                        {
                            URL = "Simple_" + Dr["ClassID"].ToString() + "." + HtmlName + "";
                        }
                        else
                        {
                            URL = "Simple.aspx?ChannelID=" + Dr["Channel.ChannelID"].ToString() + "&ClassID=" + Dr["ClassID"].ToString();
                        }
                        break;
                    case "3":
                        if (isHtml == "1")
                        {
                            URL = "Product_" + Dr["ClassID"].ToString() + "." + HtmlName + "";
                        }
                        else
                        {
                            URL = "Product.Aspx?ChannelID=" + Dr["Channel.ChannelID"].ToString() + "&ClassID=" + Dr["ClassID"].ToString();
                        }
                        break;
                    case "0":
                        // Non-content channel types link to the stored URL, so every class of such
                        // a channel shares the channel's address.
                        URL = Dr["ChannelUrl"].ToString();
                        break;
                    default:
                        URL = Dr["ChannelUrl"].ToString();
                        break;
                }
            }
            else
            {
                URL = "";
            }
            return URL;
        }
        #endregion

        #endregion


        #region 单页分类
        /// <summary>
        /// Builds the single-page navigation for the current channel. [Z:Simple_ClassList] becomes
        /// &lt;li&gt; links for the rows SimpleList returns for (0, ChannelID), and each
        /// [Z:Simple_List(type,channel)] block is repeated per page. A null or empty first list
        /// replaces the whole template with an error message, which also leaves the list blocks
        /// unprocessed.
        /// </summary>
        private string SimpleClassTag(string template)
        {
            DataView dv = Z_BLL.Simple.SimpleList(0, ChannelID);
            if (dv == null || dv.Count == 0)
                return "不存在的分类信息";
            string s = "";
            foreach (DataRowView drv in dv)
            {
                if (isHtml == "1")
                {
                    // Static links are Simple_<id>.<HtmlName>, dynamic ones Simple.Aspx?ID=<id>;
                    // titles are inserted as stored.
                    s += "<li><a href='Simple_" + drv["SimpleID"] + "." + HtmlName + "' >" + drv["Title"].ToString() + "</a></li>";
                }
                else
                {
                    s += "<li><a href='Simple.Aspx?ID=" + drv["SimpleID"] + "' >" + drv["Title"].ToString() + "</a></li>";
                }
            }
            template = Replace(template, @"\[Z:Simple_ClassList\]", s);
            Regex regex = new Regex(@"\[Z:Simple_List\((?<attributes>[^\)]*?)\)\](?<text>[\s\S]*?)\[/Z:Simple_List\]", RegexOptions.IgnoreCase | RegexOptions.Compiled);
            foreach (Match match1 in regex.Matches(template))
            {
                string LoopAttribute = match1.Groups["attributes"].ToString();
                string LoopText = match1.Groups["text"].ToString();
                string MatchString = match1.Value;
                String MatchValue = "";
                String[] att = LoopAttribute.Split(',');
                // Needs exactly two attributes; otherwise this block becomes an error text and
                // later blocks are not expanded.
                if (att.Length != 2)
                {
                    template = template.Replace(MatchString, "[Z:Simple_List]参数错误");
                    break;
                }

                string type = att[0];
                int ChanID = Convert.ToInt32(att[1]);
                // Channel 0 means the current channel.
                if (ChanID == 0)
                    ChanID = ChannelID;
                DataView Lsdv = new DataView();
                // type "1" passes ClassID, which SimpleContent set to the current page's id, as
                // SimpleList's first argument; any other type passes 0 as the navigation list
                // above does.
                if (type == "1")
                {
                    Lsdv = Z_BLL.Simple.SimpleList(ClassID, ChanID);
                }
                else
                {
                    Lsdv = Z_BLL.Simple.SimpleList(0, ChanID);
                }
                // An empty view leaves MatchValue empty, so the block disappears without a no-data
                // text.
                foreach (DataRowView drv in Lsdv)
                {
                    string ItemText = LoopText;
                    ItemText = Replace(ItemText, "\\[Z:Simple_Title\\]", drv["Title"].ToString());
                    ItemText = Replace(ItemText, "\\[Z:Simple_ID\\]", drv["SimpleID"].ToString());
                    ItemText = Replace(ItemText, "\\[Z:Simple_Content\\]", drv["Content"].ToString());
                    if (isHtml == "1")
                    {
                        ItemText = Replace(ItemText, "\\[Z:Simple_Url\\]", "Simple_" + drv["SimpleID"] + "." + HtmlName + "");
                    }
                    else
                        ItemText = Replace(ItemText, "\\[Z:Simple_Url\\]", "Simple.aspx?ID=" + drv["SimpleID"] + "");

                    MatchValue += ItemText;
                }
                template = template.Replace(MatchString, MatchValue);
            }
            return template;
        }
        /// <summary>
        /// Fills the current single page's tags from the row for ID and builds its breadcrumb: when
        /// Parentid is not "0" the parent page's link is added first, then the page's own link, and
        /// the page title is prefixed to PageTitle. No row leaves the template and the breadcrumb
        /// unchanged.
        /// </summary>
        private string SimpleTag(string template)
        {
            DataRow SimpleDr = Z_BLL.Simple.oneSimple(ID);
            if (SimpleDr != null)
            {
                if (SimpleDr["Parentid"].ToString() != "0")
                {
                    // The parent page must exist, since the returned row's SimpleID and Title are
                    // read directly for the link.
                    DataRow dr = DBFun.GetDataRow("select SimpleID,title from Simple where SImpleID=" + SimpleDr["Parentid"].ToString() + "");
                    if (isHtml == "1")
                    {
                        PageNav = PageNav + " - <a href='Simple_" + dr["SimpleID"].ToString() + "." + HtmlName + "'>" + dr["Title"].ToString() + "</a>";
                    }
                    else
                    {
                        PageNav = PageNav + " - <a href='Simple.aspx?ID=" + dr["SimpleID"].ToString() + "'>" + dr["Title"].ToString() + "</a>";
                    }
             
                }
                // The page title is prefixed once, after the parent step, so only this page's
                // title, not the parent's, goes into PageTitle.
                PageTitle = SimpleDr["Title"].ToString() + " - " + PageTitle;
                if (isHtml == "1")
                {
                    PageNav = PageNav + " - <a href='Simple_" + SimpleDr["SimpleID"].ToString() + "." + HtmlName + "'>" + SimpleDr["Title"].ToString() + "</a>";
                }
                else
                {
                    PageNav = PageNav + " - <a href='Simple.aspx?ID=" + SimpleDr["SimpleID"].ToString() + "'>" + SimpleDr["Title"].ToString() + "</a>";
                }
                // These page-wide tags are filled after SimpleClassTag has expanded the list
                // blocks, so list rows keep their own titles and ids.
                template = Replace(template, @"\[Z:Simple_Title\]", SimpleDr["Title"].ToString());
                template = Replace(template, @"\[Z:Simple_ID\]", SimpleDr["SimpleID"].ToString());
                template = Replace(template, @"\[Z:Simple_Content\]", SimpleDr["Content"].ToString());
                template = Replace(template, @"\[Z:SimpleKey]", SimpleDr["SimpleKey"].ToString());
                if (isHtml == "1")
                {
                    template = Replace(template, @"\[Z:Simple_Url\]", "Simple_"+SimpleDr["SimpleID"].ToString()+"." + HtmlName + "");
                }
                else     
                template = Replace(template, @"\[Z:Simple_Url\]", "Simple.aspx?ID="+SimpleDr["SimpleID"].ToString());
            }

            return template;

        }
        #endregion

        #region 文章页模板更新
        /// <summary>
        /// Fills the detail tags for article ID, appends a labelled segment with the title to the
        /// breadcrumb, prefixes the title to PageTitle, resolves the previous and next articles in
        /// the same class and fills the class link. A missing article makes it return an error
        /// message in place of the whole template.
        /// </summary>
        private string ArticleTag(string template)
        {
            DataRow dr = Z_BLL.Article.oneNews(ID);
            if (dr == null)
                return "不存在该文章信息";
            PageNav = PageNav + " - 浏览文章：" + dr["Title"].ToString();
            PageTitle = dr["Title"].ToString() + " - " + PageTitle;
            #region page
            template = Replace(template, @"\[Z:Article_Title\]", dr["Title"].ToString());
            template = Replace(template, @"\[Z:Article_Hits\]", dr["Hits"].ToString());
            template = Replace(template, @"\[Z:Article_SubTitle\]", dr["SubTitle"].ToString());
            template = Replace(template, @"\[Z:Article_Author\]", dr["Author"].ToString());
            template = Replace(template, @"\[Z:Article_Editor\]", dr["Editor"].ToString());
            template = Replace(template, @"\[Z:Article_CopyFrom\]", dr["CopyFrom"].ToString());
            template = Replace(template, @"\[Z:Article_hits\]", dr["Hits"].ToString());
            // AddTime is turned into text by ToString and parsed back by DateTime.Parse, both
            // under the current culture, then split into numeric year, month and day, e.g. 7
            // rather than 07 for July; a DBNull AddTime becomes an empty string and the parse
            // throws.
            template = Replace(template, @"\[Z:Article_Year\]", DateTime.Parse(dr["AddTime"].ToString()).Year.ToString());
            template = Replace(template, @"\[Z:Article_Month\]", DateTime.Parse(dr["AddTime"].ToString()).Month.ToString());
            template = Replace(template, @"\[Z:Article_Day\]", DateTime.Parse(dr["AddTime"].ToString()).Day.ToString());
            template = Replace(template, @"\[Z:Article_AddTime\]", dr["AddTime"].ToString());     
            template = Replace(template, @"\[Z:ArticleKey\]", dr["ArticleKey"].ToString());
            // The Elite column must hold a boolean; the unboxing cast throws on DBNull.
            if ((Boolean)dr["Elite"] == true)
                template = Replace(template, @"\[Z:Article_Elite\]", "<font color=red>[推荐]</font>");
            else
                template = Replace(template, @"\[Z:Article_Elite\]", "");
            template = Replace(template, @"\[Z:Article_Content\]", dr["Content"].ToString());
            template = Replace(template, @"\[Z:Article_Intro\]", dr["Intro"].ToString());
            template = Replace(template, @"\[Z:Article_PicUrl\]", dr["DefaultPicUrl"].ToString());
            if (isHtml == "1")
                template = Replace(template, @"\[Z:Article_Url\]", "ShowArticle_" + dr["ArticleID"].ToString() + "." + HtmlName + "");
            else
                template = Replace(template, @"\[Z:Article_Url\]", "ShowArticle.aspx?ID=" + dr["ArticleID"].ToString());
            #endregion
            #region
            // Next article: the smallest ArticleID above this one within the same class. With ids
            // 5, 9 and 14 in the class and the current article 9, next is 14 and previous is 5; at
            // either end the tag gets a fixed 'none' text.
            DataRow ndr = DBFun.GetDataRow("Select top 1 ArticleID,Title From Article Where ArticleID>" + Convert.ToInt32(dr["ArticleID"]) + " And ClassID=" + dr["ClassID"] + " order by ArticleID ");
            if (ndr == null)
                template = Replace(template, @"\[Z:Article_Next\]", "没有了");
            else
            {
                if (isHtml == "1")
                {
                    template = Replace(template, @"\[Z:Article_Next\]", "<A href='ShowArticle_" + ndr["ArticleID"].ToString() + "." + HtmlName + "'>" + ndr["Title"].ToString() + "</a>");
                }
                else
                {
                    template = Replace(template, @"\[Z:Article_Next\]", "<A href='ShowArticle.aspx?ID=" + ndr["ArticleID"].ToString() + "'>" + ndr["Title"].ToString() + "</a>");
                }
            }
            //替换上一篇

            ndr = DBFun.GetDataRow("Select top 1 ArticleID,Title From Article Where ArticleID<" + Convert.ToInt32(dr["ArticleID"]) + " And ClassID=" + dr["ClassID"] + " order by ArticleID desc");
            if (ndr == null)
                template = Replace(template, @"\[Z:Article_Prev\]", "没有了");
            else
            {
                if (isHtml == "1")
                {
                    template = Replace(template, @"\[Z:Article_Prev\]", "<a href='ShowArticle_" + ndr["ArticleID"].ToString() + "." + HtmlName + "'>" + ndr["Title"].ToString() + "</a>");
                }
                else
                {
                    template = Replace(template, @"\[Z:Article_Prev\]", "<a href='ShowArticle.aspx?ID=" + ndr["ArticleID"].ToString() + "'>" + ndr["Title"].ToString() + "</a>");
                }
            }
            #endregion

            // Class name and link come from a separate lookup; without a class row the link is
            // empty and the name a fixed no-class label.
            ndr= DBFun.GetDataRow("Select Top 1 ClassID,ClassName From SystemCLass Where CLassID=" + dr["ClassID"] + "");
            if (ndr == null)
            {
                template = Replace(template, @"\[Z:Article_ClassUrl\]", "");
                template = Replace(template, @"\[Z:Article_ClassName\]", "无分类");
            }
            else
            {
                if (isHtml == "1")
                {
                    // Static class links are Article_<classId>.<HtmlName>, matching ClassUrl's
                    // static form for article channels.
                    template = Replace(template, @"\[Z:Article_ClassUrl\]", "Article_" + ndr["ClassID"].ToString() + "." + HtmlName + "");
                }
                else
                    template = Replace(template, @"\[Z:Article_ClassUrl\]", "Article.aspx?ClassID=" + ndr["ClassID"].ToString() + "");
                template = Replace(template, @"\[Z:Article_ClassName\]", ndr["ClassName"].ToString());
            }
            return template;

  
        }
        #endregion

        #region 留言循环标签
        /// <summary>
        /// Expands unpaged [Z:BookLoop(size,checked,content,titleLen,suffix,orderBy)] blocks.
        /// checked and content accept true or false in any case to filter on ischecked and on empty
        /// content; other values, such as both, apply no filter. size 0 returns every row,
        /// otherwise Top size rows. An empty result shows a no-data text.
        /// </summary>
        private string GuestBookLoop(string template)
        {
            #region 留言列表 BookLoop
            string LoopAttribute = "";
            string LoopText = "";
            string LoopAll = "";
            Regex reg = new Regex(@"(\[Z:BookLoop\((?<attributes>[^\)]*?)\)\](?<text>[\s\S]*?)\[/Z:BookLoop\])", RegexOptions.IgnoreCase | RegexOptions.Compiled);
            foreach (Match m in reg.Matches(template))
            {
                LoopAttribute = m.Groups["attributes"].ToString();
                LoopText = m.Groups["text"].ToString();
                LoopAll = m.Groups[0].Value;
                string LoopValue = "";
                String[] att = LoopAttribute.Split(',');
                // Exactly six attributes are needed; otherwise this block gets an error text and
                // processing of later blocks stops.
                if (att.Length != 6)
                {
                    LoopValue = "[Z:BookLoop]参数不正确";
                    template = template.Replace(LoopAll, LoopValue);
                    break;
                }
                string isChecked = null;
                string isContent = null;
                int TitleLen = 0; string TitleSuffix = null;
                string OrderBy = null;

                int size = Convert.ToInt32(att[0]);
                // The filters are lowered, so True and TRUE select the same condition as true.
                isChecked = att[1].ToLower();
                isContent = att[2].ToLower();
                TitleLen = Convert.ToInt32(att[3]);
                TitleSuffix = att[4];
                if (TitleSuffix == null) TitleSuffix = "";
                OrderBy = att[5];
                if (isChecked == null) isChecked = "both";
                if (isContent == null) isContent = "both";
                // An empty sixth attribute falls back to newest first by GuestBookID; the value is
                // appended verbatim after 'order by'.
                if (string.IsNullOrEmpty(OrderBy)) OrderBy = "GuestBookID desc";

                string Sql = "";
                string SqlCount = "SELECT * FROM GuestBook Where GuestBookID is not null";
                if (size == 0)
                    Sql += "SELECT * FROM GuestBook Where GuestBookID is not null";
                else
                    Sql += "SELECT Top " + size + "  * FROM GuestBook  Where GuestBookID is not null";
                switch (isChecked)
                {
                    case "true":
                        Sql += " And ischecked=True";
                        SqlCount += " And ischecked=True";
                        break;
                    case "false":
                        Sql += " And isChecked=False";
                        SqlCount += " And isChecked=False";
                        break;
                }
                switch (isContent)
                {
                    case "true":
                        Sql += " And content<>'' ";
                        SqlCount += " And content<>'' ";
                        break;
                    case "false":
                        Sql += " And Content='' ";
                        SqlCount += " And Content='' ";
                        break;
                }
                Sql = Sql + " order by " + OrderBy;
                DataTable dt = DBFun.dataTable(SqlCount);
                int recordCount = dt.Rows.Count;
                int pageSize = size;
                dt = DBFun.dataTable(Sql);
                if (dt != null && dt.Rows.Count > 0)
                {
                    foreach (DataRow dr in dt.Rows)
                    {
                        string newText = LoopText;
                        string Mtitle = dr["Title"].ToString();
                        // The title goes through LenStr first and is HTML-encoded afterwards;
                        // contact fields are HTML-encoded too, while content and reply fields are
                        // inserted as stored.
                        newText = Replace(newText, @"\[Z:Book_Title\]", HttpUtility.HtmlEncode(Z_Common.Inc.LenStr(Mtitle, TitleLen, TitleSuffix)));
                        newText = Replace(newText, @"\[Z:Book_Year\]", DateTime.Parse(dr["AddTime"].ToString()).Year.ToString());
                        newText = Replace(newText, @"\[Z:Book_Month\]", DateTime.Parse(dr["AddTime"].ToString()).Month.ToString());
                        newText = Replace(newText, @"\[Z:Book_Day\]", DateTime.Parse(dr["AddTime"].ToString()).Day.ToString());
                        newText = Replace(newText, @"\[Z:Book_AddTime\]", dr["AddTime"].ToString()); 
             
                        // isChecked must hold a non-null boolean for the cast; it shows as one of
                        // two fixed labels.
                        if ((Boolean)dr["isChecked"] == true)
                            newText = Replace(newText, @"\[Z:Book_isChecked\]", "已审核");
                        else
                            newText = Replace(newText, @"\[Z:Book_isChecked\]", "未审核");
                        newText = Replace(newText, @"\[Z:Book_UserName\]", HttpUtility.HtmlEncode(dr["UserName"].ToString()));
                        newText = Replace(newText, @"\[Z:Book_Sex\]", HttpUtility.HtmlEncode(dr["Sex"].ToString()));
                        newText = Replace(newText, @"\[Z:Book_QQ\]", HttpUtility.HtmlEncode(dr["QQ"].ToString()));
                        newText = Replace(newText, @"\[Z:Book_Email\]", HttpUtility.HtmlEncode(dr["Email"].ToString()));
                        newText = Replace(newText, @"\[Z:Book_Tel\]", HttpUtility.HtmlEncode(dr["Tel"].ToString()));
                        newText = Replace(newText, @"\[Z:Book_Phone\]", HttpUtility.HtmlEncode(dr["Phone"].ToString()));
                        newText = Replace(newText, @"\[Z:Book_Content\]", dr["content"].ToString());
                        newText = Replace(newText, @"\[Z:Book_ReplyUserName\]", dr["ReplyUserName"].ToString());
                        newText = Replace(newText, @"\[Z:Book_ReplyContent\]", dr["ReplyContent"].ToString());
                        // A null ReplyTime blanks all four reply date tags; otherwise they are
                        // split from the parsed value like the post date.
                        if (dr.IsNull("ReplyTime"))
                        {
                            newText = Replace(newText, @"\[Z:Book_ReplyYear\]", "");
                            newText = Replace(newText, @"\[Z:Book_ReplyMonth\]", "");
                            newText = Replace(newText, @"\[Z:Book_ReplyDay\]", "");
                            newText = Replace(newText, @"\[Z:Book_ReplyTime\]", "");
                        }
                        else
                        {
                            newText = Replace(newText, @"\[Z:Book_ReplyYear\]", DateTime.Parse(dr["ReplyTime"].ToString()).Year.ToString());
                            newText = Replace(newText, @"\[Z:Book_ReplyMonth\]", DateTime.Parse(dr["ReplyTime"].ToString()).Month.ToString());
                            newText = Replace(newText, @"\[Z:Book_ReplyDay\]", DateTime.Parse(dr["ReplyTime"].ToString()).Day.ToString());
                            newText = Replace(newText, @"\[Z:Book_ReplyTime\]", dr["ReplyTime"].ToString());
                        }
                        LoopValue = LoopValue + newText;
                    }
                }
                else
                {
                    LoopValue = "暂时没有信息";

                }
                template = template.Replace(LoopAll, LoopValue);
            }
            #endregion
            return template;
        }


                /// <summary>
                /// Paged version of GuestBookLoop for [Z:BookLoopPage(...)] with the same six
                /// attributes. It counts all matching rows, fetches page pageIndex by excluding the
                /// first (pageIndex - 1) * size ids, renders the rows and fills the pager tags. A
                /// null UserName shows an anonymous label and a null ReplyContent a no-reply text.
                /// </summary>
                private string GuestBookLoopPage(string template)
        {
            #region 留言列表 BookLoop
            string LoopAttribute = "";
            string LoopText = "";
            string LoopAll = "";
            string GuestBookUrl;
            // Static mode passes the bare base name because PageListTag adds _<page>.<HtmlName>;
            // dynamic mode passes the page file, which PageListTag extends to
            // GuestBook.aspx?&Page=n.
            if (isHtml == "1")
                GuestBookUrl = "GuestBook";
            else
                GuestBookUrl = "GuestBook.aspx";

            Regex reg = new Regex(@"(\[Z:BookLoopPage\((?<attributes>[^\)]*?)\)\](?<text>[\s\S]*?)\[/Z:BookLoopPage\])", RegexOptions.IgnoreCase | RegexOptions.Compiled);
            foreach (Match m in reg.Matches(template))
            {
                LoopAttribute = m.Groups["attributes"].ToString();
                LoopText = m.Groups["text"].ToString();
                LoopAll = m.Groups[0].Value;
                string LoopValue = "";
                String[] att = LoopAttribute.Split(',');
                if (att.Length != 6)
                {
                    LoopValue = "[Z:BookLoopPage]参数不正确";
                    template = template.Replace(LoopAll, LoopValue);
                    break;
                }
                string isChecked = null;
                string isContent = null;
                int TitleLen = 0; string TitleSuffix = null;
                string OrderBy = null;
              
                int size = Convert.ToInt32(att[0]);
                isChecked = att[1].ToLower();
                isContent = att[2].ToLower();
                TitleLen = Convert.ToInt32(att[3]);
                TitleSuffix = att[4];
                if (TitleSuffix == null) TitleSuffix = "";
                OrderBy = att[5];
                if (isChecked == null) isChecked = "both";
                if (isContent == null) isContent = "both";
                if (string.IsNullOrEmpty(OrderBy)) OrderBy = "GuestBookID desc";

                string Sql = "";
                string SqlCount = "SELECT * FROM GuestBook Where GuestBookID is not null";
                // Skip subquery, opened here and closed by the ')' appended below. With pageIndex
                // 3 and size 10 it reads ' And GuestBookID not in(select top 20 GuestBookID ...',
                // so the outer Top 10 returns rows 21 to 30 of the chosen order, as long as both
                // queries carry the same filters and order.
                string SqlCount1 = " And GuestBookID not in(select top " + (pageIndex - 1) * size + " GuestBookID From GuestBook Where GuestBookID is not null ";
                if (size == 0)
                    Sql += "SELECT * FROM GuestBook Where GuestBookID is not null";
                else
                    Sql += "SELECT Top " + size + "  * FROM GuestBook  Where GuestBookID is not null";
                // Each filter is added to the page query, the count query and the skip subquery so
                // all three see the same set of rows.
                switch (isChecked)
                {
                    case "true":
                        Sql += " And ischecked=True";
                        SqlCount += " And  ischecked=True";
                        SqlCount1 += " And  ischecked=True";
                        break;
                    case "false":
                        Sql += " And isChecked=False";
                        SqlCount += " And isChecked=False";
                        SqlCount1 += " And isChecked=False";
                        break;
                }
                switch (isContent)
                {
                    case "true":
                        Sql += " And content<>'' ";
                        SqlCount += " And content<>'' ";
                        SqlCount1 += " And content<>'' ";
                        break;
                    case "false":
                        Sql += " And Content='' ";
                        SqlCount += " And Content='' ";
                        SqlCount1 += " And Content='' ";
                        break;
                }
                SqlCount1 = SqlCount1 +  " order by " + OrderBy;
                // The skip clause is added only with a real page size beyond page 1: size 0
                // returns everything and page 1 has nothing to skip.
                if (size != 0 && pageIndex != 1)
                    Sql = Sql + SqlCount1 + ")";
                Sql = Sql + " order by " + OrderBy;
                // The count query has the filters but no Top, skip or order, so its row count is
                // the total number of matching messages.
                DataTable dt = DBFun.dataTable(SqlCount);
                int recordCount = dt.Rows.Count;
                int pageSize = size;
                dt = DBFun.dataTable(Sql);
                if (dt != null && dt.Rows.Count > 0)
                {
                    foreach (DataRow dr in dt.Rows)
                    {
                        string newText = LoopText;
                        string Mtitle = dr["Title"].ToString();
                        newText = Replace(newText, @"\[Z:Book_Title\]", HttpUtility.HtmlEncode(Z_Common.Inc.LenStr(Mtitle, TitleLen, TitleSuffix)));
                        newText = Replace(newText, @"\[Z:Book_Year\]", DateTime.Parse(dr["AddTime"].ToString()).Year.ToString());
                        newText = Replace(newText, @"\[Z:Book_Month\]", DateTime.Parse(dr["AddTime"].ToString()).Month.ToString());
                        newText = Replace(newText, @"\[Z:Book_Day\]", DateTime.Parse(dr["AddTime"].ToString()).Day.ToString());
                        newText = Replace(newText, @"\[Z:Book_Time\]", dr["AddTime"].ToString());
              
                        if ((Boolean)dr["isChecked"] == true)
                            newText = Replace(newText, @"\[Z:Book_isChecked\]", "已审核");
                        else
                            newText = Replace(newText, @"\[Z:Book_isChecked\]", "未审核");
                        if (dr.IsNull("UserName"))
                            newText = Replace(newText, @"\[Z:Book_UserName\]", "匿名");
                        else
                            newText = Replace(newText, @"\[Z:Book_UserName\]", HttpUtility.HtmlEncode(dr["UserName"].ToString()));
                        newText = Replace(newText, @"\[Z:Book_Sex\]", HttpUtility.HtmlEncode(dr["Sex"].ToString()));
                        newText = Replace(newText, @"\[Z:Book_QQ\]", HttpUtility.HtmlEncode(dr["QQ"].ToString()));
                        newText = Replace(newText, @"\[Z:Book_Email\]", HttpUtility.HtmlEncode(dr["Email"].ToString()));
                        newText = Replace(newText, @"\[Z:Book_Tel\]", HttpUtility.HtmlEncode(dr["Tel"].ToString()));
                        newText = Replace(newText, @"\[Z:Book_Phone\]", HttpUtility.HtmlEncode(dr["Phone"].ToString()));
                        newText = Replace(newText, @"\[Z:Book_Content\]", dr["content"].ToString());
                        newText = Replace(newText, @"\[Z:Book_ReplyUserName\]", dr["ReplyUserName"].ToString());
                        if (dr.IsNull("ReplyContent"))
                            newText = Replace(newText, @"\[Z:Book_ReplyContent\]", "暂无回复");
                        else
                            newText = Replace(newText, @"\[Z:Book_ReplyContent\]", dr["ReplyContent"].ToString());
                        if (dr.IsNull("ReplyTime"))
                        {
                            newText = Replace(newText, @"\[Z:Book_ReplyYear\]", "");
                            newText = Replace(newText, @"\[Z:Book_ReplyMonth\]", "");
                            newText = Replace(newText, @"\[Z:Book_ReplyDay\]", "");
                            newText = Replace(newText, @"\[Z:Book_ReplyTime\]", "");
                        }
                        else
                        {
                            newText = Replace(newText, @"\[Z:Book_ReplyYear\]", DateTime.Parse(dr["ReplyTime"].ToString()).Year.ToString());
                            newText = Replace(newText, @"\[Z:Book_ReplyMonth\]", DateTime.Parse(dr["ReplyTime"].ToString()).Month.ToString());
                            newText = Replace(newText, @"\[Z:Book_ReplyDay\]", DateTime.Parse(dr["ReplyTime"].ToString()).Day.ToString());
                            newText = Replace(newText, @"\[Z:Book_ReplyTime\]", dr["ReplyTime"].ToString());
                        }
                        LoopValue = LoopValue + newText;
                    }
                }
                else
                {
                    LoopValue = "暂时没有信息";

                }
                template = template.Replace(LoopAll, LoopValue);
                int pageCount;
                // Page count is recordCount / pageSize rounded up: 25 rows at 10 per page give 25
                // % 10 = 5, so 2 + 1 = 3 pages. Size 0 means one page with every row. Zero rows
                // give 0 pages, lifted to 1 so the pager shows page 1 of 1.
                if (pageSize == 0)
                    pageCount = 1;
                else
                    pageCount = (recordCount % pageSize == 0) ? recordCount / pageSize : recordCount / pageSize + 1;
                if (pageCount == 0)
                    pageCount = 1;

                // Called inside the loop, so the first paged block fills the pager tags and later
                // blocks' calls find nothing left to replace.
                template = PageListTag(template, pageSize, pageCount, recordCount, GuestBookUrl);
            }
            #endregion
            return template;
        }

        /// <summary>
        /// Paged list of all orders for [Z:OrderLoopPage(size,state,orderBy)]; state true filters
        /// State=1, false State=0, any other value nothing. Paging and pager follow
        /// GuestBookLoopPage, with Order or Order.aspx as pager base. Each row shows contact,
        /// address, delivery and handling fields plus a ShowOrder link.
        /// </summary>
        private string OrderLoopPage(string template)
        {
            #region 订单列表 OrderLoopPage
            string LoopAttribute = "";
            string LoopText = "";
            string LoopAll = "";
            string OrderUrl;
            if (isHtml == "1")
                OrderUrl = "Order";
            else
                OrderUrl = "Order.aspx";

            Regex reg = new Regex(@"(\[Z:OrderLoopPage\((?<attributes>[^\)]*?)\)\](?<text>[\s\S]*?)\[/Z:OrderLoopPage\])", RegexOptions.IgnoreCase | RegexOptions.Compiled);
            foreach (Match m in reg.Matches(template))
            {
                LoopAttribute = m.Groups["attributes"].ToString();
                LoopText = m.Groups["text"].ToString();
                LoopAll = m.Groups[0].Value;
                string LoopValue = "";
                String[] att = LoopAttribute.Split(',');
                // Three attributes are required; otherwise this block becomes an error text and
                // later blocks are skipped.
                if (att.Length != 3)
                {
                    LoopValue = "[Z:OrderLoopPage]参数不正确";
                    template = template.Replace(LoopAll, LoopValue);
                    break;
                }
                string isState = null;
                string OrderBy = null;

                int size = Convert.ToInt32(att[0]);
                isState = att[1].ToLower();
                OrderBy = att[2];
                if (isState == null) isState = "both";
                if (string.IsNullOrEmpty(OrderBy)) OrderBy = "OrderID desc";

                string Sql = "";
                string SqlCount = "SELECT * FROM OrderForm Where OrderID is not null";
                // With pageIndex 2 and size 15 the subquery skips the first 15 OrderIDs in the
                // same order.
                string SqlCount1 = " And OrderID not in(select top " + (pageIndex - 1) * size + " OrderID From OrderForm Where OrderID is not null ";
                if (size == 0)
                    Sql += "SELECT * FROM OrderForm Where OrderID is not null";
                else
                    Sql += "SELECT Top " + size + "  * FROM OrderForm  Where OrderID is not null";
                switch (isState)
                {
                    case "true":
                        Sql += " And State=1";
                        SqlCount += " And  State=1";
                        SqlCount1 += " And  State=1";
                        break;
                    case "false":
                        Sql += " And State=0";
                        SqlCount += " And State=0";
                        SqlCount1 += " And State=0";
                        break;
                }
                SqlCount1 = SqlCount1 + " order by " + OrderBy;
                if (size != 0 && pageIndex != 1)
                    Sql = Sql + SqlCount1 + ")";
                Sql = Sql + " order by " + OrderBy;
                DataTable dt = DBFun.dataTable(SqlCount);
                int recordCount = dt.Rows.Count;
                int pageSize = size;
                dt = DBFun.dataTable(Sql);
                if (dt != null && dt.Rows.Count > 0)
                {
                    foreach (DataRow dr in dt.Rows)
                    {
                        string newText = LoopText;

                        newText = Replace(newText, @"\[Z:Order_ID\]", dr["OrderID"].ToString());
                        newText = Replace(newText, @"\[Z:Order_Year\]", DateTime.Parse(dr["AddTime"].ToString()).Year.ToString());
                        newText = Replace(newText, @"\[Z:Order_Month\]", DateTime.Parse(dr["AddTime"].ToString()).Month.ToString());
                        newText = Replace(newText, @"\[Z:Order_Day\]", DateTime.Parse(dr["AddTime"].ToString()).Day.ToString());
                        newText = Replace(newText, @"\[Z:Order_Time\]", dr["AddTime"].ToString());
                        // State "1" shows as handled; any other value, DBNull included since it
                        // becomes an empty string, shows as not handled.
                        if (dr["State"].ToString() == "1")
                            newText = Replace(newText, @"\[Z:Order_State\]", "已处理");
                        else
                            newText = Replace(newText, @"\[Z:Order_State\]", "未处理");
                        if (dr.IsNull("UserName"))
                            newText = Replace(newText, @"\[Z:Order_UserName\]", "匿名");
                        else
                            newText = Replace(newText, @"\[Z:Order_UserName\]", dr["UserName"].ToString());
                        newText = Replace(newText, @"\[Z:Order_Address\]", dr["Address"].ToString());
                        newText = Replace(newText, @"\[Z:Order_Email\]", dr["Email"].ToString());
                        newText = Replace(newText, @"\[Z:Order_Tel\]", dr["Tel"].ToString());
                        newText = Replace(newText, @"\[Z:Order_Phone\]", dr["Phone"].ToString());
                        newText = Replace(newText, @"\[Z:Order_Content\]", dr["Other"].ToString());
                        newText = Replace(newText, @"\[Z:Order_Zip\]", dr["ZIP"].ToString());
                        newText = Replace(newText, @"\[Z:Order_Way\]", dr["Way"].ToString());
                        newText = Replace(newText, @"\[Z:Order_IP\]", dr["IP"].ToString());
                        if (isHtml == "1")
                        {
                            // The static order link keeps a query string:
                            // ShowOrder.<HtmlName>?ID=<orderId>.
                            newText = Replace(newText, @"\[Z:Order_Url\]", "ShowOrder." + HtmlName + "?ID=" + dr["OrderID"].ToString() + "");
                        }
                        else
                        {
                            newText = Replace(newText, @"\[Z:Order_Url\]", "ShowOrder.Aspx?ID=" + dr["OrderID"].ToString() + "");
                        }
      
                        newText = Replace(newText, @"\[Z:Order_StateUserName\]", dr["StateUserName"].ToString());
                        // A null StateContent shows the not-handled label, and a null StateTime
                        // blanks all four handling date tags.
                        if (dr.IsNull("StateContent"))
                            newText = Replace(newText, @"\[Z:Order_StateContent\]", "未处理");
                        else
                            newText = Replace(newText, @"\[Z:Order_StateContent\]", dr["StateContent"].ToString());
                        if (dr.IsNull("StateTime"))
                        {
                            newText = Replace(newText, @"\[Z:Order_StateYear\]", "");
                            newText = Replace(newText, @"\[Z:Order_StateMonth\]", "");
                            newText = Replace(newText, @"\[Z:Order_StateDay\]", "");
                            newText = Replace(newText, @"\[Z:Order_StateTime\]", "");
                        }
                        else
                        {
                            newText = Replace(newText, @"\[Z:Order_StateYear\]", DateTime.Parse(dr["StateTime"].ToString()).Year.ToString());
                            newText = Replace(newText, @"\[Z:Order_StateMonth\]", DateTime.Parse(dr["StateTime"].ToString()).Month.ToString());
                            newText = Replace(newText, @"\[Z:Order_StateDay\]", DateTime.Parse(dr["StateTime"].ToString()).Day.ToString());
                            newText = Replace(newText, @"\[Z:Order_StateTime\]", dr["StateTime"].ToString());
                        }
                        LoopValue = LoopValue + newText;
                    }
                }
                else
                {
                    LoopValue = "暂时没有信息";

                }
                template = template.Replace(LoopAll, LoopValue);
                int pageCount;
                if (pageSize == 0)
                    pageCount = 1;
                else
                    pageCount = (recordCount % pageSize == 0) ? recordCount / pageSize : recordCount / pageSize + 1;
                if (pageCount == 0)
                    pageCount = 1;

                template = PageListTag(template, pageSize, pageCount, recordCount, OrderUrl);
            }
            #endregion
            return template;
        }

        /// <summary>
        /// Paged list of only the orders whose UserName and PassWord equal the OrderUserName and
        /// OrderPassWord session values, for [Z:OrderResultLoopPage(size,orderBy)]. The session
        /// condition goes into the page query, the count query and the skip subquery alike so all
        /// three select the same rows. Both session values must be present whenever the tag
        /// appears, since ToString is called on them.
        /// </summary>
        private string OrderResultLoopPage(string template)
        {
            #region 订单列表 OrderLoopPage
            string LoopAttribute = "";
            string LoopText = "";
            string LoopAll = "";
            string OrderUrl;
            if (isHtml == "1")
                OrderUrl = "Order";
            else
                OrderUrl = "Order.aspx";

            Regex reg = new Regex(@"(\[Z:OrderResultLoopPage\((?<attributes>[^\)]*?)\)\](?<text>[\s\S]*?)\[/Z:OrderResultLoopPage\])", RegexOptions.IgnoreCase | RegexOptions.Compiled);
            foreach (Match m in reg.Matches(template))
            {
                LoopAttribute = m.Groups["attributes"].ToString();
                LoopText = m.Groups["text"].ToString();
                LoopAll = m.Groups[0].Value;
                string LoopValue = "";
                String[] att = LoopAttribute.Split(',');
                // Two attributes are required; otherwise the block becomes an error text and later
                // blocks stay unexpanded.
                if (att.Length != 2)
                {
                    LoopValue = "[Z:OrderResultLoopPage]参数不正确";
                    template = template.Replace(LoopAll, LoopValue);
                    break;
                }
                string OrderBy = null;

                int size = Convert.ToInt32(att[0]);
                OrderBy = att[1];
                if (string.IsNullOrEmpty(OrderBy)) OrderBy = "OrderID desc";

                string Sql = "";
                string SqlCount = "SELECT * FROM OrderForm Where OrderID is not null";
                string SqlCount1 = " And OrderID not in(select top " + (pageIndex - 1) * size + " OrderID From OrderForm Where OrderID is not null ";
                if (size == 0)
                    Sql += "SELECT * FROM OrderForm Where OrderID is not null";
                else
                    Sql += "SELECT Top " + size + "  * FROM OrderForm  Where OrderID is not null";
                // Single quotes in the session values are doubled so each value stays inside its
                // quoted SQL string; a'b becomes a''b.
                string Where=" And UserName='"+  HttpContext.Current.Session["OrderUserName"].ToString().Replace("'", "''") +"' And PassWord='" + HttpContext.Current.Session["OrderPassWord"].ToString().Replace("'", "''") + "' ";
                Sql =Sql+ Where;
                SqlCount = SqlCount + Where;
                SqlCount1 = SqlCount1 + Where;
                SqlCount1 = SqlCount1 + " order by " + OrderBy;
                // As in the other paged loops, the skip clause closes the subquery with ')' and is
                // used only beyond page 1 with a nonzero size.
                if (size != 0 && pageIndex != 1)
                    Sql = Sql + SqlCount1 + ")";
                Sql = Sql + " order by " + OrderBy;
                DataTable dt = DBFun.dataTable(SqlCount);
                int recordCount = dt.Rows.Count;
                int pageSize = size;
                dt = DBFun.dataTable(Sql);
                if (dt != null && dt.Rows.Count > 0)
                {
                    foreach (DataRow dr in dt.Rows)
                    {
                        string newText = LoopText;

                        newText = Replace(newText, @"\[Z:Order_ID\]", dr["OrderID"].ToString());
                        newText = Replace(newText, @"\[Z:Order_Year\]", DateTime.Parse(dr["AddTime"].ToString()).Year.ToString());
                        newText = Replace(newText, @"\[Z:Order_Month\]", DateTime.Parse(dr["AddTime"].ToString()).Month.ToString());
                        newText = Replace(newText, @"\[Z:Order_Day\]", DateTime.Parse(dr["AddTime"].ToString()).Day.ToString());
                        newText = Replace(newText, @"\[Z:Order_Time\]", dr["AddTime"].ToString());
                        if (dr["State"].ToString() == "1")
                            newText = Replace(newText, @"\[Z:Order_State\]", "已处理");
                        else
                            newText = Replace(newText, @"\[Z:Order_State\]", "未处理");
                        if (dr.IsNull("UserName"))
                            newText = Replace(newText, @"\[Z:Order_UserName\]", "匿名");
                        else
                            newText = Replace(newText, @"\[Z:Order_UserName\]", dr["UserName"].ToString());
                        newText = Replace(newText, @"\[Z:Order_Address\]", dr["Address"].ToString());
                        newText = Replace(newText, @"\[Z:Order_Email\]", dr["Email"].ToString());
                        newText = Replace(newText, @"\[Z:Order_Tel\]", dr["Tel"].ToString());
                        newText = Replace(newText, @"\[Z:Order_Phone\]", dr["Phone"].ToString());
                        newText = Replace(newText, @"\[Z:Order_Content\]", dr["Other"].ToString());
                        newText = Replace(newText, @"\[Z:Order_Zip\]", dr["ZIP"].ToString());
                        newText = Replace(newText, @"\[Z:Order_Way\]", dr["Way"].ToString());
                        newText = Replace(newText, @"\[Z:Order_IP\]", dr["IP"].ToString());
                        if (isHtml == "1")
                        {
                            newText = Replace(newText, @"\[Z:Order_Url\]", "ShowOrder." + HtmlName + "?ID=" + dr["OrderID"].ToString() + "");
                        }
                        else
                        {
                            newText = Replace(newText, @"\[Z:Order_Url\]", "ShowOrder.Aspx?ID=" + dr["OrderID"].ToString() + "");
                        }
                        newText = Replace(newText, @"\[Z:Order_StateUserName\]", dr["StateUserName"].ToString());
                        if (dr.IsNull("StateContent"))
                            newText = Replace(newText, @"\[Z:Order_StateContent\]", "未处理");
                        else
                            newText = Replace(newText, @"\[Z:Order_StateContent\]", dr["StateContent"].ToString());
                        if (dr.IsNull("StateTime"))
                        {
                            newText = Replace(newText, @"\[Z:Order_StateYear\]", "");
                            newText = Replace(newText, @"\[Z:Order_StateMonth\]", "");
                            newText = Replace(newText, @"\[Z:Order_StateDay\]", "");
                            newText = Replace(newText, @"\[Z:Order_StateTime\]", "");
                        }
                        else
                        {
                            newText = Replace(newText, @"\[Z:Order_StateYear\]", DateTime.Parse(dr["StateTime"].ToString()).Year.ToString());
                            newText = Replace(newText, @"\[Z:Order_StateMonth\]", DateTime.Parse(dr["StateTime"].ToString()).Month.ToString());
                            newText = Replace(newText, @"\[Z:Order_StateDay\]", DateTime.Parse(dr["StateTime"].ToString()).Day.ToString());
                            newText = Replace(newText, @"\[Z:Order_StateTime\]", dr["StateTime"].ToString());
                        }
                        LoopValue = LoopValue + newText;
                    }
                }
                else
                {
                    LoopValue = "暂时没有信息";

                }
                template = template.Replace(LoopAll, LoopValue);
                int pageCount;
                if (pageSize == 0)
                    pageCount = 1;
                else
                    pageCount = (recordCount % pageSize == 0) ? recordCount / pageSize : recordCount / pageSize + 1;
                if (pageCount == 0)
                    pageCount = 1;

                template = PageListTag(template, pageSize, pageCount, recordCount, OrderUrl);
            }
            #endregion
            return template;
        }
        /// <summary>
        /// Fills the order detail tags for cart ID and repeats
        /// [Z:OrderItemLoop]...[/Z:OrderItemLoop] once per item of that cart. First it compares,
        /// ignoring case, the order's UserName and PassWord with the session's OrderUserName and
        /// OrderPassWord, calling Z_Common.js.alertUrl with a message and Order.Aspx when either
        /// session value is missing or either comparison fails. A missing cart returns an error
        /// text in place of the template.
        /// </summary>
        private string OrderItemTag(string template)
        {
            DataRow ShopDr = Z_BLL.Shop.oneCart(ID);
            if (ShopDr == null)
                return "不存在该订单信息";
            // Both session values must be non-null before the comparison below, which calls
            // ToString on them.
            if (!(HttpContext.Current.Session["OrderUserName"] != null && HttpContext.Current.Session["OrderPassWord"] != null))
            {
                Z_Common.js.alertUrl("你没有权利查看该订单，可能还没有查询订单，或者查询超时", "Order.Aspx");
            }
            else
            {
                // ToLower on both sides makes the match case-insensitive under the current
                // culture, so stored ABC and a session value abc count as equal.
                if ((ShopDr["UserName"].ToString().ToLower() != HttpContext.Current.Session["OrderUserName"].ToString().ToLower()) || (ShopDr["PassWord"].ToString().ToLower() != HttpContext.Current.Session["OrderPassWord"].ToString().ToLower()))
                {
              
                    Z_Common.js.alertUrl("你没有权利查看该订单，可能还没有查询订单，或者查询超时", "Order.Aspx");
                }
            }


            // Breadcrumb and title segments are added here, before ShowOrderItem runs SysTag.
            PageNav += " - 浏览订单";
            PageTitle = " 浏览订单 " + PageTitle;
            #region 订单

            template = Replace(template, @"\[Z:Order_ID\]", ShopDr["OrderID"].ToString());
            template = Replace(template, @"\[Z:Order_Year\]", DateTime.Parse(ShopDr["AddTime"].ToString()).Year.ToString());
            template = Replace(template, @"\[Z:Order_Month\]", DateTime.Parse(ShopDr["AddTime"].ToString()).Month.ToString());
            template = Replace(template, @"\[Z:Order_Day\]", DateTime.Parse(ShopDr["AddTime"].ToString()).Day.ToString());
            template = Replace(template, @"\[Z:Order_Time\]", ShopDr["AddTime"].ToString());
            if (ShopDr["State"].ToString() == "1")
                template = Replace(template, @"\[Z:Order_State\]", "已处理");
            else
                template = Replace(template, @"\[Z:Order_State\]", "未处理");
            if (ShopDr.IsNull("UserName"))
                template = Replace(template, @"\[Z:Order_UserName\]", "匿名");
            else
                template = Replace(template, @"\[Z:Order_UserName\]", ShopDr["UserName"].ToString());
            template = Replace(template, @"\[Z:Order_Address\]", ShopDr["Address"].ToString());
            template = Replace(template, @"\[Z:Order_Email\]", ShopDr["Email"].ToString());
            template = Replace(template, @"\[Z:Order_Tel\]", ShopDr["Tel"].ToString());
            template = Replace(template, @"\[Z:Order_Phone\]", ShopDr["Phone"].ToString());
            template = Replace(template, @"\[Z:Order_Content\]", ShopDr["Other"].ToString());
            template = Replace(template, @"\[Z:Order_Zip\]", ShopDr["ZIP"].ToString());
            template = Replace(template, @"\[Z:Order_Way\]", ShopDr["Way"].ToString());
            template = Replace(template, @"\[Z:Order_IP\]", ShopDr["IP"].ToString());
            // The order total is filled only on this detail page; the list loops have no total
            // tag.
            template = Replace(template, @"\[Z:Order_Total\]", ShopDr["Total"].ToString());
            template = Replace(template, @"\[Z:Order_StateUserName\]", ShopDr["StateUserName"].ToString());
            if (ShopDr.IsNull("StateContent"))
                template = Replace(template, @"\[Z:Order_StateContent\]", "未处理");
            else
                template = Replace(template, @"\[Z:Order_StateContent\]", ShopDr["StateContent"].ToString());
            if (ShopDr.IsNull("StateTime"))
            {
                template = Replace(template, @"\[Z:Order_StateYear\]", "");
                template = Replace(template, @"\[Z:Order_StateMonth\]", "");
                template = Replace(template, @"\[Z:Order_StateDay\]", "");
                template = Replace(template, @"\[Z:Order_StateTime\]", "");
            }
            else
            {
                template = Replace(template, @"\[Z:Order_StateYear\]", DateTime.Parse(ShopDr["StateTime"].ToString()).Year.ToString());
                template = Replace(template, @"\[Z:Order_StateMonth\]", DateTime.Parse(ShopDr["StateTime"].ToString()).Month.ToString());
                template = Replace(template, @"\[Z:Order_StateDay\]", DateTime.Parse(ShopDr["StateTime"].ToString()).Day.ToString());
                template = Replace(template, @"\[Z:Order_StateTime\]", ShopDr["StateTime"].ToString());
            }
            #endregion    



            // Item blocks take no attributes; each one is filled with every item of the current
            // cart.
            Regex regLoopList = new Regex(@"(\[Z:OrderItemLoop\](?<text>[\s\S]*?)\[/Z:OrderItemLoop\])", RegexOptions.IgnoreCase | RegexOptions.Compiled);
            foreach (Match m in regLoopList.Matches(template))
            {
                string LoopText = m.Groups["text"].ToString();
                string LoopAll = m.Groups[0].Value;

                string newValue = "";
                // Items are read for the cart in ID; a cart with no items leaves the block empty.
                DataTable dt = Z_BLL.Shop.allCartItem(ID);
                foreach (DataRow dr in dt.Rows)
                {
                    string newText = LoopText;
                    newText = Replace(newText, @"\[Z:Product_Name\]", dr["PName"].ToString());
                    newText = Replace(newText, @"\[Z:Product_Price\]", dr["PPrice"].ToString());
                    newText = Replace(newText, @"\[Z:Product_ID\]", dr["PID"].ToString());
                    newText = Replace(newText, @"\[Z:Product_Number\]", dr["PNumber"].ToString());
                    newText = Replace(newText, @"\[Z:Product_Total\]", dr["Total"].ToString());
                    if (isHtml == "1")
                    {
                        // Static item links keep a query string:
                        // ShowProduct.<HtmlName>?ID=<productId>.
                        newText = Replace(newText, @"\[Z:Product_Url\]", "ShowProduct." + HtmlName + "?ID=" + dr["PID"].ToString() + "");
                    }
                    else
                    {
                        newText = Replace(newText, @"\[Z:Product_Url\]", "ShowProduct.aspx?ID=" + dr["PID"].ToString() + "");
                    }

                    newValue = newValue + newText;
                }

                template = template.Replace(LoopAll, newValue);
            }




            return template;

        }

        /// <summary>
        /// Unpaged order list for [Z:OrderLoop(size,state,orderBy)] with the same state filter as
        /// OrderLoopPage; size 0 returns every order, otherwise Top size. It has no [Z:Order_ID]
        /// tag and never touches the pager tags.
        /// </summary>
        private string OrderLoop(string template)
        {
            #region 订单列表 OrderLoop
            string LoopAttribute = "";
            string LoopText = "";
            string LoopAll = "";
            string OrderUrl;
            if (isHtml == "1")
                OrderUrl = "Order";
            else
                OrderUrl = "Order.aspx";

            Regex reg = new Regex(@"(\[Z:OrderLoop\((?<attributes>[^\)]*?)\)\](?<text>[\s\S]*?)\[/Z:OrderLoop\])", RegexOptions.IgnoreCase | RegexOptions.Compiled);
            foreach (Match m in reg.Matches(template))
            {
                LoopAttribute = m.Groups["attributes"].ToString();
                LoopText = m.Groups["text"].ToString();
                LoopAll = m.Groups[0].Value;
                string LoopValue = "";
                String[] att = LoopAttribute.Split(',');
                // A wrong attribute count replaces this block with an error text and stops
                // processing of later blocks.
                if (att.Length != 3)
                {
                    LoopValue = "[Z:OrderLoopPage]参数不正确";
                    template = template.Replace(LoopAll, LoopValue);
                    break;
                }
                string isState = null;
                string OrderBy = null;

                int size = Convert.ToInt32(att[0]);
                isState = att[1].ToLower();
                OrderBy = att[2];
                if (isState == null) isState = "both";
                // An empty orderBy falls back to newest first by OrderID.
                if (string.IsNullOrEmpty(OrderBy)) OrderBy = "OrderID desc";

                string Sql = "";
                string SqlCount = "SELECT * FROM OrderForm Where OrderID is not null";
                if (size == 0)
                    Sql += "SELECT * FROM OrderForm Where OrderID is not null";
                else
                    Sql += "SELECT Top " + size + "  * FROM OrderForm  Where OrderID is not null";
                switch (isState)
                {
                    case "true":
                        Sql += " And State=1";
                        SqlCount += " And  State=1";
                        break;
                    case "false":
                        Sql += " And State=0";
                        SqlCount += " And State=0";
                        break;
                }
                Sql = Sql + " order by " + OrderBy;
                DataTable dt = DBFun.dataTable(SqlCount);
                int recordCount = dt.Rows.Count;
                int pageSize = size;
                dt = DBFun.dataTable(Sql);
                if (dt != null && dt.Rows.Count > 0)
                {
                    foreach (DataRow dr in dt.Rows)
                    {
                        string newText = LoopText;

                        newText = Replace(newText, @"\[Z:Order_Year\]", DateTime.Parse(dr["AddTime"].ToString()).Year.ToString());
                        newText = Replace(newText, @"\[Z:Order_Month\]", DateTime.Parse(dr["AddTime"].ToString()).Month.ToString());
                        newText = Replace(newText, @"\[Z:Order_Day\]", DateTime.Parse(dr["AddTime"].ToString()).Day.ToString());
                        newText = Replace(newText, @"\[Z:Order_Time\]", dr["AddTime"].ToString());
                        if (dr["State"].ToString() == "1")
                            newText = Replace(newText, @"\[Z:Order_State\]", "已处理");
                        else
                            newText = Replace(newText, @"\[Z:Order_State\]", "未处理");
                        if (dr.IsNull("UserName"))
                            newText = Replace(newText, @"\[Z:Order_UserName\]", "匿名");
                        else
                            newText = Replace(newText, @"\[Z:Order_UserName\]", dr["UserName"].ToString());
                        newText = Replace(newText, @"\[Z:Order_Address\]", dr["Address"].ToString());
                        newText = Replace(newText, @"\[Z:Order_Email\]", dr["Email"].ToString());
                        newText = Replace(newText, @"\[Z:Order_Tel\]", dr["Tel"].ToString());
                        newText = Replace(newText, @"\[Z:Order_Phone\]", dr["Phone"].ToString());
                        newText = Replace(newText, @"\[Z:Order_Content\]", dr["Other"].ToString());
                        newText = Replace(newText, @"\[Z:Order_Zip\]", dr["ZIP"].ToString());
                        newText = Replace(newText, @"\[Z:Order_Way\]", dr["Way"].ToString());
                        newText = Replace(newText, @"\[Z:Order_IP\]", dr["IP"].ToString());
                        if (isHtml == "1")
                        {
                            newText = Replace(newText, @"\[Z:Order_Url\]", "ShowOrder." + HtmlName + "?ID=" + dr["OrderID"].ToString());
                        }
                        else
                        {
                            newText = Replace(newText, @"\[Z:Order_Url\]", "ShowOrder.Aspx?ID=" + dr["OrderID"].ToString());
                        }
                        newText = Replace(newText, @"\[Z:Order_StateUserName\]", dr["StateUserName"].ToString());
                        if (dr.IsNull("StateContent"))
                            newText = Replace(newText, @"\[Z:Order_StateContent\]", "未处理");
                        else
                            newText = Replace(newText, @"\[Z:Order_StateContent\]", dr["StateContent"].ToString());
                        if (dr.IsNull("StateTime"))
                        {
                            newText = Replace(newText, @"\[Z:Order_StateYear\]", "");
                            newText = Replace(newText, @"\[Z:Order_StateMonth\]", "");
                            newText = Replace(newText, @"\[Z:Order_StateDay\]", "");
                            newText = Replace(newText, @"\[Z:Order_StateTime\]", "");
                        }
                        else
                        {
                            newText = Replace(newText, @"\[Z:Order_StateYear\]", DateTime.Parse(dr["StateTime"].ToString()).Year.ToString());
                            newText = Replace(newText, @"\[Z:Order_StateMonth\]", DateTime.Parse(dr["StateTime"].ToString()).Month.ToString());
                            newText = Replace(newText, @"\[Z:Order_StateDay\]", DateTime.Parse(dr["StateTime"].ToString()).Day.ToString());
                            newText = Replace(newText, @"\[Z:Order_StateTime\]", dr["StateTime"].ToString());
                        }
                        LoopValue = LoopValue + newText;
                    }
                }
                else
                {
                    LoopValue = "暂时没有信息";
                }
                template = template.Replace(LoopAll, LoopValue);
            }
            #endregion
            return template;
        }

        #endregion

        #region 产品页模板循环更新
        /// <summary>
        /// Expands unpaged [Z:ProductLoop(channel,classes,size,titleLen,suffix,elite,orderBy)]
        /// blocks over checked, non-deleted products, each row's class name coming from a subquery.
        /// channel 0 means the current ChannelID; classes other than 0 restrict to a '|' separated
        /// id list; elite Elite or Index, matched case-sensitively, filter on Elite or isIndex, any
        /// other value adds no condition.
        /// </summary>
        private string ProductLoopTag(string template)
        {
            #region 产品列表 ProductLoop
            string LoopAttribute = "";
            string LoopText = "";
            string LoopAll = "";
           

            Regex reg = new Regex(@"(\[Z:ProductLoop\((?<attributes>[^\)]*?)\)\](?<text>[\s\S]*?)\[/Z:ProductLoop\])", RegexOptions.IgnoreCase | RegexOptions.Compiled);
            foreach (Match m in reg.Matches(template))
            {
                LoopAttribute = m.Groups["attributes"].ToString();
                LoopText = m.Groups["text"].ToString();
                LoopAll = m.Groups[0].Value;
              
                string LoopValue = "";
                String[] att = LoopAttribute.Split(',');


                int TitleLen = 0;
                string TitleSuffix = null;
                string isElite = null;
                string OrderBy = null;
                string ClassIDs = null;
                string ChanID;
               int size;
                #region 参数解析
                    // Seven attributes are required; otherwise this block becomes an error text
                    // and later blocks are not expanded.
                    if (att.Length != 7)
                    {
                        template = template.Replace(LoopAll, "{Z:ProductLoopPage]参数不正确");
                        break;
                    }
                    ClassIDs = att[1];
                    ChanID = att[0];
                    size = Convert.ToInt32(att[2]);
                    TitleLen = Convert.ToInt32(att[3]);
                    TitleSuffix = att[4];
                    if (TitleSuffix == null) TitleSuffix = "";
                    isElite = att[5];
                    if (isElite == null) isElite = "all";
                    OrderBy = att[6];
                    // An empty orderBy falls back to ProductID desc; any other text is appended
                    // verbatim after 'order by'.
                    if (string.IsNullOrEmpty(OrderBy)) OrderBy = "ProductID desc";

                    #endregion

                    #region 结果SQL语句

                    string Sql = "";
                    if (size != 0)
                    {
                        Sql = Sql + "SELECT top " + size + "  *,(SELECT ClassName FROM SystemClass WHERE ClassID=A.ClassID) as ClassName FROM Product A WHERE IsChecked=True AND IsDel = False  ";
                    }
                    else
                        Sql = Sql + "SELECT   *,(SELECT ClassName FROM SystemClass WHERE ClassID=A.ClassID) as ClassName FROM Product A WHERE IsChecked=True AND IsDel = False  ";
               

                    // With the page on channel 4, channel "0" yields ' AND ChannelID = 4'. On a
                    // site-wide page ChannelID is 0 unless a method set it, giving ' AND ChannelID
                    // = 0'.
                    if (ChanID == null || ChanID == "0")
                        {
                            Sql = Sql + " AND ChannelID = " + ChannelID;
                        }
                        else
                        {
                            Sql = Sql + " AND ChannelID = " + ChanID;
                        }

                        if (ClassIDs != null && ClassIDs != "0")
                        {
                            // '3|8|11' becomes 'in(3,8,11)'.
                            Sql = Sql + " And ClassID in(" + ClassIDs.Replace("|", ",") + ")";
                        }


                        if (isElite != "all")
                        {
                            switch (isElite)
                            {
                                case "Elite":
                                    Sql += " AND Elite = True";
                                    break;
                                case "Index":
                                    Sql += " AND isIndex = True";
                                    break;
                            }
                        }
                        Sql = Sql + " order by " + OrderBy;
                    #endregion

                    #region 输出
                        DataTable dt = DBFun.dataTable(Sql);
                        if (dt != null && dt.Rows.Count > 0)
                        {
                            foreach (DataRow dr in dt.Rows)
                            {
                                string newText = LoopText;
                                string Mtitle = dr["ProductName"].ToString();
                                // Only the name goes through LenStr with the title length and
                                // suffix; content and intro are inserted in full.
                                newText = Replace(newText, @"\[Z:Product_Name\]", Z_Common.Inc.LenStr(Mtitle, TitleLen, TitleSuffix));
                                newText = Replace(newText, @"\[Z:Product_Hits\]", dr["Hits"].ToString());
                                newText = Replace(newText, @"\[Z:Product_ClassName\]", dr["ClassName"].ToString());
                                newText = Replace(newText, @"\[Z:Product_KeyWords\]", dr["KeyWords"].ToString());
                                newText = Replace(newText, @"\[Z:Product_Units\]", dr["Units"].ToString());
                                newText = Replace(newText, @"\[Z:Product_Price\]", dr["Price"].ToString());
                                newText = Replace(newText, @"\[Z:Product_Year\]", DateTime.Parse(dr["AddTime"].ToString()).Year.ToString());
                                newText = Replace(newText, @"\[Z:Product_Month\]", DateTime.Parse(dr["AddTime"].ToString()).Month.ToString());
                                newText = Replace(newText, @"\[Z:Product_Day\]", DateTime.Parse(dr["AddTime"].ToString()).Day.ToString());
                                newText = Replace(newText, @"\[Z:Product_AddTime\]", dr["AddTime"].ToString());
                                if ((Boolean)dr["Elite"] == true)
                                    newText = Replace(newText, @"\[Z:Product_Elite\]", "<font color=red>[推荐]</font>");
                                else
                                    newText = Replace(newText, @"\[Z:Product_Elite\]", "");
                                newText = Replace(newText, @"\[Z:Product_Content\]", dr["Content"].ToString());
                                newText = Replace(newText, @"\[Z:Product_Intro\]", dr["Intro"].ToString());
                                newText = Replace(newText, @"\[Z:Product_PicUrl\]", dr["DefaultPicUrl"].ToString());
                                if (isHtml == "1")
                                {
                                    // Static links are ShowProduct_<id>.<HtmlName> and
                                    // Product_<classId>.<HtmlName>; dynamic links use
                                    // ShowProduct.aspx?ID= and Product.aspx?ClassID=.
                                    newText = Replace(newText, @"\[Z:Product_Url\]", "ShowProduct_" + dr["ProductID"].ToString() + "." + HtmlName + "");
                                    newText = Replace(newText, @"\[Z:Product_ClassUrl\]", "Product_" + dr["ClassID"].ToString() + "." + HtmlName + "");
                                }
                                else
                                {
                                    newText = Replace(newText, @"\[Z:Product_Url\]", "ShowProduct.aspx?ID=" + dr["ProductID"].ToString() + "");
                                    newText = Replace(newText, @"\[Z:Product_ClassUrl\]", "Product.aspx?ClassID=" + dr["ClassID"].ToString() + "");
                                }
                                newText = Replace(newText, @"\[Z:Product_DB1\]", dr["DB1"].ToString());
                                newText = Replace(newText, @"\[Z:Product_DB2\]", dr["DB2"].ToString());
                                newText = Replace(newText, @"\[Z:Product_DB3\]", dr["DB3"].ToString());

                                // The order link always points to ShoppingCar.aspx, whatever
                                // isHtml says.
                                newText = Replace(newText, @"\[Z:Product_OrderUrl\]", "ShoppingCar.aspx?Action=Order&PID=" + dr["ProductID"].ToString() + "");
                                LoopValue = LoopValue + newText;
                            }
                        }
                        else
                        {
                            LoopValue = "暂时没有信息";

                        }
                        template = template.Replace(LoopAll, LoopValue);
                        #endregion
            }
            #endregion

            return template;

        }

        /// <summary>
        /// Paged product list for [Z:ProductLoopPage(filter,size,titleLen,suffix,elite,orderBy)].
        /// filter 0 uses the current class when ClassID is set, else the current channel; AllClass
        /// also takes in the descendants of the current class; any other value is a '|' separated
        /// class id list. The same condition goes into the page query, the count query and the skip
        /// subquery, and it also sets the pager base URL.
        /// </summary>
        private string ProductLoopPageTag(string template)
        {
            #region 产品列表 ProductLoopPage
            string LoopAttribute = "";
            string LoopText = "";
            string LoopAll = "";
            string ProductUrl;
            if (isHtml == "1")
                ProductUrl = "Product";
            else
                ProductUrl = "Product.Aspx";
     

            Regex reg = new Regex(@"(\[Z:ProductLoopPage\((?<attributes>[^\)]*?)\)\](?<text>[\s\S]*?)\[/Z:ProductLoopPage\])", RegexOptions.IgnoreCase | RegexOptions.Compiled);
            foreach (Match m in reg.Matches(template))
            {
                LoopAttribute = m.Groups["attributes"].ToString();
                LoopText = m.Groups["text"].ToString();
                LoopAll = m.Groups[0].Value;

                string LoopValue = "";
                String[] att = LoopAttribute.Split(',');


                int TitleLen = 0;
                string TitleSuffix = null;
                string isElite = null;
                string OrderBy = null;
                string ClassFilter;
                int size;
                #region 参数解析
                // Six attributes are required; otherwise this block becomes an error text and
                // later blocks are not expanded.
                if (att.Length != 6)
                {
                    template = template.Replace(LoopAll, "{Z:ProductLoopPage]参数不正确");
                    break;
                }
                ClassFilter = att[0];
                size = Convert.ToInt32(att[1]);
                TitleLen = Convert.ToInt32(att[2]);
                TitleSuffix = att[3];
         
                if (TitleSuffix == null) TitleSuffix = "";
                isElite = att[4];
                if (isElite == null) isElite = "all";
                OrderBy = att[5];
                if (string.IsNullOrEmpty(OrderBy)) OrderBy = "ProductID desc";

                #endregion

                #region 结果SQL语句
                string Sql = "";
                string SqlCount = "SELECT * FROM Product WHERE IsChecked=True AND IsDel = False ";
                // With pageIndex 2 and size 12 the subquery skips the first 12 ProductIDs under
                // the same filter and order.
                string SqlCount1 = " And ProductID not in(select top " + (pageIndex - 1) * size + " ProductID From Product WHERE IsChecked=True AND IsDel = False";
                if (size == 0)
                {
                    Sql = Sql + "SELECT *,(SELECT ClassName FROM SystemClass WHERE ClassID=A.ClassID) as ClassName FROM Product A WHERE IsChecked=True AND IsDel = False ";
                }
                else
                    Sql = Sql + "SELECT Top " + size + "  *,(SELECT ClassName FROM SystemClass WHERE ClassID=A.ClassID) as ClassName FROM Product A  WHERE IsChecked=True AND IsDel = False ";


                if (ClassFilter == null || ClassFilter == "0")
                {
                    if (ClassID == 0)
                    {
                        Sql = Sql + " AND ChannelID=" + ChannelID;
                        SqlCount = SqlCount + " AND ChannelID=" + ChannelID;
                        SqlCount1 = SqlCount1 + " AND ChannelID=" + ChannelID;
                        // Pager base becomes Product_C_<channel> in static mode, so page 2 is
                        // Product_C_<channel>_2.<HtmlName>, or Product.Aspx?ChannelID=<channel> in
                        // dynamic mode.
                        if (isHtml == "1")
                            ProductUrl = ProductUrl + "_C_" + ChannelID;
                        else
                            ProductUrl = ProductUrl + "?ChannelID=" + ChannelID;
                    }
                    else
                    {
                        Sql = Sql + " AND ClassID = " + ClassID;
                        SqlCount = SqlCount + " AND ClassID = " + ClassID;
                        SqlCount1 = SqlCount1 + " AND ClassID = " + ClassID;
                        if (isHtml == "1")
                            ProductUrl = ProductUrl + "_" + ClassID;
                        else
                            ProductUrl = ProductUrl + "?ClassID=" + ClassID;
                    }
                }
                else
                {
                    if (ClassFilter == "AllClass")
                    {
                        // With no current class, AllClass behaves like filter 0 and lists the
                        // whole channel.
                        if (ClassID == 0)
                        {
                            Sql = Sql + " AND ChannelID=" + ChannelID;
                            SqlCount = SqlCount + " AND ChannelID=" + ChannelID;
                            SqlCount1 = SqlCount1 + " AND ChannelID=" + ChannelID;
                            if (isHtml == "1")
                                ProductUrl = ProductUrl + "_C_" + ChannelID;
                            else
                                ProductUrl = ProductUrl + "?ChannelID=" + ChannelID;
                        }
                        else
                        {
                            //父分类
                            DataRow ClsDr = Z_BLL.SystemClass.oneClass(ClassID);
                      
                            // A class row must exist for ClassID, since its ClassPath is read
                            // directly. That path plus '|<ClassID>' is handed to
                            // SystemClass.sClassPath, and the current class id is placed first in
                            // the IN list ahead of the result.
                            string Clspath = ClsDr["ClassPath"].ToString();
                            Clspath = Clspath + "|" + ClassID;

                            ////////////用下面的解决分类查询子分类带出内容
                            string SubPath = ClassID.ToString() + "," + Z_BLL.SystemClass.sClassPath(Clspath);

                            Sql = Sql + " And ClassID in(" + SubPath + ")";
                            SqlCount = SqlCount + " And ClassID in(" + SubPath + ")";
                            SqlCount1 = SqlCount1 + " And ClassID in(" + SubPath + ")";


                            if (isHtml == "1")
                                ProductUrl = ProductUrl + "_" + ClassID;
                            else
                                ProductUrl = ProductUrl + "?ClassID=" + ClassID;
                        }
                    }
                    else
                    {
                        //如果ClassFilter的值类似1|3|4的格式，则为是属于这几个分类的产品都输出
                        Sql = Sql + " And ClassID in(" + ClassFilter.Replace("|", ",") + ")";
                        SqlCount = SqlCount + " And ClassID in(" + ClassFilter.Replace("|", ",") + ")";
                        SqlCount1 = SqlCount1 + " And ClassID in(" + ClassFilter.Replace("|", ",") + ")";
                        // The raw filter, separators included, becomes part of the pager URL:
                        // filter 3|8 on page 2 gives Product_3|8_2.<HtmlName> or
                        // Product.Aspx?ClassID=3|8&page=2.
                        if (isHtml == "1")
                            ProductUrl = ProductUrl + "_" + ClassFilter;
                        else
                            ProductUrl = ProductUrl + "?ClassID=" + ClassFilter;

                    }

                }
                // Elite and Index are matched case-sensitively; the same condition goes to all
                // three queries so the count matches the listed rows.
                if (isElite != "all")
                {
                    switch (isElite)
                    {
                        case "Elite":
                            Sql += " AND Elite = True";
                            SqlCount += " AND Elite = True";
                            SqlCount1 += " AND Elite = True";
                            break;
                        case "Index":
                            Sql += " AND isIndex = True";
                            SqlCount += " AND isIndex = True";
                            SqlCount1 += " AND isIndex = True";
                            break;
                    }
                }
                SqlCount1 = SqlCount1 + " order by " + OrderBy;
                // The skip clause is only added beyond page 1 with a nonzero size; it closes the
                // subquery with ')' before the outer order clause.
                if (size != 0 && pageIndex != 1)
                    Sql = Sql + SqlCount1 + ")";
                Sql = Sql + " order by " + OrderBy;
                #endregion

                #region 输出
                // The total count comes from a separate query without Top, so it counts every
                // matching product for the pager.
                DataTable dt = DBFun.dataTable(SqlCount);
                int recordCount = dt.Rows.Count;
                int pageSize = size;
                dt = DBFun.dataTable(Sql);
                if (dt != null && dt.Rows.Count > 0)
                {
                    foreach (DataRow dr in dt.Rows)
                    {
                        string newText = LoopText;
                        string Mtitle = dr["ProductName"].ToString();
                        newText = Replace(newText, @"\[Z:Product_Name\]", Z_Common.Inc.LenStr(Mtitle, TitleLen, TitleSuffix));
                        newText = Replace(newText, @"\[Z:Product_Hits\]", dr["Hits"].ToString());
                        newText = Replace(newText, @"\[Z:Product_ClassName\]", dr["ClassName"].ToString());
                        newText = Replace(newText, @"\[Z:Product_KeyWords\]", dr["KeyWords"].ToString());
                        newText = Replace(newText, @"\[Z:Product_Units\]", dr["Units"].ToString());
                        newText = Replace(newText, @"\[Z:Product_Price\]", dr["Price"].ToString());
                        newText = Replace(newText, @"\[Z:Product_Year\]", DateTime.Parse(dr["AddTime"].ToString()).Year.ToString());
                        newText = Replace(newText, @"\[Z:Product_Month\]", DateTime.Parse(dr["AddTime"].ToString()).Month.ToString());
                        newText = Replace(newText, @"\[Z:Product_Day\]", DateTime.Parse(dr["AddTime"].ToString()).Day.ToString());
                        newText = Replace(newText, @"\[Z:Product_AddTime\]", dr["AddTime"].ToString());
                        if ((Boolean)dr["Elite"] == true)
                            newText = Replace(newText, @"\[Z:Product_Elite\]", "<font color=red>[推荐]</font>");
                        else
                            newText = Replace(newText, @"\[Z:Product_Elite\]", "");
                        newText = Replace(newText, @"\[Z:Product_Content\]", dr["Content"].ToString());
                        newText = Replace(newText, @"\[Z:Product_Intro\]", dr["Intro"].ToString());
                        newText = Replace(newText, @"\[Z:Product_PicUrl\]", dr["DefaultPicUrl"].ToString());
                        if (isHtml == "1")
                        {
                            newText = Replace(newText, @"\[Z:Product_Url\]", "ShowProduct_" + dr["ProductID"].ToString() + "." + HtmlName + "");
                            newText = Replace(newText, @"\[Z:Product_ClassUrl\]", "Product_" + dr["ClassID"].ToString() + "." + HtmlName + "");
                        }
                        else
                        {
                            newText = Replace(newText, @"\[Z:Product_Url\]", "ShowProduct.aspx?ID=" + dr["ProductID"].ToString() + "");
                            newText = Replace(newText, @"\[Z:Product_ClassUrl\]", "Product.aspx?ClassID=" + dr["ClassID"].ToString() + "");
                        }
                        newText = Replace(newText, @"\[Z:Product_DB1\]", dr["DB1"].ToString());
                        newText = Replace(newText, @"\[Z:Product_DB2\]", dr["DB2"].ToString());
                        newText = Replace(newText, @"\[Z:Product_DB3\]", dr["DB3"].ToString());

                        newText = Replace(newText, @"\[Z:Product_OrderUrl\]", "ShoppingCar.aspx?Action=Order&PID=" + dr["ProductID"].ToString() + "");
                        LoopValue = LoopValue + newText;
                    }
                }
                else
                {
                    LoopValue = "暂时没有信息";

                }
                template = template.Replace(LoopAll, LoopValue);
                int pageCount;
                // Same ceiling division as the other paged loops: 31 products at 12 per page give
                // 31 % 12 = 7, so 2 + 1 = 3 pages; no rows still show one page.
                if (pageSize == 0)
                    pageCount = 1;
                else
                    pageCount = (recordCount % pageSize == 0) ? recordCount / pageSize : recordCount / pageSize + 1;
                if (pageCount == 0)
                    pageCount = 1;
                
                // The first paged block fills the page-wide pager tags; a second paged block's
                // pager call finds them already replaced.
                template = PageListTag(template, pageSize, pageCount, recordCount, ProductUrl);
                #endregion
            }
            #endregion

            return template;

        
        }
        #endregion

        #region 分页标签
        /// <summary>
        /// Fills the pager tags from the counts and pageIndex. Static mode builds
        /// &lt;url&gt;_&lt;n&gt;.&lt;HtmlName&gt;; dynamic mode adds '?' when needed, then
        /// '&amp;Page=n' or '&amp;page=n'. First and previous become '#' links on page 1, last and
        /// next '#' links when pageIndex equals pageCount, and [Z:DropDownList] becomes a select
        /// that navigates on change. With base Article_C_5, page 2 of 3 and HtmlName htm: first
        /// Article_C_5_1.htm, previous _1, next _3, last _3.
        /// </summary>
        private string PageListTag(string template, int pageSize, int pageCount, int totalCount, string  _url)
        {
            if (isHtml == "1")
            {               
                string str;
                int i;
                template = Replace(template, @"\[Z:PageSize\]", pageSize.ToString());
                template = Replace(template, @"\[Z:PageCount\]", pageCount.ToString());
                template = Replace(template, @"\[Z:RecordCount\]", totalCount.ToString());
                template = Replace(template, @"\[Z:CurrentPage\]", pageIndex.ToString());

                // A single-page list has pageCount 1, so first is a '#' link even if pageIndex
                // were higher; last and next become '#' too when pageIndex is 1.
                if (pageCount == 1 || pageIndex == 1)
                    template = Replace(template, @"\[Z:FirstPage\]", "<A href='#'>首页</A>");
                else
                    template = Replace(template, @"\[Z:FirstPage\]", "<a href='" + _url + "_1." + HtmlName + "'>首页</a>");

                if (pageCount == pageIndex)
                    template = Replace(template, @"\[Z:LastPage\]", "<A href='#'>末页</a>");
                else
                    template = Replace(template, @"\[Z:LastPage\]", "<a href='" + _url + "_" + pageCount.ToString() + "." + HtmlName + "'>末页</a>");

                if (pageIndex == 1)
                    template = Replace(template, @"\[Z:PrevPage\]", "<A href='#'>上一页</a>");
                else
                    template = Replace(template, @"\[Z:PrevPage\]", "<a href='" + _url + "_" + System.Convert.ToString(pageIndex - 1) + "." + HtmlName + "'>上一页</a>");


                if (pageIndex == pageCount)
                    template = Replace(template, @"\[Z:NextPage\]", "<A href='#'>下一页</a>");
                else
                    template = Replace(template, @"\[Z:NextPage\]", "<a href='" + _url + "_" + System.Convert.ToString(pageIndex + 1) + "." + HtmlName + "'>下一页</a>");

                // The onchange script only navigates when the chosen option has a non-empty value.
                str = "<select onchange=\"if(this.options[this.selectedIndex].value!=''){location=this.options[this.selectedIndex].value;}\">";
                for (i = 1; i <= pageCount; i++)
                {
                    // One option per page, e.g. three options for pageCount 3, with the current
                    // page marked selected.
                    str = str + "<option value=\"" + _url + "_" + i.ToString() + "." + HtmlName + "\" " + ((i == pageIndex) ? "selected" : "") + ">第" + i.ToString() + "页</option>";
                }
                str = str + "</select>";
                template = Replace(template, @"\[Z:DropDownList\]", str);
            }
            else
            {
                string str;
                int i;
                // IndexOf('?') > 0 finds an existing query string; 'Order.aspx' becomes
                // 'Order.aspx?' and its links read 'Order.aspx?&Page=1', while
                // 'Article.Aspx?ClassID=4' gives 'Article.Aspx?ClassID=4&page=2'.
                Boolean HasQuery =_url.IndexOf('?')>0;
                if (HasQuery == false)
                    _url = _url + "?";
           
                template = Replace(template, @"\[Z:PageSize\]", pageSize.ToString());
                template = Replace(template, @"\[Z:PageCount\]", pageCount.ToString());
                template = Replace(template, @"\[Z:RecordCount\]", totalCount.ToString());
                template = Replace(template, @"\[Z:CurrentPage\]", pageIndex.ToString());

                if (pageCount == 1 || pageIndex == 1)
                    template = Replace(template, @"\[Z:FirstPage\]", "<A href='#'>首页</a>");
                else
                    template = Replace(template, @"\[Z:FirstPage\]", "<a href='" + _url + "&Page=1'>首页</a>");

                if (pageCount == pageIndex)
                    template = Replace(template, @"\[Z:LastPage\]", "<A href='#'>末页</a>");
                else
                    template = Replace(template, @"\[Z:LastPage\]", "<a href='" + _url + "&Page=" + pageCount.ToString() + "'>末页</a>");

                if (pageIndex == 1)
                    template = Replace(template, @"\[Z:PrevPage\]", "<A href='#'>上一页</a>");
                else
                    template = Replace(template, @"\[Z:PrevPage\]", "<a href='" + _url + "&page=" + System.Convert.ToString(pageIndex - 1) + "'>上一页</a>");


                if (pageIndex == pageCount)
                    template = Replace(template, @"\[Z:NextPage\]", "<A href='#'>下一页</a>");
                else
                    template = Replace(template, @"\[Z:NextPage\]", "<a href='" + _url + "&page=" + System.Convert.ToString(pageIndex + 1) + "'>下一页</a>");

                str = "<select onchange=\"if(this.options[this.selectedIndex].value!=''){location=this.options[this.selectedIndex].value;}\">";
                for (i = 1; i <= pageCount; i++)
                {
                    // Options carry the full dynamic link, e.g. Order.aspx?&page=3 for the third
                    // option.
                    str = str + "<option value=\"" + _url + "&page=" + i.ToString() + "\" " + ((i == pageIndex) ? "selected" : "") + ">第" + i.ToString() + "页</option>";
                }
                str = str + "</select>";
                template = Replace(template, @"\[Z:DropDownList\]", str);
            }
            return template;
           

        }
        #endregion

        #region 产品详细页标签更新
        /// <summary>
        /// Fills product detail tags for ID, including number, shop link and the three DB fields,
        /// then the previous and next products in the same class and the class link, following
        /// ArticleTag's pattern. It changes neither PageNav nor PageTitle. A missing product makes
        /// it return an error text in place of the whole template.
        /// </summary>
        private string ProductTag(string template)
        {
            DataRow dr = Z_BLL.Product.oneProduct(ID);
            if (dr == null)
                return "不存在该产品信息";
            #region page
            template = Replace(template, @"\[Z:Product_No\]", dr["ProductNo"].ToString());
            template = Replace(template, @"\[Z:Product_Name\]", dr["ProductName"].ToString());
            template = Replace(template, @"\[Z:Product_Hits\]", dr["Hits"].ToString());
            template = Replace(template, @"\[Z:Product_KeyWords\]", dr["KeyWords"].ToString());
            template = Replace(template, @"\[Z:Product_Units\]", dr["Units"].ToString());
            template = Replace(template, @"\[Z:Product_Price\]", dr["Price"].ToString());
            template = Replace(template, @"\[Z:Product_Year\]", DateTime.Parse(dr["AddTime"].ToString()).Year.ToString());
            template = Replace(template, @"\[Z:Product_Month\]", DateTime.Parse(dr["AddTime"].ToString()).Month.ToString());
            template = Replace(template, @"\[Z:Product_Day\]", DateTime.Parse(dr["AddTime"].ToString()).Day.ToString());
            template = Replace(template, @"\[Z:Product_AddTime\]", dr["AddTime"].ToString());
            // Elite must be a non-null boolean; true inserts a fixed highlighted mark, false
            // removes the tag.
            if ((Boolean)dr["Elite"] == true)
                template = Replace(template, @"\[Z:Product_Elite\]", "<font color=red>[推荐]</font>");
            else
                template = Replace(template, @"\[Z:Product_Elite\]", "");
            template = Replace(template, @"\[Z:Product_Content\]", dr["Content"].ToString());
            template = Replace(template, @"\[Z:Product_Intro\]", dr["Intro"].ToString());
            template = Replace(template, @"\[Z:Product_PicUrl\]", dr["DefaultPicUrl"].ToString());
            if (isHtml == "1")            
                template = Replace(template, @"\[Z:Product_Url\]", "ShowProduct_" + dr["ProductID"].ToString() + "." + HtmlName + "");            
            else
                template = Replace(template, @"\[Z:Product_Url\]", "ShowProduct.aspx?ID=" + dr["ProductID"].ToString());
            // The shop link always targets ShoppingCar.aspx with Action=Order and the product id,
            // in both URL modes.
            template = Replace(template, @"\[Z:Product_ShopUrl\]", "ShoppingCar.aspx?Action=Order&PID=" + dr["ProductID"].ToString());
            template = Replace(template, @"\[Z:Product_DB1\]", dr["DB1"].ToString());
            template = Replace(template, @"\[Z:Product_DB2\]", dr["DB2"].ToString());
            template = Replace(template, @"\[Z:Product_DB3\]", dr["DB3"].ToString());
            // [Z:ProductKey] is filled from KeyWords, the same column as [Z:Product_KeyWords].
            template = Replace(template, @"\[Z:ProductKey\]", dr["KeyWords"].ToString());
          
            #endregion
            #region  
            // Next product: the smallest ProductID above this one in the same class; with ids 3, 6
            // and 10 in the class and current 6, next is 10 and previous is 3. At either end the
            // tag gets a fixed 'none' text.
            DataRow ndr = DBFun.GetDataRow("Select top 1 ProductID,ProductName From Product Where ProductID>" + Convert.ToInt32(dr["ProductID"]) + " And ClassID=" + dr["ClassID"] + " order by ProductID ");
            if (ndr == null)
                template = Replace(template, @"\[Z:Product_Next\]", "没有了");
            else
            {   
                if (isHtml == "1")
                {
                    template = Replace(template, @"\[Z:Product_Next\]", "<A href='ShowProduct_" + ndr["ProductID"].ToString() + "." + HtmlName + "'>" + ndr["ProductName"].ToString() + "</a>");
                }
                else
                {
                template = Replace(template, @"\[Z:Product_Next\]", "<A href='ShowProduct.aspx?ID=" + ndr["ProductID"].ToString() + "'>" + ndr["ProductName"].ToString() + "</a>");
                }
            }

            //替换上一篇

            ndr = DBFun.GetDataRow("Select top 1 ProductID,ProductName From Product Where ProductID<" + Convert.ToInt32(dr["ProductID"]) + " And ClassID=" + dr["ClassID"] + " order by ProductID desc");
            if (ndr == null)
                template = Replace(template, @"\[Z:Product_Prev\]", "没有了");
            else
            {
                if (isHtml == "1")
                {
                    template = Replace(template, @"\[Z:Product_Prev\]", "<a href='ShowProduct_" + ndr["ProductID"].ToString() + "." + HtmlName + "'>" + ndr["ProductName"].ToString() + "</a>");
                }
                else
                {
                    template = Replace(template, @"\[Z:Product_Prev\]", "<a href='ShowProduct.aspx?ID=" + ndr["ProductID"].ToString() + "'>" + ndr["ProductName"].ToString() + "</a>");
                
                }
            }
            #endregion

            // Without a class row the class link is empty and the name a fixed no-class label;
            // otherwise static links read Product_<classId>.<HtmlName>.
            ndr = DBFun.GetDataRow("Select Top 1 ClassID,ClassName From SystemCLass Where CLassID=" + dr["ClassID"] + "");
            if (ndr == null)
            {
                template = Replace(template, @"\[Z:Product_ClassUrl\]", "");
                template = Replace(template, @"\[Z:Product_ClassName\]", "无分类");
            }
            else
            {
                if (isHtml == "1")
                {
                    template = Replace(template, @"\[Z:Product_ClassUrl\]", "Product_" + ndr["ClassID"].ToString() + "." + HtmlName + "");
                }
                else
                    template = Replace(template, @"\[Z:Product_ClassUrl\]", "Product.aspx?ClassID=" + ndr["ClassID"].ToString() + "");

                template = Replace(template, @"\[Z:Product_ClassName\]", ndr["ClassName"].ToString());
            }
            return template;

        }
        #endregion

        #region 更新SQL语句模板标签
        /// <summary>
        /// Expands [Z:SQL(query,size,separator)]...[/Z:SQL] blocks by running the first attribute
        /// as a query and repeating the inner text per row, where [Z:Field(name,len,suffix)] tags
        /// take column values passed through LenStr. Attributes are split on commas and end at the
        /// first ')', so the query can contain neither. size groups rows: after every size rows the
        /// separator is inserted, and the last group is padded with copies whose fields are blank.
        /// </summary>
        private string SqlTag(string template)
        {
            #region 按照系统指定标签输出
            string LoopAttribute = "";
            string LoopText = "";
            string LoopAll = "";
            Regex reg = new Regex(@"(\[Z:SQL\((?<attributes>[^\)]*?)\)\](?<text>[\s\S]*?)\[/Z:SQL\])", RegexOptions.IgnoreCase | RegexOptions.Compiled);
            foreach (Match m in reg.Matches(template))
            {
                LoopAttribute = m.Groups["attributes"].ToString();
                LoopText = m.Groups["text"].ToString();
                LoopAll = m.Groups[0].Value;
                String[] att = LoopAttribute.Split(',');

                string LoopValue = "";
                string sql = null;
                // The whole SELECT is the first comma-separated attribute, so a column list must
                // be written without commas, for example SELECT * ....
                sql = att[0];
                if (sql == null)
                {
                    LoopValue = "Z:SQL标签缺少必要的SELECT语句";
                }
                // size must parse as an integer; 1 or less turns grouping and padding off.
                int size = (att[1]!=null ? int.Parse(att[1]) : 1);
                string divStr = att[2];
                int k = 1;
                DataTable dt = DBFun.dataTable(sql);
                if (dt != null && dt.Rows.Count > 0)
                {
                    foreach (DataRow dr in dt.Rows)
                    {
                        string newText = LoopText;
                        // Each row starts from a fresh copy of the inner text and fills every
                        // field tag in it.
                        Regex r = new Regex(@"(\[Z:Field\((?<attributes>[^\)]*?)\)\])", RegexOptions.IgnoreCase | RegexOptions.Compiled);
                        foreach (Match m1 in r.Matches(newText))
                        {
                            string FieldAttribute = m1.Groups["attributes"].ToString();
                            String[] FieldAtt = FieldAttribute.Split(',');
                            string fieldName = FieldAtt[0];
                            try
                            {
                                // Column value, passed through LenStr with the field's length and
                                // suffix, then with backslashes turned into forward slashes before
                                // insertion.
                                string RegString = dr[fieldName].ToString();
                                int len = Convert.ToInt32(FieldAtt[1]);
                                RegString = Z_Common.Inc.LenStr(RegString, len, FieldAtt[2]);
                                newText = newText.Replace(m1.Groups[0].Value, RegString.Replace("\\", "/"));
                            }
                            catch
                            {
                                LoopValue = "SQL语句:" + sql + " 中没有找到指定字段" + fieldName + "";
                            }
                        }
                        LoopValue =LoopValue+ newText;



                        // k counts rendered rows from 1, so with size 4 the separator follows rows
                        // 4, 8 and so on.
                        if( size >1)
                        {
                            if (k % size == 0)
                            {
                                LoopValue += divStr;
                            }
                            k++;
                        }
                    }
                    // Padding example: size 4 and 6 rows leave k at 7, (7 - 1) % 4 = 2, so 4 - 2 =
                    // 2 blank copies complete the second group. With 8 rows (k - 1) % 4 is 0 and
                    // nothing is added.
                    if (size > 1 && (k - 1) % size != 0)
                    {
                        int len1 = size - ((k-1) % size) ;
                        for (int i = 1; i <= len1; i++ )
                        {
                            string newText = LoopText;
                            Regex r = new Regex(@"(\[Z:Field\((?<attributes>[^\]]*?)\)\])", RegexOptions.IgnoreCase | RegexOptions.Compiled);
                            foreach (Match m1 in r.Matches(newText))
                            {
                                // Padding copies keep the inner markup but lose every field tag,
                                // so table cells or list items still line up.
                                newText = newText.Replace(m1.Groups[0].Value, "");
                            }
                            LoopValue = LoopValue + newText;
                        }
                    }

                }
                else
                {
                    // No rows, or a null result, replace the block with a message that quotes the
                    // query.
                    LoopValue = "SQL语句:" + sql + " 查询结果为0";
                }
                template = template.Replace(LoopAll, LoopValue);
            }
            #endregion

            return template;
        }
        #endregion

        #region 有标签替换
        /// <summary>
        /// Regex-based tag replacement used for every [Z:...] tag: tag is a regular expression,
        /// hence the escaped brackets at call sites, matched case-insensitively, and every
        /// occurrence is replaced. value is a replacement pattern, so '$' sequences in data are
        /// read as substitutions by Regex.Replace. A null or empty value removes the tag.
        /// </summary>
        string Replace(string template, string tag, string value)
        {
            if (!string.IsNullOrEmpty(value))
                template = System.Text.RegularExpressions.Regex.Replace(template, tag, value, RegexOptions.IgnoreCase);
            else
                template = System.Text.RegularExpressions.Regex.Replace(template, tag, "", RegexOptions.IgnoreCase);

            return template;
        }
        #endregion

        #region 读取模板内容
        private string ReadFile(string tempPath)
        {
            if (File.Exists(tempPath))
            {
                StreamReader sr = new StreamReader(tempPath, System.Text.Encoding.Default);
                string template = sr.ReadToEnd();
                sr.Close();
                return template;
            }
            else
                return "未找到模板文件：" + tempPath;

        }

        #endregion

        #region 读取模板内容
        /// <summary>
        /// Loads the template row for a channel and template type and returns its HTML-decoded
        /// text; it also stores the row's ProjectID, which ProjectTag needs. Type numbers used by
        /// the page methods: 1 home, 2 single page, 3 article home, 4 article list, 5 article, 6
        /// product home, 7 product list, 8 product, 9 friend links, 10 guest book, 11 post message,
        /// 12 order search, 13 order detail. No row returns an error string and leaves ProjectID
        /// unchanged.
        /// </summary>
        public string TemplateContent(int ChannelID, int TemplateType)
        {
            DataRow dr = Z_BLL.Template.TemplateContent(ChannelID, TemplateType);
            if (dr == null)
                return "未找到模板";
            ProjectID = Convert.ToInt32(dr["ProjectID"].ToString());

            // The stored text goes through HtmlDecode, so entities such as &lt;div&gt; turn back
            // into markup before the tag passes; this needs a current HttpContext.
            return HttpContext.Current.Server.HtmlDecode(dr["TemplateContent"].ToString());
        }

        #endregion

        #region 数据表分页
        private static DataTable GetPagedTable(DataTable dt, int PageIndex, int PageSize)
        {
            if (PageIndex == 0)
                return dt;
            DataTable newdt = dt.Copy();
            newdt.Clear();
            int rowbegin = (PageIndex - 1) * PageSize;
            int rowend = PageIndex * PageSize;
            if (rowbegin >= dt.Rows.Count)
                return newdt;
            if (rowend > dt.Rows.Count)
                rowend = dt.Rows.Count;
            for (int i = rowbegin; i <= rowend - 1; i++)
            {
                DataRow newdr = newdt.NewRow();
                DataRow dr = dt.Rows[i];
                foreach (DataColumn column in dt.Columns)
                {
                    newdr[column.ColumnName] = dr[column.ColumnName];
                }
                newdt.Rows.Add(newdr);
            }
            return newdt;
        }
        #endregion
       
        #region 文章循环标签
        /// <summary>
        /// Article version of ProductLoopTag:
        /// [Z:ArticleLoop(channel,classes,size,titleLen,suffix,elite,orderBy)] with the same
        /// attribute meanings, over checked, non-deleted articles, defaulting to ArticleID desc.
        /// Each row fills title, author and source fields, date parts, elite mark, content, picture
        /// and both links.
        /// </summary>
        private string ArticleLoopTag(string template)
        {
            #region 文章列表 ArticleLoop
            string LoopAttribute = "";
            string LoopText = "";
            string LoopAll = "";

            Regex reg = new Regex(@"(\[Z:ArticleLoop\((?<attributes>[^\)]*?)\)\](?<text>[\s\S]*?)\[/Z:ArticleLoop\])", RegexOptions.IgnoreCase | RegexOptions.Compiled);
            foreach (Match m in reg.Matches(template))
            {
                LoopAttribute = m.Groups["attributes"].ToString();
                LoopText = m.Groups["text"].ToString();
                LoopAll = m.Groups[0].Value;
               
                String[] att = LoopAttribute.Split(',');

                int size = 0;
                int TitleLen = 0;
                string TitleSuffix = null;
                string isElite = null;
                string OrderBy = null;
                string ClassIDs = null;
                string ChanID = null;
                string LoopValue = "";


                #region 参数解析
                // Seven attributes are required; otherwise this block becomes an error text and
                // later blocks stay unexpanded.
                if (att.Length != 7)
                {
                    template = template.Replace(LoopAll, "[Z:ArticleLoop]参数不正确");
                    break;
                }
                ClassIDs = att[1];
                ChanID = att[0];
                size = Convert.ToInt32(att[2]);
                TitleLen = Convert.ToInt32(att[3]);
                TitleSuffix = att[4];
                if (TitleSuffix == null) TitleSuffix = "";
                isElite = att[5];
                if (isElite == null) isElite = "all";
                OrderBy = att[6];
                if (string.IsNullOrEmpty(OrderBy)) OrderBy = "ArticleID desc";

                #endregion

                #region 结果SQL语句

                string Sql = "";
                if (size != 0)
                {
                    Sql = Sql + "SELECT top " + size + "  *,(SELECT ClassName FROM SystemClass WHERE ClassID=A.ClassID) as ClassName FROM Article A WHERE IsChecked=True AND IsDel = False  ";
                }
                else
                    Sql = Sql + "SELECT   *,(SELECT ClassName FROM SystemClass WHERE ClassID=A.ClassID) as ClassName FROM Article A WHERE IsChecked=True AND IsDel = False  ";


                // Channel "0" uses the page's ChannelID: on an article in channel 2 it adds ' AND
                // ChannelID = 2'.
                if (ChanID == null || ChanID == "0")
                {
                    Sql = Sql + " AND ChannelID = " + ChannelID;
                }
                else
                {
                    Sql = Sql + " AND ChannelID = " + ChanID;
                }

                if (ClassIDs != null && ClassIDs != "0")
                {
                    // '1|3|4' becomes 'in(1,3,4)'; "0" adds no class condition.
                    Sql = Sql + " And ClassID in(" + ClassIDs.Replace("|", ",") + ")";
                }


                if (isElite != "all")
                {
                    switch (isElite)
                    {
                        case "Elite":
                            Sql += " AND Elite = True";
                            break;
                        case "Index":
                            Sql += " AND isIndex = True";
                            break;
                    }
                }
                Sql = Sql + " order by " + OrderBy;

                #endregion

                #region 输出

                DataTable dt = DBFun.dataTable(Sql);
                if (dt != null && dt.Rows.Count > 0)
                {
                    foreach (DataRow dr in dt.Rows)
                    {
                        string newText = LoopText;
                        string Mtitle = dr["Title"].ToString();
                        // Only the title is shortened through LenStr; the other fields are
                        // inserted in full.
                        newText = Replace(newText, @"\[Z:Article_Title\]", Z_Common.Inc.LenStr(Mtitle, TitleLen, TitleSuffix));
                        newText = Replace(newText, @"\[Z:Article_Hits\]", dr["Hits"].ToString());
                        newText = Replace(newText, @"\[Z:Article_ClassName\]", dr["ClassName"].ToString());
                        newText = Replace(newText, @"\[Z:Article_SubTitle\]", dr["SubTitle"].ToString());
                        newText = Replace(newText, @"\[Z:Article_Author\]", dr["Author"].ToString());
                        newText = Replace(newText, @"\[Z:Article_Editor\]", dr["Editor"].ToString());
                        newText = Replace(newText, @"\[Z:Article_CopyFrom\]", dr["CopyFrom"].ToString());
                        newText = Replace(newText, @"\[Z:Article_hits\]", dr["Hits"].ToString());
                        newText = Replace(newText, @"\[Z:Article_AddTime\]", dr["AddTime"].ToString());
                        newText = Replace(newText, @"\[Z:Article_Year\]", DateTime.Parse(dr["AddTime"].ToString()).Year.ToString());
                        newText = Replace(newText, @"\[Z:Article_Month\]", DateTime.Parse(dr["AddTime"].ToString()).Month.ToString());
                        newText = Replace(newText, @"\[Z:Article_Day\]", DateTime.Parse(dr["AddTime"].ToString()).Day.ToString());
                        if ((Boolean)dr["Elite"] == true)
                            newText = Replace(newText, @"\[Z:Article_Elite\]", "<font color=red>[推荐]</font>");
                        else
                            newText = Replace(newText, @"\[Z:Article_Elite\]", "");
                        newText = Replace(newText, @"\[Z:Article_Content\]", dr["Content"].ToString());
                        newText = Replace(newText, @"\[Z:Article_Intro\]", dr["Intro"].ToString());
                        newText = Replace(newText, @"\[Z:Article_PicUrl\]", dr["DefaultPicUrl"].ToString());
                        if (isHtml == "1")
                        {
                            // Static links are ShowArticle_<id>.<HtmlName> and
                            // Article_<classId>.<HtmlName>; dynamic ones use ShowArticle.aspx?ID=
                            // and Article.aspx?ClassID=.
                            newText = Replace(newText, @"\[Z:Article_Url\]", "ShowArticle_" + dr["ArticleID"].ToString() + "." + HtmlName + "");
                            newText = Replace(newText, @"\[Z:Article_ClassUrl\]", "Article_" + dr["ClassID"].ToString() + "." + HtmlName + "");
                        }
                        else
                        {
                            newText = Replace(newText, @"\[Z:Article_Url\]", "ShowArticle.aspx?ID=" + dr["ArticleID"].ToString() + "");
                            newText = Replace(newText, @"\[Z:Article_ClassUrl\]", "Article.aspx?ClassID=" + dr["ClassID"].ToString() + "");
                        }
                        LoopValue = LoopValue + newText;
                    }
                }
                else
                {
                    LoopValue = "暂时没有信息";
                }
                template = template.Replace(LoopAll, LoopValue);
                #endregion
            }
            #endregion
            return template;
        }

        /// <summary>
        /// Article version of ProductLoopPageTag with the same six attributes, filters, skip paging
        /// and pager URL rules, based on Article or Article.Aspx.
        /// </summary>
        private string ArticleLoopPageTag(string template)
        {

            #region 文章列表 ArticleLoopPage
            string ArticleUrl;
            if (isHtml == "1")
                ArticleUrl = "Article";
            else
                ArticleUrl = "Article.Aspx";
            string LoopAttribute = "";
            string LoopText = "";
            string LoopAll = "";
            Regex reg = new Regex(@"(\[Z:ArticleLoopPage\((?<attributes>[^\)]*?)\)\](?<text>[\s\S]*?)\[/Z:ArticleLoopPage\])", RegexOptions.IgnoreCase | RegexOptions.Compiled);
            foreach (Match m in reg.Matches(template))
            {
                LoopAttribute = m.Groups["attributes"].ToString();
                LoopText = m.Groups["text"].ToString();
                LoopAll = m.Groups[0].Value;
               
                String[] att = LoopAttribute.Split(',');

                int size = 0;
                int TitleLen = 0;
                string TitleSuffix = null;
                string isElite = null;
                string OrderBy = null;
                string ClassFilter = null;
                string LoopValue = "";
                #region 参数解析
                // Six attributes are required; otherwise this block becomes an error text and
                // later blocks are skipped.
                if (att.Length != 6)
                {
                    template = template.Replace(LoopAll, "[Z:ArticleLoopPage]参数不正确");
                    break;
                }
                ClassFilter = att[0];
                size = Convert.ToInt32(att[1]);
                TitleLen = Convert.ToInt32(att[2]);
                TitleSuffix = att[3];
                if (TitleSuffix == null) TitleSuffix = "";
                isElite = att[4];
                if (isElite == null) isElite = "all";
                OrderBy = att[5];
                if (string.IsNullOrEmpty(OrderBy)) OrderBy = "ArticleID desc";

                #endregion

                #region 结果SQL语句
                string Sql = "";
                string SqlCount = "SELECT * FROM Article WHERE IsChecked=True AND IsDel = False ";
                // With pageIndex 4 and size 10 the subquery skips the first 30 ArticleIDs under
                // the same filter and order, and the outer Top 10 returns rows 31 to 40.
                string SqlCount1 = " And ArticleID not in(select top " + (pageIndex - 1) * size + " ArticleID From Article WHERE IsChecked=True AND IsDel = False";
                if (size == 0)
                {
                    Sql = Sql + "SELECT *,(SELECT ClassName FROM SystemClass WHERE ClassID=A.ClassID) as ClassName FROM Article A WHERE IsChecked=True AND IsDel = False ";
                }
                else
                    Sql = Sql + "SELECT Top " + size + "  *,(SELECT ClassName FROM SystemClass WHERE ClassID=A.ClassID) as ClassName FROM Article A  WHERE IsChecked=True AND IsDel = False ";


                // filter 0 follows the page: ArticleIndex leaves ClassID at 0 so the channel is
                // listed, while ArticleList sets ClassID so only that class is listed.
                if (ClassFilter == null || ClassFilter == "0")
                {
                    if (ClassID == 0)
                    {
                        Sql = Sql + " AND ChannelID=" + ChannelID;
                        SqlCount = SqlCount + " AND ChannelID=" + ChannelID;
                        SqlCount1 = SqlCount1 + " AND ChannelID=" + ChannelID;
                        if (isHtml == "1")
                            ArticleUrl = ArticleUrl + "_C_" + ChannelID;
                        else
                            ArticleUrl = ArticleUrl + "?ChannelID=" + ChannelID;
                    }
                    else
                    {
                        Sql = Sql + " AND ClassID = " + ClassID;
                        SqlCount = SqlCount + " AND ClassID = " + ClassID;
                        SqlCount1 = SqlCount1 + " AND ClassID = " + ClassID;
                        if (isHtml == "1")
                            ArticleUrl = ArticleUrl + "_" + ClassID;
                        else
                            ArticleUrl = ArticleUrl + "?ClassID=" + ClassID;
                    }
                }
                else
                {
                    if (ClassFilter == "AllClass")
                    {
                        if (ClassID == 0)
                        {
                            Sql = Sql + " AND ChannelID=" + ChannelID;
                            SqlCount = SqlCount + " AND ChannelID=" + ChannelID;
                            SqlCount1 = SqlCount1 + " AND ChannelID=" + ChannelID;
                            if (isHtml == "1")
                                ArticleUrl = ArticleUrl + "_C_" + ChannelID;
                            else
                                ArticleUrl = ArticleUrl + "?ChannelID=" + ChannelID;
                        }
                        else
                        {
                            //父分类
                            DataRow ClsDr = Z_BLL.SystemClass.oneClass(ClassID);
                            
                            // Needs a class row for ClassID, since ClassPath is read directly; the
                            // path plus '|<ClassID>' goes to SystemClass.sClassPath and the
                            // current id leads the IN list.
                            string Clspath = ClsDr["ClassPath"].ToString();
                            Clspath = Clspath + "|" + ClassID;

                            ////////////用下面的解决分类查询子分类带出内容
                            string SubPath = ClassID.ToString() + "," + Z_BLL.SystemClass.sClassPath(Clspath);
                            
                            Sql = Sql + " And ClassID in(" + SubPath + ")";
                            SqlCount = SqlCount + " And ClassID in(" + SubPath + ")";
                            SqlCount1 = SqlCount1 + " And ClassID in(" + SubPath + ")";


                            if (isHtml == "1")
                                ArticleUrl = ArticleUrl + "_" + ClassID;
                            else
                                ArticleUrl = ArticleUrl + "?ClassID=" + ClassID;
                        }
                    }
                    else
                    {
                        //如果ClassFilter的值类似1|3|4的格式，则为是属于这几个分类的文章都输出
                        Sql = Sql + " And ClassID in(" + ClassFilter.Replace("|", ",") + ")";
                        SqlCount = SqlCount + " And ClassID in(" + ClassFilter.Replace("|", ",") + ")";
                        SqlCount1 = SqlCount1 + " And ClassID in(" + ClassFilter.Replace("|", ",") + ")";
                        if (isHtml == "1")
                            ArticleUrl = ArticleUrl + "_" + ClassFilter;
                        else
                            ArticleUrl = ArticleUrl + "?ClassID=" + ClassFilter;

                    }

                }
                // Elite and Index are matched case-sensitively and added to all three queries.
                if (isElite != "all")
                {
                    switch (isElite)
                    {
                        case "Elite":
                            Sql += " AND Elite = True";
                            SqlCount += " AND Elite = True";
                            SqlCount1 += " AND Elite = True";
                            break;
                        case "Index":
                            Sql += " AND isIndex = True";
                            SqlCount += " AND isIndex = True";
                            SqlCount1 += " AND isIndex = True";
                            break;
                    }
                }
                SqlCount1 = SqlCount1 + " order by " + OrderBy;
                // The skip clause is used only beyond page 1 with a nonzero size and closes the
                // subquery with ')'.
                if (size != 0 && pageIndex != 1)
                    Sql = Sql + SqlCount1 + ")";
                Sql = Sql + " order by " + OrderBy;
                #endregion

                #region 输出
                DataTable dt = DBFun.dataTable(SqlCount);
                int recordCount = dt.Rows.Count;
                int pageSize = size;
                dt = DBFun.dataTable(Sql);
                if (dt != null && dt.Rows.Count > 0)
                {
                    foreach (DataRow dr in dt.Rows)
                    {
                        string newText = LoopText;
                        string Mtitle = dr["Title"].ToString();
                        newText = Replace(newText, @"\[Z:Article_Title\]", Z_Common.Inc.LenStr(Mtitle, TitleLen, TitleSuffix));
                        newText = Replace(newText, @"\[Z:Article_Hits\]", dr["Hits"].ToString());
                        newText = Replace(newText, @"\[Z:Article_ClassName\]", dr["ClassName"].ToString());
                        newText = Replace(newText, @"\[Z:Article_SubTitle\]", dr["SubTitle"].ToString());
                        newText = Replace(newText, @"\[Z:Article_Author\]", dr["Author"].ToString());
                        newText = Replace(newText, @"\[Z:Article_Editor\]", dr["Editor"].ToString());
                        newText = Replace(newText, @"\[Z:Article_CopyFrom\]", dr["CopyFrom"].ToString());
                        newText = Replace(newText, @"\[Z:Article_Year\]", DateTime.Parse(dr["AddTime"].ToString()).Year.ToString());
                        newText = Replace(newText, @"\[Z:Article_Month\]", DateTime.Parse(dr["AddTime"].ToString()).Month.ToString());
                        newText = Replace(newText, @"\[Z:Article_Day\]", DateTime.Parse(dr["AddTime"].ToString()).Day.ToString());
                        newText = Replace(newText, @"\[Z:Article_AddTime\]", dr["AddTime"].ToString());
                        if ((Boolean)dr["Elite"] == true)
                            newText = Replace(newText, @"\[Z:Article_Elite\]", "<font color=red>[推荐]</font>");
                        else
                            newText = Replace(newText, @"\[Z:Article_Elite\]", "");
                        newText = Replace(newText, @"\[Z:Article_Content\]", dr["Content"].ToString());
                        newText = Replace(newText, @"\[Z:Article_Intro\]", dr["Intro"].ToString());
                        newText = Replace(newText, @"\[Z:Article_PicUrl\]", dr["DefaultPicUrl"].ToString());
                        if (isHtml == "1")
                        {
                            newText = Replace(newText, @"\[Z:Article_Url\]", "ShowArticle_" + dr["ArticleID"].ToString() + "." + HtmlName + "");
                            newText = Replace(newText, @"\[Z:Article_ClassUrl\]", "Article_" + dr["ClassID"].ToString() + "." + HtmlName + "");
                        }
                        else
                        {
                            newText = Replace(newText, @"\[Z:Article_Url\]", "ShowArticle.aspx?ID=" + dr["ArticleID"].ToString() + "");
                            newText = Replace(newText, @"\[Z:Article_ClassUrl\]", "Article.aspx?ClassID=" + dr["ClassID"].ToString() + "");
                        }
                        LoopValue = LoopValue + newText;
                    }
                }
                else
                {
                    LoopValue = "暂时没有信息";

                }
                template = template.Replace(LoopAll, LoopValue);
                int pageCount;
                if (pageSize == 0)
                    pageCount = 1;
                else
                    pageCount = (recordCount % pageSize == 0) ? recordCount / pageSize : recordCount / pageSize + 1;

                if (pageCount == 0)
                    pageCount = 1;

                //分页标签输出
                template = PageListTag(template, pageSize, pageCount, recordCount, ArticleUrl);
                
                #endregion
            }
            #endregion

            return template;
        }
        #endregion
  
        #region 友情链接列表循环标签
        /// <summary>
        /// Expands unpaged [Z:LinkLoop(size,type,show,index,orderBy)] blocks: type text or logo
        /// filters linktype 0 or 1, show and index true or false filter Display and isIndex, other
        /// values add no condition. size 0 returns every link, otherwise Top size. An empty orderBy
        /// leaves the order to the database.
        /// </summary>
        private string FriendLinkLoop(string template)
        {
            #region 友情链接列表 LinkLoop
            string LoopAttribute = "";
            string LoopText = "";
            string LoopAll = "";
            
            Regex reg = new Regex(@"(\[Z:LinkLoop\((?<attributes>[^\)]*?)\)\](?<text>[\s\S]*?)\[/Z:LinkLoop\])", RegexOptions.IgnoreCase | RegexOptions.Compiled);
            foreach (Match m in reg.Matches(template))
            {
                LoopAttribute = m.Groups["attributes"].ToString();
                LoopText = m.Groups["text"].ToString();
                LoopAll = m.Groups[0].Value;
                string LoopValue = "";
                String[] att = LoopAttribute.Split(',');
                // Five attributes are required; otherwise this block becomes an error text and
                // later blocks stay unexpanded.
                if (att.Length != 5)
                {
                    LoopValue = "[Z:LinkLoop]参数不正确";
                    template = template.Replace(LoopAll, LoopValue);
                    break;
                }
                string isShow = null;
                string isIndex = null;
                string isType = null;
                string OrderBy = null;

                int size = Convert.ToInt32(att[0]);
                // The three filters are lowered, so Logo and TRUE work like logo and true.
                isType = att[1].ToLower();
                isShow= att[2].ToLower();
                isIndex = att[3].ToLower();
                OrderBy = att[4];
                if (isShow == null) isShow = "both";
                if (isIndex == null) isIndex = "both";
                if (isType == null) isType = "both";

                string Sql = "";
                string SqlCount = "SELECT * FROM FriendLink Where LinkID is not null";

               
                if (size == 0)
                    Sql += "SELECT * FROM FriendLink Where LinkID is not null";
                else
                    Sql += "SELECT Top " + size + "  * FROM FriendLink  Where LinkID is not null";

                switch (isShow)
                {
                    case "true":
                        Sql += " And Display=True";
                        SqlCount += " And Display=True";
                        break;
                    case "false":
                        Sql += "  And Display=False";
                        SqlCount += " And Display=False";
                        break;
                }
                switch (isIndex)
                {
                    case "true":
                        Sql += " And isIndex=True ";
                        SqlCount += " And isIndex=True ";
                        break;
                    case "false":
                        Sql += " And isIndex=False ";
                        SqlCount += " And isIndex=False ";
                        break;
                }
                switch (isType)
                {
                    case "text":
                        Sql += " And linktype=0 ";
                        SqlCount += " And linktype=0 ";
                        break;
                    case "logo":
                        Sql += " And linktype=1 ";
                        SqlCount += " And linktype=1 ";
                        break;
                }

                // Unlike the article, product and order loops there is no default sort; the text
                // is appended only when given.
                if (!string.IsNullOrEmpty(OrderBy)) Sql = Sql + " order by " + OrderBy;

                DataTable dt = DBFun.dataTable(SqlCount);
                int recordCount = dt.Rows.Count;
                int pageSize = size;
                dt = DBFun.dataTable(Sql);
                if (dt != null && dt.Rows.Count > 0)
                {
                    foreach (DataRow dr in dt.Rows)
                    {
                        string newText = LoopText;
                        newText = Replace(newText, @"\[Z:Link_Name\]", dr["LinkName"].ToString());
                        newText = Replace(newText, @"\[Z:Link_Year\]", DateTime.Parse(dr["AddTime"].ToString()).Year.ToString());
                        newText = Replace(newText, @"\[Z:Link_Month\]", DateTime.Parse(dr["AddTime"].ToString()).Month.ToString());
                        newText = Replace(newText, @"\[Z:Link_Day\]", DateTime.Parse(dr["AddTime"].ToString()).Day.ToString());
                        newText = Replace(newText, @"\[Z:Link_AddTime\]", dr["AddTime"].ToString());                 
                        // isIndex must be a non-null boolean; it shows as one of two fixed labels.
                        if ((Boolean)dr["isIndex"] == true)
                            newText = Replace(newText, @"\[Z:Link_isIndex\]", "首页显示");
                        else
                            newText = Replace(newText, @"\[Z:Link_isIndex\]", "首页不显示");
                        // Link URL, logo and intro are inserted as stored.
                        newText = Replace(newText, @"\[Z:Link_Url\]", dr["LinkUrl"].ToString());
                        newText = Replace(newText, @"\[Z:Link_LogoUrl\]", dr["LinkLogo"].ToString());
                        newText = Replace(newText, @"\[Z:Link_UserName\]", dr["AddUserName"].ToString());
                        newText = Replace(newText, @"\[Z:Link_Intro\]", dr["LinkIntro"].ToString());


                        LoopValue = LoopValue + newText;
                    }
                }
                else
                {
                    LoopValue = "暂时没有信息";

                }
                template = template.Replace(LoopAll, LoopValue);
            }
            #endregion
            return template;
        }
        /// <summary>
        /// Paged version of FriendLinkLoop with the same five attributes and FriendLinks or
        /// FriendLinks.aspx as pager base. Without an orderBy the skip subquery and the page query
        /// have no order clause, so which rows are skipped is up to the database. An empty page
        /// shows the generated SQL text instead of the usual no-data text.
        /// </summary>
        private string FriendLinkLoopPage(string template)
        {
            #region 友情链接列表 LinkLoop
            string LoopAttribute = "";
            string LoopText = "";
            string LoopAll = "";
            string LinkUrl;
            if (isHtml == "1")
                LinkUrl = "FriendLinks";
            else
                LinkUrl = "FriendLinks.aspx";
            Regex reg = new Regex(@"(\[Z:LinkLoopPage\((?<attributes>[^\)]*?)\)\](?<text>[\s\S]*?)\[/Z:LinkLoopPage\])", RegexOptions.IgnoreCase | RegexOptions.Compiled);
            foreach (Match m in reg.Matches(template))
            {
                LoopAttribute = m.Groups["attributes"].ToString();
                LoopText = m.Groups["text"].ToString();
                LoopAll = m.Groups[0].Value;
                string LoopValue = "";
                String[] att = LoopAttribute.Split(',');
                // Five attributes are required; otherwise this block becomes an error text and
                // processing of later blocks stops.
                if (att.Length != 5)
                {
                    LoopValue = "[Z:LinkLoopPage]参数不正确";
                    template = template.Replace(LoopAll, LoopValue);
                    break;
                }
                string isShow = null;
                string isIndex = null;
                string isType = null;
                string OrderBy = null;

                int size = Convert.ToInt32(att[0]);
                isType = att[1].ToLower();

                isShow = att[2].ToLower();
                isIndex = att[3].ToLower();
                OrderBy = att[4];
                if (isShow == null) isShow = "both";
                if (isIndex == null) isIndex = "both";
                if (isType == null) isIndex = "type";

                string Sql = "";
                string SqlCount = "SELECT * FROM FriendLink Where LinkID is not null";
                // With pageIndex 2 and size 8 the subquery skips the first 8 LinkIDs under the
                // same filters.
                string SqlCount1 = " And LinkID not in(select top " + (pageIndex - 1) * size + " LinkID From FriendLink Where LinkID is not null ";



                if (size == 0)
                    Sql += "SELECT * FROM FriendLink Where LinkID is not null";
                else
                    Sql += "SELECT Top " + size + "  * FROM FriendLink  Where LinkID is not null";

                switch (isShow)
                {
                    case "true":
                        Sql += " And Display=True";
                        SqlCount += " And Display=True";
                        SqlCount1 += "  And Display=True";
                        break;
                    case "false":
                        Sql += "  And Display=False";
                        SqlCount += " And Display=False";
                        SqlCount1 += " And Display=False";
                        break;
                }
                switch (isIndex)
                {
                    case "true":
                        Sql += " And isIndex=True ";
                        SqlCount += " And isIndex=True ";
                        SqlCount1 += " And isIndex=True ";
                        break;
                    case "false":
                        Sql += " And isIndex=False ";
                        SqlCount += " And isIndex=False ";
                        SqlCount1 += " And isIndex=False ";
                        break;
                }
                switch (isType)
                {
                    case "text":
                        Sql += " And linktype=0 ";
                        SqlCount += " And linktype=0 ";
                       SqlCount1 += " And linktype=0 ";
                        break;
                    case "logo":
                        Sql += " And linktype=1 ";
                        SqlCount += " And linktype=1 ";
                        SqlCount1 += " And linktype=1 ";
                        break;
                }
                if (!string.IsNullOrEmpty(OrderBy))
                    SqlCount1 = SqlCount1 + " order by " + OrderBy;
                // The skip clause is added only beyond page 1 with a nonzero size.
                if (size != 0 && pageIndex!=1)
                   Sql = Sql + SqlCount1 + ")";
                if (!string.IsNullOrEmpty(OrderBy)) Sql = Sql + " order by " + OrderBy;








                // The count query carries the same filters without Top or skip, so its row count
                // is the total number of matching links.
                DataTable dt = DBFun.dataTable(SqlCount);
                int recordCount = dt.Rows.Count;
                int pageSize = size;
                dt = DBFun.dataTable(Sql);
                if (dt != null && dt.Rows.Count > 0)
                {
                    foreach (DataRow dr in dt.Rows)
                    {
                        string newText = LoopText;
                        newText = Replace(newText, @"\[Z:Link_Name\]", dr["LinkName"].ToString());
                        newText = Replace(newText, @"\[Z:Link_Year\]", DateTime.Parse(dr["AddTime"].ToString()).Year.ToString());
                        newText = Replace(newText, @"\[Z:Link_Month\]", DateTime.Parse(dr["AddTime"].ToString()).Month.ToString());
                        newText = Replace(newText, @"\[Z:Link_Day\]", DateTime.Parse(dr["AddTime"].ToString()).Day.ToString());
                        newText = Replace(newText, @"\[Z:Link_AddTime\]", dr["AddTime"].ToString());
                        if ((Boolean)dr["isIndex"] == true)
                            newText = Replace(newText, @"\[Z:Link_isIndex\]", "首页显示");
                        else
                            newText = Replace(newText, @"\[Z:Link_isIndex\]", "首页不显示");
                        newText = Replace(newText, @"\[Z:Link_Url\]", dr["LinkUrl"].ToString());
                        newText = Replace(newText, @"\[Z:Link_LogoUrl\]", dr["LinkLogo"].ToString());
                        newText = Replace(newText, @"\[Z:Link_UserName\]", dr["AddUserName"].ToString());
                        newText = Replace(newText, @"\[Z:Link_Intro\]", dr["LinkIntro"].ToString());


                        LoopValue = LoopValue + newText;
                    }
                }
                else
                {
                    LoopValue = "SQL语句:" + Sql + " 查询结果为0";

                }
                
                template = template.Replace(LoopAll, LoopValue);

                int pageCount;
                // Ceiling division: 17 links at 8 per page give 17 % 8 = 1, so 2 + 1 = 3 pages;
                // zero rows still give one page.
                if (pageSize == 0)
                    pageCount = 1;
                else
                    pageCount = (recordCount % pageSize == 0) ? recordCount / pageSize : recordCount / pageSize + 1;
                if (pageCount == 0)
                    pageCount = 1;

                // The first paged block fills the pager tags with links such as
                // FriendLinks_2.<HtmlName> or FriendLinks.aspx?&page=2.
                template = PageListTag(template, pageSize, pageCount, recordCount, LinkUrl);
            }
            #endregion
            return template;
        }
        #endregion

    
    
}
}
