/*
 * Shows one single-page entry read-only to an admin, with options to edit it on Simple.aspx or
 * delete it. The channel and entry IDs are read from the query string when the page object is
 * built. They are checked in Page_Load and reused by both button handlers.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Z_BLL;
using Common = Z_Common;
using BLL = Z_BLL;
public partial class Admin_Simple_ShowSimple : Page
{
    public int ChannelID =Z_Common.Inc.Cint32(HttpContext.Current.Request.QueryString["ChannelID"]);
    /// <summary>
    /// This int field hides the inherited Control.ID string, so this.ID in this class means the
    /// entry ID.
    /// </summary>
    public int ID=Z_Common.Inc.Cint32(HttpContext.Current.Request.QueryString["ID"]);
    protected void Page_Load(object sender, EventArgs e)
    {
        BLL.Admin.islogin(1);
        if (!IsPostBack)
        {
            Common.Inc.nocache();
            //判断是否有这个频道
            if (!BLL.Channel.CheckChannel(ChannelID, 2))
                Common.page.ShowErr("你在访问单页图文出现了以下错误", "<li>该频道不存在</li><li>你输入了错误的频道ID</li><li>请不要手动修改各项参数</li>");
            // An ID of 0 is treated as no entry requested.
            if (this.ID == 0)
            {
                Common.page.ShowErr("你在查看单页图文信息时出现了以下错误", "<li>参数错误</li><li>请不要手动修改各项参数</li>");
            }
            DataRow dr = Simple.oneSimple(this.ID);
            if (dr == null)
                Common.page.ShowErr("你在查看单页图文信息时出现了以下错误", "<li>该单页图文可能已被彻底删除</li><li>参数错误,请不要手动修改各项参数</li>");
            title.Text = dr["title"].ToString();
            eTitle.Text = "查看单页信息：" + dr["title"].ToString();
            content.Text=dr["content"].ToString();
            orderid.Text =dr["classsort"].ToString();
            // The confirm dialog runs in the browser before postback; cancelling returns false, so
            // ImageButton3_Click is not raised.
            ImageButton3.Attributes.Add("onclick", "if(!confirm('确定要彻底删除选中的单页信息吗？一旦删除将不能恢复！')){return false;}");
        }
    }
    protected void Button1_Click(object sender, EventArgs e)
    {
        Response.Redirect("Simple.aspx?Action=Edit&ChannelID=" + ChannelID + "&SimpleID=" + ID);
        Response.End();
    }
    protected void ImageButton3_Click(object sender, EventArgs e)
    {
        if (Simple.delSimple(ID))
        {
            Log.insertLog("成功删除ID为" + ID + "的单页信息", 1);
            Common.page.ShowRight("删除单页信息成功", "<li>你已成功删除所选单页信息</li>", "Simple.aspx?ChannelID=" + ChannelID);
        }
        else
        {
            Log.insertLog("除ID为" + ID + "的单页信息失败",2);
            Common.page.ShowErr("删除单页信息失败", "<li>删除该单页信息出错，请确保该单页信息存在</li>");
        }
    }
}
