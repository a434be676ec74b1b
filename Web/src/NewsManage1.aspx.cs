/*
 * Admin list for the articles in one channel. The ChannelID field is read from the query string
 * when the page object is created, and every redirect and result page carries it forward. On first
 * load the page checks the channel, builds a filter from the ClassID, Type and Key query values,
 * applies it to the channel's articles and binds a list of 9 per page. Row commands and the Button
 * handlers route to isChecked, noChecked and Recycle, which log the result and show a result page.
 * Search and category changes redirect with new query values, so the filter is rebuilt on a GET.
 */
using System;
    using System.Data;
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.SessionState;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.HtmlControls;
public partial class Admin_News_NewsManage1 : Page
{
    /// <summary>
    /// This field initializer runs during page construction, before Page_Load, reading the current
    /// request through HttpContext.Current.
    /// </summary>
    public int ChannelID = Z_Common.Inc.Cint32(HttpContext.Current.Request.QueryString["ChannelID"]);

    protected void Page_Load(object sender, EventArgs e)
    {
        //检测用户是否登陆
        Z_BLL.Admin.islogin(1);
        if (!this.IsPostBack)
        {
            //移除该文件所有Cache
            Z_Common.Inc.nocache();
            // The second argument is 1 here; ProductAdd passes 3 for its channel check.
            if (!Z_BLL.Channel.CheckChannel(ChannelID,1)) Z_Common.page.ShowErr("你在访问新闻系统出现了以下错误", "<li>该频道不存在</li><li>你输入了错误的频道ID</li><li>请不要手动修改各项参数</li>");
            
            eTitle.Text = "新闻管理";

            //分级检索和分类检索拼接SQL条件
            sKey = Request.QueryString["Key"];
            string sType = Request.QueryString["Type"];
            // The "1=1 " base lets every added condition start with "And". For example, ClassID=4,
            // Type=1 and Key=abc give "1=1  And ClassID=4 And Title Like '%abc%' " and sPage
            // "&ClassID=4&Type=1&Key=abc".
            sWhere = "1=1 ";
            int ClassID = Z_Common.Inc.Cint32(Request.QueryString["ClassID"]);
            if (ClassID != 0)
            {
                sWhere +=  " And ClassID=" + ClassID;
                // sPage is assigned here and appended to below, so the class part comes first. If
                // no ClassID is given, sPage starts null, which string concatenation treats as
                // empty.
                sPage = "&ClassID=" + ClassID;
            }
            if (!string.IsNullOrEmpty(sKey))
            {
                // A Key without a Type gets an error page instead of a filter.
                if (string.IsNullOrEmpty(sType)) Z_Common.page.ShowErr("你在搜索文章时出现了以下错误", "<li>请选择搜索类型</li>");
                else
                {
                    sPage += "&Type=" + Server.UrlEncode(sType) + "&Key=" + Server.UrlEncode(sKey);
                    // Doubling single quotes keeps the keyword inside the quoted Like pattern. For
                    // example, O'Neil becomes O''Neil.
                    string sSafeKey = sKey.Replace("'", "''");
                    // A Type outside "1" to "5" adds no condition, but Type and Key still go into
                    // sPage.
                    switch (sType)
                    {
                        case "1":
                            sWhere += " And Title Like '%" + sSafeKey + "%' ";
                            break;
                        case "2":
                            sWhere += " And Intro Like '%" + sSafeKey + "%' ";
                            break;
                        case "3":
                            sWhere += " And Author Like '%" + sSafeKey + "%' ";
                            break;
                        case "4":
                            sWhere += " And Content Like '%" + sSafeKey + "%' ";
                            break;
                        case "5":
                            sWhere += " And CopyFrom Like '%" + sSafeKey + "%' ";
                            break;
                    }
                }
                
            }
            //绑定下拉搜索列表
            Z_BLL.SystemClass.GetCategories(DropDownList3, 0,ChannelID);
            Z_BLL.SystemClass.GetCategories(DropDownList1, 0,ChannelID);
            // SelectedValue throws unless ClassID's string matches an item that GetCategories
            // added; with no ClassID the value is "0".
            DropDownList3.SelectedValue = ClassID.ToString();           
            //绑定文章列表
            DataTable dt = Z_BLL.Article.allNews(ChannelID);           
            // The whole channel table is fetched, then handed to TableSearch together with sWhere.
            dt = Z_Common.Inc.TableSearch(dt, sWhere, 0, "");
            PagedDataSource objPds = new PagedDataSource();
            objPds.DataSource = dt.DefaultView;
            objPds.AllowPaging = true;
            objPds.PageSize = 9;
            int CurrentPage;
            if (!int.TryParse(Request.QueryString["page"], out CurrentPage))
                CurrentPage = 1;
            objPds.CurrentPageIndex = CurrentPage - 1;
            NewsList.DataSource = objPds;
            NewsList.DataBind();
            // Appending sPage to the paging links keeps the class and keyword filter when moving
            // between pages.
            pagelist.Text = Z_Common.page.showpagelist("NewsManage.aspx?ChannelID=" + ChannelID + sPage, objPds.PageCount, CurrentPage, 3);
        }
    }

    /// <summary>
    /// This runs once per row. Data rows get the class name from one oneClass lookup each, and the
    /// review button is set to the opposite of the row's current state.
    /// </summary>
    protected void NewsList_dataBind(Object sender, DataListItemEventArgs e)
    {
        if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
        {
            Label eClassName = (Label)e.Item.FindControl("eClassName");
            System.Data.DataRow SRow = Z_BLL.SystemClass.oneClass((int)DataBinder.Eval(e.Item.DataItem, "classid"));
            if (SRow == null)
                eClassName.Text = "<font color=red>【该分类已被删除】</font>";
            else
                eClassName.Text = SRow["classname"].ToString();
            LinkButton LinkButton1 = (LinkButton)e.Item.FindControl("LinkButton1");
            // The cast requires ischecked to be a non-null boolean column; DBNull throws
            // InvalidCastException.
            if ((bool)DataBinder.Eval(e.Item.DataItem, "ischecked"))
            {
                // The CommandName set here is what NewsList_ItemCommand switches on, so a checked
                // article offers unchecking and an unchecked one offers checking.
                LinkButton1.CommandName = "取消审核";
                LinkButton1.Text = "取消审核";
            }
            else
            {
                LinkButton1.CommandName = "审核";
                LinkButton1.Text = "审　　核";
            }
        }
    }

    //命令处理
    protected void NewsList_ItemCommand(object source, DataListCommandEventArgs e)
    {
        switch (e.CommandName)
        {
            case "审核":
                isChecked(e.CommandArgument.ToString());
                break;
            case "取消审核":
                noChecked(e.CommandArgument.ToString());
                break;
            case "删除":
                Recycle(e.CommandArgument.ToString());
                break;
            case "编辑":
                Response.Redirect("NewsAdd.aspx?Action=Edit&ChannelID=" + ChannelID + "&id=" + e.CommandArgument);
                Response.End();
                break;

        }
    }

    //审核命令
    protected void Button3_Click(object sender, EventArgs e)
    {
        // As in Button2 and Button4, several ticked delid boxes arrive as one comma-joined string.
        if (Request.Form["delid"] == null)
            Z_Common.js.alerthistory("请选者需要审核的文章");
        else
            isChecked(Request.Form["delid"]);
    }

    //取消审核命令
    protected void Button2_Click(object sender, EventArgs e)
    {
        if (Request.Form["delid"] == null)
            Z_Common.js.alerthistory("请选者需要取消审核的文章");
        else
            noChecked(Request.Form["delid"]);
    }

    //回收站命令
    protected void Button4_Click(object sender, EventArgs e)
    {
        if (Request.Form["delid"] == null)
            Z_Common.js.alerthistory("请选者需要放入回收站的文章");
        else
            Recycle(Request.Form["delid"]);

    }

    //放入回收站
    protected void Recycle(string id)
    {
        if (id == null)
        {
            Z_BLL.Log.insertLog("删除文章出错，没有选者需要删除的帖子", 2);
            Z_Common.page.ShowErr("你在删除新闻时出现了以下错误", "<li>请至少选者一个需要删除的文章</li>");
        }
        // id may be a single ID or a comma list; it is passed whole to isRecycle and into the log
        // text.
        if (Z_BLL.Article.isRecycle(id))
        {
            Z_BLL.Log.insertLog("将ID为" + id + "的文章放入回收站成功", 1);
            Z_Common.page.ShowRight("删除文章成功", "<li>你已经成功删除所选文章</li><li>所选文章已经放入了回收站</li>", "NewsManage.aspx?ChannelID=" + ChannelID);
        }
        else
        {
            Z_BLL.Log.insertLog("删除文章未知错误", 2);
            Z_Common.page.ShowErr("你在删除文章时出现了一下错误", "<li>请选者删除的帖子</li><li>如有其他一问请咨询管理员</li>");
        }
    }

    //审核文章
    protected void isChecked(string id)
    {
        if (id == null)
        {
            Z_BLL.Log.insertLog("审核文章出错，没有选者需要审核的文章", 2);
            Z_Common.page.ShowErr("你在审核文章出现了一下错误", "<li>请选者需要审核的文章</li>");
        }
        if (Z_BLL.Article.isChecked(id))
        {
            Z_BLL.Log.insertLog("审核ID:" + id + "的文章成功", 1);
            Z_Common.page.ShowRight("审核文章成功", "<li>你已成功审核了所选文章</li>", "NewsManage.aspx?ChannelID=" + ChannelID);
        }
        else
        {
            Z_BLL.Log.insertLog("审核文章出现未知错误", 2);
            Z_Common.page.ShowErr("审核文章出现以下错误", "<li>未知错误，请联系管理员</li>");
        }
    }

    /// <summary>
    /// Mirrors isChecked: it reverts the review state, logs with level 1 on success or 2 on
    /// failure, and returns to the channel list.
    /// </summary>
    protected void noChecked(string id)
    {
        if (id == null)
        {
            Z_BLL.Log.insertLog("取消审核文章出错，没有选者需要取消审核的文章", 2);
            Z_Common.page.ShowErr("你在取消审核文章出现了一下错误", "<li>请选者需要取消审核的文章</li>");
        }
        if (Z_BLL.Article.noChecked(id))
        {
            Z_BLL.Log.insertLog("取消审核ID:" + id + "的文章成功", 1);
            Z_Common.page.ShowRight("取消审核文章成功", "<li>你已成功取消审核了所选文章</li>", "NewsManage.aspx?ChannelID=" + ChannelID);
        }
        else
        {
            Z_BLL.Log.insertLog("取消审核文章出现未知错误", 2);
            Z_Common.page.ShowErr("取消审核文章出现以下错误", "<li>未知错误，请联系管理员</li>");
        }
    }
    /// <summary>
    /// These are filled in Page_Load on first load only.
    /// </summary>
    protected string sWhere;
    protected string sPage;
    protected string sKey;

   

    /// <summary>
    /// 分类检索
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void DropDownList3_SelectedIndexChanged(object sender, EventArgs e)
    {
        // Only ChannelID and ClassID are carried over, so choosing a category drops any keyword
        // search.
        Response.Redirect("NewsManage.aspx?ChannelID=" + ChannelID + "&SType=Class&ClassID=" + DropDownList3.SelectedValue);
        Response.End();
    }

    /// <summary>
    /// 分级搜索
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void Button1_Click(object sender, EventArgs e)
    {
        if (string.IsNullOrEmpty(Key.Text)) Z_Common.page.ShowErr("你在搜索文章的时候出现了以下错误", "<li>请输入搜索关键字</li>");
        else
        {
            // An empty DropDownList1 value leaves ClassID out of the URL, so the search covers
            // every class in the channel.
            if (string.IsNullOrEmpty(DropDownList1.SelectedValue))
            {
                Response.Redirect("NewsManage.aspx?ChannelID=" + ChannelID + "&Type=" + DropDownList2.SelectedValue + "&Key=" + Server.UrlEncode(Key.Text));
                Response.End();
            }
            else
            {
                Response.Redirect("NewsManage.aspx?ChannelID=" + ChannelID + "&ClassID=" + DropDownList1.SelectedValue + "&Type=" + DropDownList2.SelectedValue + "&Key=" + Server.UrlEncode(Key.Text));
                Response.End();
            }
        }
    }

}
