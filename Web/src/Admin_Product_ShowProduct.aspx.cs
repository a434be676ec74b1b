/*
 * Shows one product's details to a logged-in admin and offers three actions on it: toggle its
 * checked state, move it to the recycle bin or delete it for good, and open it for editing.
 * Page_Load fills the labels from the row returned by Z_BLL.Product.oneProduct, on the first
 * request only, and sets the captions of the two action buttons from the row's flags. On postback
 * the click handlers read those captions back to decide which business call to make, so each
 * caption and the string its handler compares against must stay identical. Each handler reads the
 * product ID from the query string again.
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
using Z_Common;

public partial class Admin_Product_ShowProduct : System.Web.UI.Page
{
    /// <summary>
    /// A missing or non-numeric ChannelID becomes 0 and then fails the channel check below.
    /// </summary>
    public int ChannelID = Z_Common.Inc.Cint32(HttpContext.Current.Request.QueryString["ChannelID"]);
    protected void Page_Load(object sender, EventArgs e)
    {
        Admin.islogin(1);
        // Filling happens only on the first request; on postback the labels and button captions
        // come back from view state, and the click handlers depend on that.
        if (!IsPostBack)
        {
            Inc.nocache();
            if (!Channel.CheckChannel(ChannelID, 3))
                page.ShowErr("你在访问新闻系统出现了以下错误", "<li>该频道不存在</li><li>你输入了错误的频道ID</li><li>请不要手动修改各项参数</li>");          
            // A missing, empty or non-numeric ID converts to 0, which is treated as a parameter error.
            int ID = Z_Common.Inc.Cint32(Request.QueryString["ID"]);
            if (ID == 0)
                page.ShowErr("你在查看产品时出现了以下错误", "<li>参数错误</li><li>请不要手动修改各项参数</li>");
            DataRow dr = Z_BLL.Product.oneProduct(ID);
            if (dr == null)
                page.ShowErr("你在查看产品时出现了以下错误", "<li>该产品可能已被彻底删除</li><li>参数错误,请不要手动修改各项参数</li>");
            productname.Text = dr["productname"].ToString();
            productno.Text = dr["productno"].ToString();
            intro.Text = dr["intro"].ToString();
            units.Text = dr["units"].ToString();
            price.Text = dr["price"].ToString();
            addtime.Text = dr["addtime"].ToString();
            content.Text = dr["content"].ToString();
            // Each set flag appends its word with a trailing comma. For example, ontop true, elite
            // false and isIndex true append 置顶，首页显示，. These (bool) casts throw
            // InvalidCastException if a column holds DBNull.
            if ((bool)dr["ontop"])
                other.Text += "置顶，";
            if ((bool)dr["elite"])
                other.Text += "推荐，";
            if ((bool)dr["isIndex"])
                other.Text += "首页显示，";
            productImage.Attributes.Add("OnLoad", "DrawImage(this,400,200)");
            // DBNull.ToString() also returns an empty string, so both an empty and a null picture
            // column get the placeholder image.
            if(dr["defaultpicurl"].ToString()==string.Empty)
            {
                productImage.ImageUrl = "../images/nopic.gif";
            }
            else
            productImage.ImageUrl = dr["defaultpicurl"].ToString();
            // This caption is the state switch that Button1_Click reads: a checked product offers
            // 取消审核, an unchecked one offers 审核.
            if ((bool)dr["isChecked"])
            {
                Button1.Text = "取消审核";
            }
            else
            {
                Button1.Text = "审核";
            }
            // When the row's isDel flag is set, the button offers permanent deletion; otherwise it
            // offers the recycle bin. Button3_Click picks its business call from this caption.
            if ((bool)dr["isDel"])
                Button3.Text = "彻底删除";
            else
                Button3.Text = "放入回收站";
        }
    }
    /// <summary>
    /// The caption set at load, and restored from view state, selects check or uncheck. A caption
    /// matching neither string does nothing.
    /// </summary>
    protected void Button1_Click(object sender, EventArgs e)
    {
        int ID = Z_Common.Inc.Cint32(Request.QueryString["ID"]);
        if (ID == 0)
            page.ShowErr("你在审核产品时出现了以下错误", "<li>参数错误</li><li>请选者需要审核的产品</li>");
        // These are two separate ifs that compare against exact caption strings. Changing a
        // caption in Page_Load without changing it here silently disables the action.
        if (Button1.Text == "审核")
        {
            if (Z_BLL.Product.isChecked(ID.ToString()))
            {
                // In these pages, success log entries pass level 1 and failure entries pass level
                // 2.
                Log.insertLog("审核ID为：" + ID + "产品成功", 1);
                page.ShowRight("成功审核了产品", "<li>你已经成功审核了该产品</li>", "ProductManage.aspx?ChannelID=" + ChannelID);
            }
            else
                page.ShowErr("审核产品出错", "<li>该产品可能已被删除</li><li>请不要手动修改各项参数</li>");
        }
        if (Button1.Text == "取消审核")
        {
            if (Z_BLL.Product.noChecked(ID.ToString()))
            {
                Log.insertLog("取消审核ID为" + ID + "的产品成功", 1);
                page.ShowRight("取消审核产品成功", "<li>你已经取消审核了该产品</li>", "ProductManage.aspx?ChannelID=" + ChannelID);
            }
            else
                page.ShowErr("取消审核产品出错", "<li>该产品可能已被删除</li><li>请不要手动修改各项参数</li>");
        }
    }
    protected void Button3_Click(object sender, EventArgs e)
    {
        int ID = Z_Common.Inc.Cint32(Request.QueryString["ID"]);
        if (ID == 0)
            page.ShowErr("你在删除产品时出现了以下错误", "<li>参数错误</li><li>请选者需要删除的产品</li>");
        // This uses the same caption dispatch as Button1_Click: 彻底删除 calls isDel and 放入回收站 calls
        // isRecycle.
        if (Button3.Text == "彻底删除")
        {
            if (Z_BLL.Product.isDel(ID.ToString()))
            {
                Log.insertLog("成功彻底删除ID为" + ID + "的产品", 1);
                page.ShowRight("成功删除产品", "<li>你已彻底删除该产品</li>", "ProductManage.aspx?ChannelID=" + ChannelID);
            }
            else
                page.ShowErr("删除产品出错", "<li>该产品可能已被删除</li><li>请不要手动修改各项参数</li>");
        }
        if (Button3.Text == "放入回收站")
        {
            if (Z_BLL.Product.isRecycle(ID.ToString()))
            {
                Log.insertLog("将ID为" + ID + "的产品放入回收站", 1);
                page.ShowRight("成功删除产品", "<li>你已将该产品放入回收站</li>", "ProductManage.aspx?ChannelID=" + ChannelID);
            }
            else
                page.ShowErr("删除产品出错", "<li>该产品可能已被删除</li><li>请不要手动修改各项参数</li>");
        }
    }
    protected void Button2_Click(object sender, EventArgs e)
    {
        int ID = Z_Common.Inc.Cint32(Request.QueryString["ID"]);
        if (ID == 0)
            page.ShowErr("你在编辑产品时出现了以下错误", "<li>参数错误</li><li>请选者需要编辑的产品</li>");
        // ChannelID and ID are passed on so that the edit page opens the same product in the same
        // channel.
        Response.Redirect("ProductAdd.aspx?Action=Edit&ChannelID=" + ChannelID + "&ID=" + ID);
        Response.End();
    }
}
