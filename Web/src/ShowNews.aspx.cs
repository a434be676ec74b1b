/*
 * Shows one article read-only to an admin and offers three actions: toggle its checked state,
 * remove it (to the recycle bin, or for good if already there) and open the edit form. Page_Load
 * loads the row by the ID query value and sets the captions of Button1 and Button3 from the
 * isChecked and isDel flags. The click handlers read those captions to decide which operation to
 * run, so the captions carry the article's state into the postback. Each handler reads the id from
 * the query string again.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using Z_BLL;
using Z_Common;
public partial class Admin_News_ShowNews : System.Web.UI.Page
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
            // An id of 0 is treated as missing.
            int ShowNewsId = Z_Common.Inc.Cint32(Request.QueryString["ID"]);
            if (ShowNewsId == 0)
                page.ShowErr("你在查看文章时出现了以下错误", "<li>参数错误</li><li>请不要手动修改各项参数</li>");
            DataRow dr = Z_BLL.Article.oneNews(ShowNewsId);
            if (dr == null)
                page.ShowErr("你在查看文章时出现了以下错误", "<li>该文章可能已被彻底删除</li><li>参数错误,请不要手动修改各项参数</li>");
            title.Text = dr["title"].ToString();
            subtitle.Text = dr["subtitle"].ToString();
            intro.Text = dr["intro"].ToString();
            author.Text = dr["author"].ToString();
            copyfrom.Text = dr["copyfrom"].ToString();
            addtime.Text = dr["addtime"].ToString();
            content.Text = dr["content"].ToString();
            // Each set flag appends its label and a comma, so pinned plus recommended reads as
            // pinned, recommended, in that fixed order.
            if ((bool)dr["ontop"])
                other.Text += "置顶，";
            if ((bool)dr["elite"])
                other.Text += "推荐，";
            if ((bool)dr["isIndex"])
                other.Text += "首页显示，";
            // Adds a client-side onload call to DrawImage with the arguments 400 and 200.
            newsImage.Attributes.Add("OnLoad", "DrawImage(this,400,200)");
            // An empty stored path falls back to the nopic.gif placeholder.
            if (dr["defaultpicurl"].ToString() == string.Empty)
            {
                newsImage.ImageUrl = "../images/nopic.gif";
            }
            else
            {
                newsImage.ImageUrl = dr["defaultpicurl"].ToString();
            }
            // The caption names the opposite of the current state, so a checked article offers to
            // cancel checking.
            if ((bool)dr["isChecked"])
            {
                Button1.Text = "取消审核";
            }
            else
            {
                Button1.Text = "审核";
            }
            // An article already in the bin (isDel true) can only be deleted permanently;
            // otherwise it is moved to the bin.
            if ((bool)dr["isDel"])
                Button3.Text = "彻底删除";
            else
                Button3.Text = "放入回收站";
        }
    }
    protected void Button1_Click(object sender, EventArgs e)
    {
        int ShowNewsId = Z_Common.Inc.Cint32(Request.QueryString["ID"]);
        if (ShowNewsId == 0)
            page.ShowErr("你在审核文章时出现了以下错误", "<li>参数错误</li><li>请选者需要审核的文章</li>");
        // The action comes from the caption Page_Load set on the first request, not from the
        // database.
        if (Button1.Text == "审核")
        {
            if (Z_BLL.Article.isChecked(ShowNewsId.ToString()))
            {
                Log.insertLog("审核ID为：" + ShowNewsId + "文章成功", 1);
                page.ShowRight("成功审核了文章", "<li>你已经成功审核了该篇文章</li>", "NewsManage.aspx?ChannelID=" + ChannelID);
            }
            else
                page.ShowErr("审核文章出错", "<li>该文章可能已被删除</li><li>请不要手动修改各项参数</li>");
        }
        if (Button1.Text == "取消审核")
        {
            if (Z_BLL.Article.noChecked(ShowNewsId.ToString()))
            {
                Log.insertLog("取消审核ID为" + ShowNewsId + "的文章成功", 1);
                page.ShowRight("取消审核了文章成功", "<li>你已经取消审核了该篇文章</li>", "NewsManage.aspx?ChannelID=" + ChannelID);
            }
            else
                page.ShowErr("取消审核文章出错", "<li>该文章可能已被删除</li><li>请不要手动修改各项参数</li>");
        }
    }
    protected void Button3_Click(object sender, EventArgs e)
    {
        int ShowNewsId = Z_Common.Inc.Cint32(Request.QueryString["ID"]);
        if (ShowNewsId == 0)
            page.ShowErr("你在删除文章时出现了以下错误", "<li>参数错误</li><li>请选者需要删除的文章</li>");
        if (Button3.Text == "彻底删除")
        {
            if (Z_BLL.Article.isdel(ShowNewsId.ToString()))
            {
                Log.insertLog("成功彻底删除ID为" + ShowNewsId + "的文章", 1);
                page.ShowRight("成功删除文章", "<li>你已彻底删除该文</li>", "NewsManage.aspx?ChannelID=" + ChannelID);
            }
            else
                page.ShowErr("删除文章出错", "<li>该文可能已被删除</li><li>请不要手动修改各项参数</li>");
        }
        if (Button3.Text == "放入回收站")
        {
            if (Z_BLL.Article.isRecycle(ShowNewsId.ToString()))
            {
                Log.insertLog("将ID为" + ShowNewsId + "文章的文章放入回收站", 1);
                // After a move to the bin, the follow-up page is the recycle list rather than the
                // manage list.
                page.ShowRight("成功删除文章", "<li>你已将该文章放入回收站</li>", "Recycle.aspx?ChannelID=" + ChannelID);
            }
            else
                page.ShowErr("删除文章出错", "<li>该文可能已被删除</li><li>请不要手动修改各项参数</li>");
        }
    }
    protected void Button2_Click(object sender, EventArgs e)
    {
        int id = Z_Common.Inc.Cint32(Request.QueryString["ID"]);
        if (id == 0)
            page.ShowErr("你在编辑文章时出现了以下错误", "<li>参数错误</li><li>请选者需要编辑的文章</li>");
        // Sends ID in upper case while NewsAdd reads id; query string lookups in ASP.NET ignore
        // case, so both match.
        Response.Redirect("NewsAdd.aspx?Action=Edit&ChannelID=" + ChannelID + "&ID=" + id);
        Response.End();
    }
}
