/*
 * Lists the articles in a channel's recycle bin, ten per page, and lets an admin view, edit,
 * restore or permanently delete them. Page_Load binds Article.recycleList through a
 * PagedDataSource, taking the page number from the query string. Row commands and the two bulk
 * buttons pass id text to delnews or Article.ReNews. Both first normalise that comma-separated
 * text through IdList, which rejects the whole batch if any part is not an integer.
 */
using System;
using System.Data;
using System.Globalization;
using System.Web;
using System.Web.UI.WebControls;
using Z_BLL;
using Z_Common;
public partial class Admin_News_Recycle : System.Web.UI.Page
{
    public int ChannelID = Z_Common.Inc.Cint32(HttpContext.Current.Request.QueryString["ChannelID"]);
    protected void Page_Load(object sender, EventArgs e)
    {
        Admin.islogin(1);
        if (!IsPostBack)
        {
            Inc.nocache();
            if (!Channel.CheckChannel(ChannelID, 1))
                page.ShowErr("你在访问新闻系统出现了以下错误", "<li>该频道不存在</li><li>你输入了错误的频道ID</li><li>请不要手动修改各项参数</li>");
            DataTable dt = Z_BLL.Article.recycleList(ChannelID);
            PagedDataSource pds = new PagedDataSource();
            pds.DataSource = dt.DefaultView;
            pds.AllowPaging = true;
            pds.PageSize = 10;
            int CurrentPage;
            // A missing or non-numeric page value falls back to page 1. The one-based number
            // becomes PagedDataSource's zero-based index, so page=3 shows rows 21 to 30.
            if (!int.TryParse(Request.QueryString["page"], out CurrentPage))
                CurrentPage = 1;
            pds.CurrentPageIndex = CurrentPage - 1;
            NewsList.DataSource = pds;
            NewsList.DataBind();
            // PageCount comes from the row count and PageSize; for example, 25 rows give 3 pages.
            pagelist.Text = page.showpagelist("Recycle.aspx?ChannelID=" + ChannelID, pds.PageCount, CurrentPage, 3);
        }
    }
    protected void NewsList_dataBind(object sender, DataListItemEventArgs e)
    {
        // Only data rows have the controls and a DataItem; header, footer and separator items are
        // skipped.
        if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
        {
            System.Web.UI.WebControls.Label eClassName = (System.Web.UI.WebControls.Label)e.Item.FindControl("eClassName");
            LinkButton del = (LinkButton)e.Item.FindControl("LinkButton3");
            // The browser confirm runs before the postback, and returning false cancels the delete
            // when the user declines.
            del.Attributes.Add("onclick", "if(!confirm('确定要彻底删除选中的新闻信息吗？一旦删除将不能恢复！')){return false;}");
            // Each row looks up its category by classid, which must be an int column; a null row
            // means the category is gone, so a red marker replaces the name.
            DataRow drClass = SystemClass.oneClass((int)System.Web.UI.DataBinder.Eval(e.Item.DataItem,"classid"));
            if(drClass==null)
                eClassName.Text="<font color=red>【该分类已被删除】</font>";
            else
                eClassName.Text=drClass["classname"].ToString();
        }
    }

    /// <summary>
    /// The command names are the captions for view, edit and permanent delete, CommandArgument
    /// carries the article id, and any other command is ignored.
    /// </summary>
    protected void NewsList_ItemCommand(object source, DataListCommandEventArgs e)
    {
        switch (e.CommandName)
        {
            case "查看":
                Response.Redirect("ShowNews.aspx?ChannelID=" + ChannelID + "&ID=" + e.CommandArgument);
                Response.End();
                break;
            case "编辑":
                Response.Redirect("NewsAdd.aspx?Action=Edit&ChannelID=" + ChannelID + "&id=" + e.CommandArgument);
                Response.End();
                break;
            case "彻底删除":
                delnews(e.CommandArgument.ToString());
                break;
        }
    }
    protected void Button4_Click(object sender, EventArgs e)
    {
        // delid is the checkbox field; when several are ticked, ASP.NET joins their values with
        // commas, and IdList later splits them.
        if (Request.Form["delid"] == null)
            js.alerthistory("请选者需要删除的文章");
        else
            delnews(Request.Form["delid"]);
    }
    protected void Button5_Click(object sender, EventArgs e)
    {
        if (Request.Form["delid"] == null)
            js.alerthistory("请选者需要还原的文章");
        else
        {
            // Restore sends the whole normalised list to ReNews in a single call.
            string ids = IdList(Request.Form["delid"]);
            if (ids == null)
            {
                js.alerthistory("请选者需要还原的文章");
                return;
            }
            if (Z_BLL.Article.ReNews(ids))
            {
                Log.insertLog("还原ID为" + ids + "文章成功", 1);
                page.ShowRight("还原文章成功", "<li>你已成功的还原了所选文章</li>", "Recycle.aspx?ChannelID=" + ChannelID);
            }
            else
            {
                Log.insertLog("还原ID为" + ids + "文章失败", 2);
                page.ShowErr("还原文章出错", "<li>你在还原文章的时候出现了错误</li>");
            }
        }
    }
    /// <summary>
    /// Splits on commas, trims each part, parses it as an invariant-culture integer and rejoins the
    /// parts. For example, " 4, 12,7" becomes "4,12,7", while "4,x" or "4,,7" returns null, and so
    /// does null input. Since every part is rewritten from an int, the result holds only digits,
    /// minus signs and commas.
    /// </summary>
    private static string IdList(string ids)
    {
        if (ids == null)
            return null;
        string[] parts = ids.Split(',');
        for (int i = 0; i < parts.Length; i++)
        {
            int n;
            if (!int.TryParse(parts[i].Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out n))
                return null;
            parts[i] = n.ToString(CultureInfo.InvariantCulture);
        }
        return string.Join(",", parts);
    }

    protected void delnews(string id)
    {
        // The raw text is replaced by its normalised form before it reaches isdel or the log.
        id = IdList(id);
        if (id == null)
        {
            page.ShowErr("你在删除文章的时候出现了一下错误", "<li>请选者需要彻底删除的文章</li>");
            return;
        }
        if (Z_BLL.Article.isdel(id))
        {
            Log.insertLog("彻底删除文章" + id + "成功", 1);
            page.ShowRight("删除成功", "<li>你已成功删除所选文章</li>", "Recycle.aspx?ChannelID=" + ChannelID);
        }
        else
        {
            Log.insertLog("彻底删除文章错误", 2);
            page.ShowErr("你在删除文章的时候出现了以下错误", "<li>请选者需要彻底删除的文章</li><li>确保该文章存在</li>");
        }
    }
}
