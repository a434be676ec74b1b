/*
 * Lists a channel's products ten per page for a logged-in admin. It runs check, uncheck and
 * recycle either on one product from a row link or on several products from the checkboxes posted
 * as delid. Page_Load binds the DataList through a PagedDataSource on the first request only.
 * ProductList_dataBind fills each row's class name and sets its toggle link's command, which
 * ProductList_ItemCommand then dispatches. Every action passes its ID string through IdList before
 * it reaches Z_BLL.Product, and a null result from IdList leads to an error page instead of the
 * business call.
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

public partial class Admin_Product_ProductManage : System.Web.UI.Page
{
    /// <summary>
    /// Read once per page instance from the query string; a missing, empty or non-numeric
    /// ChannelID becomes 0.
    /// </summary>
    public int ChannelID = Z_Common.Inc.Cint32(HttpContext.Current.Request.QueryString["ChannelID"]);
    protected void Page_Load(object sender, EventArgs e)
    {
        Admin.islogin(1);
        if (!IsPostBack)
        {
            Inc.nocache();
            if (!Channel.CheckChannel(ChannelID, 3))
                page.ShowErr("你在访问新闻系统出现了以下错误", "<li>该频道不存在</li><li>你输入了错误的频道ID</li><li>请不要手动修改各项参数</li>");    
            eTitle.Text = "产品管理";
            DataTable dt=Z_BLL.Product.allProduct(ChannelID);
            PagedDataSource pd = new PagedDataSource();
            pd.DataSource = dt.DefaultView;
            pd.AllowPaging = true;
            // With 25 rows, PageCount is 3, and page=3 shows rows 21 to 25.
            pd.PageSize = 10; //PageSize为每页显示记录数
            int cpage;
            // A missing or non-numeric page value shows page 1.
            if (!int.TryParse(Request.QueryString["page"], out cpage))
                cpage = 1;
            // The query string page number is 1-based and CurrentPageIndex is 0-based, so page=3
            // becomes index 2.
            pd.CurrentPageIndex = cpage - 1;
            ProductList.DataSource = pd;
            ProductList.DataBind();
            // The base URL keeps ChannelID, so the generated page links stay within the same
            // channel.
            pagelist.Text = page.showpagelist("ProductManage.aspx?ChannelID=" + ChannelID, pd.PageCount, cpage, 3);
        }

    }

    protected void ProductList_dataBind(object sender, DataListItemEventArgs e)
    {
        // Header, footer and separator items have no data row, so only data items are filled.
        if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
        {
            System.Web.UI.WebControls.Label eClassName = (System.Web.UI.WebControls.Label)e.Item.FindControl("eClassName");
            // This runs one class lookup per listed row. The classid column must unbox to int. A
            // class that no longer exists shows a red marker instead of a name.
            DataRow dr = SystemClass.oneClass((int)DataBinder.Eval(e.Item.DataItem, "classid"));
            if (dr == null)
                eClassName.Text = "<font color=red>【该分类已被删除】</font>";
            else
                eClassName.Text = dr["classname"].ToString();
            LinkButton LinkButton1 =(LinkButton) e.Item.FindControl("LinkButton1");
            // The link's CommandName is what ProductList_ItemCommand matches. The unchecked
            // caption contains full-width spaces, so it differs from its CommandName 审核, and the
            // two must not be interchanged.
            if ((bool)DataBinder.Eval(e.Item.DataItem, "ischecked"))
            {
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
    /// <summary>
    /// e.CommandArgument is forwarded as the product ID string. The check, uncheck and recycle
    /// commands go through IdList inside the helper methods.
    /// </summary>
    protected void ProductList_ItemCommand(object source, DataListCommandEventArgs e)
    {
        switch (e.CommandName)
        {
            case "审核":
                isChecked(e.CommandArgument.ToString());
                break;
            case "取消审核":
                noChecked(e.CommandArgument.ToString());
                break;
            // The row-level 删除 command only moves the product to the recycle bin; permanent
            // deletion is done from ProductRecycle.
            case "删除":
                Recycle(e.CommandArgument.ToString());
                break;
            case "编辑":
                // The edit link passes the ID as lowercase id, unlike ShowProduct, which passes
                // ID.
                Response.Redirect("ProductAdd.aspx?ChannelID=" + ChannelID + "&Action=Edit&id=" + e.CommandArgument);
                Response.End();
                break;
        }
    }
    protected void Button3_Click(object sender, EventArgs e)
    {
        // Checkboxes sharing the name delid arrive as one comma-joined form value, for example
        // 3,8,15. The value is null when none is ticked.
        if (Request.Form["delid"] == null)
            js.alerthistory("请选者需要审核的文章");
        else
            isChecked(Request.Form["delid"]);
    }
    protected void Button2_Click(object sender, EventArgs e)
    {
        if (Request.Form["delid"] == null)
            js.alerthistory("请选者需要取消审核的文章");
        else
            noChecked(Request.Form["delid"]);
    }
    protected void Button4_Click(object sender, EventArgs e)
    {
        if(Request.Form["delid"] == null)
            js.alerthistory("请选者需要放入回收站的文章");
        else
            Recycle(Request.Form["delid"]);
    }
    /// <summary>
    /// Normalises a comma-separated ID list or returns null. For example, " 5, 12,7" becomes
    /// "5,12,7" and "007" becomes "7".
    /// </summary>
    private static string IdList(string ids)
    {
        if (ids == null)
            return null;
        string[] parts = ids.Split(',');
        for (int i = 0; i < parts.Length; i++)
        {
            int n;
            // A single empty or non-integer part rejects the whole list, so "5,,7", "5;7" and ""
            // all give null.
            if (!int.TryParse(parts[i].Trim(), out n))
                return null;
            // Each part is rewritten as the integer's own text, so spaces and leading zeros never
            // reach the business layer.
            parts[i] = n.ToString();
        }
        return string.Join(",", parts);
    }
    /// <summary>
    /// Recycle, isChecked and noChecked follow the same steps: normalise the IDs, reject a null
    /// list, call the matching Z_BLL.Product method with the whole list, then log and show a result
    /// page.
    /// </summary>
    protected void Recycle(string id)
    {
        id = IdList(id);
        if (id == null)
        {
            Log.insertLog("删除产品出错，没有选者需要删除的产品", 2);
            page.ShowErr("你在删除产品时出现了以下错误", "<li>请至少选者一个需要删除的产品</li>");
        }
        // The normalised list goes through as one string, so one call handles every selected
        // product.
        if (Z_BLL.Product.isRecycle(id))
        {
            Log.insertLog("将ID为" + id + "的产品放入回收站成功", 1);
            page.ShowRight("删除产品成功", "<li>你已经成功删除所选产品</li><li>所选产品已经放入了回收站</li>", "productManage.aspx?ChannelID=" + ChannelID);
        }
        else
        {
            Log.insertLog("删除产品未知错误", 2);
            page.ShowErr("你在删除产品时出现了一下错误", "<li>请选者删除的产品</li><li>如有其他一问请咨询管理员</li>");
        }
    }
    /// <summary>
    /// This page method shares its name with Z_BLL.Product.isChecked, which it calls with the
    /// normalised list.
    /// </summary>
    protected void isChecked(string id)
    {
        id = IdList(id);
        if (id == null)
        {
            Log.insertLog("审核产品出错，没有选者需要审核的产品", 2);
            page.ShowErr("你在审核产品出现了一下错误", "<li>请选者需要审核的产品</li>");
        }
        if (Z_BLL.Product.isChecked(id))
        {
            Log.insertLog("审核ID:" + id + "的产品成功", 1);
            page.ShowRight("审核产品成功", "<li>你已成功审核了所选产品</li>", "Productmanage.aspx?ChannelID=" + ChannelID);
        }
        else
        { Log.insertLog("审核产品出现未知错误",2);
            page.ShowErr("审核产品出现以下错误", "<li>未知错误，请联系管理员</li>");
       
        }
    }
    protected void noChecked(string id)
    {
        id = IdList(id);
        if (id == null)
        {
            Log.insertLog("取消审核产品出错，没有选者需要取消审核的产品", 2);
            page.ShowErr("你在取消审核产品出现了一下错误", "<li>请选者需要取消审核的产品</li>");
        }
        // The comma-joined list is passed whole, as in Recycle.
        if (Z_BLL.Product.noChecked(id))
        {
            Log.insertLog("取消审核ID:" + id + "的产品成功", 1);
            page.ShowRight("取消审核产品成功", "<li>你已成功取消审核了所选产品</li>", "Productmanage.aspx?ChannelID=" + ChannelID);
        }
        else
        {
            Log.insertLog("取消审核产品出现未知错误", 2);
            page.ShowErr("取消审核产品出现以下错误", "<li>未知错误，请联系管理员</li>");

        }
    }
}
