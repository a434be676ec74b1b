/*
 * Lists a channel's recycled products ten per page for a logged-in admin. From it the admin can
 * view, edit, permanently delete or restore them, either one at a time from row links or several
 * at once through checkboxes posted as delid. Page_Load binds the DataList through a
 * PagedDataSource on the first request only, and ProductList_dataBind adds the class name and a
 * confirmation prompt to each row. Permanent deletion and restore both pass the IDs through IdList
 * first, so only a normalised comma-separated integer list reaches Z_BLL.Product.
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

public partial class Admin_Product_ProductRecycle : System.Web.UI.Page
{
    public int ChannelID = Z_Common.Inc.Cint32(HttpContext.Current.Request.QueryString["ChannelID"]);
    protected void Page_Load(object sender, EventArgs e)
    {
        Admin.islogin(1);
        if (!IsPostBack)
        {
            Inc.nocache();
            if (!Channel.CheckChannel(ChannelID, 3))
                page.ShowErr("你在访问新闻系统出现了以下错误", "<li>该频道不存在</li><li>你输入了错误的频道ID</li><li>请不要手动修改各项参数</li>");
            // Paging works as on ProductManage: page=2 gives CurrentPageIndex 1, which shows rows
            // 11 to 20, and a missing page value shows page 1.
            DataTable dt = Z_BLL.Product.recycleList(ChannelID);
            PagedDataSource pd = new PagedDataSource();
            pd.DataSource = dt.DefaultView;
            pd.AllowPaging = true;
            pd.PageSize = 10; //PageSize为每页显示记录数
            int cpage;
            if (!int.TryParse(Request.QueryString["page"], out cpage))
                cpage = 1;
            pd.CurrentPageIndex = cpage - 1;
            ProductList.DataSource = pd;
            ProductList.DataBind();
                pagelist.Text = page.showpagelist("ProductRecycle.aspx?ChannelID=" + ChannelID, pd.PageCount, cpage, 3);
        }
    }

    protected void ProductList_dataBind(object sender, DataListItemEventArgs e)
    {
        if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
        {
            System.Web.UI.WebControls.Label eClassName = (System.Web.UI.WebControls.Label)e.Item.FindControl("eClassName");
            LinkButton LinkButton3 = (LinkButton)e.Item.FindControl("LinkButton3");
            // Returning false from the onclick handler cancels the link's postback when the admin
            // declines the prompt, so delProduct runs only after confirmation.
            LinkButton3.Attributes.Add("onclick", "if(!confirm('确定要彻底删除选中的产品信息吗？一旦删除将不能恢复！')){return false;}");
            // A class that has been removed still leaves its products listed, marked in red.
            DataRow dr = SystemClass.oneClass((int)DataBinder.Eval(e.Item.DataItem, "classid"));
            if (dr == null)
                eClassName.Text = "<font color=red>【该分类已被删除】</font>";
            else
                eClassName.Text = dr["classname"].ToString();
        }
    }
    protected void ProductList_ItemCommand(object source, DataListCommandEventArgs e)
    {
        switch (e.CommandName)
        {
            case "查看":
                // ShowProduct then offers the permanent-delete caption for a product whose isDel
                // flag is set.
                Response.Redirect("ShowProduct.aspx?ChannelID=" + ChannelID + "&ID=" + e.CommandArgument);
                Response.End();
                break;
            case "编辑":
                Response.Redirect("ProductAdd.aspx?Action=Edit&ChannelID=" + ChannelID + "&id=" + e.CommandArgument);
                Response.End();
                break;
            case "彻底删除":
                delProduct(e.CommandArgument.ToString());
                break;
        }
    }


    protected void Button4_Click(object sender, EventArgs e)
    {
        if (Request.Form["delid"] == null)
            js.alerthistory("请选者需要删除的产品");
        else
            delProduct(Request.Form["delid"]); 
    }
    protected void Button5_Click(object sender, EventArgs e)
    {
        // As on ProductManage, delid is null when no checkbox is ticked and comma-joined when
        // several are ticked.
        if (Request.Form["delid"] == null)
            js.alerthistory("请选者需要还原的产品");
        else
        {
            string ids = IdList(Request.Form["delid"]);
            // Because of short-circuiting, noRecycle is not called when IdList rejects the list;
            // that case takes the failure branch below.
            if (ids != null && Z_BLL.Product.noRecycle(ids))
            {
                Log.insertLog("还原ID为" + ids + "产品成功", 1);
                page.ShowRight("还原产品成功", "<li>你已成功的还原了所选产品</li>", "ProductRecycle.aspx?ChannelID=" + ChannelID);
            }
            else
            {
                // The raw posted value is logged here, so a rejected list is recorded exactly as
                // it was submitted.
                Log.insertLog("还原ID为" + Request.Form["delid"] + "文章失败", 2);
                page.ShowErr("还原文章出错", "<li>你在还原文章的时候出现了错误</li>");
            }
        }
    }
    /// <summary>
    /// This duplicates IdList from ProductManage; a change to the ID rules needs to be made in both
    /// copies.
    /// </summary>
    private static string IdList(string ids)
    {
        if (ids == null)
            return null;
        string[] parts = ids.Split(',');
        for (int i = 0; i < parts.Length; i++)
        {
            int n;
            if (!int.TryParse(parts[i].Trim(), out n))
                return null;
            parts[i] = n.ToString();
        }
        return string.Join(",", parts);
    }
    /// <summary>
    /// Permanent deletion through Z_BLL.Product.isDel for every ID in the normalised list, whether
    /// it comes from a single row or from the ticked checkboxes.
    /// </summary>
    protected void delProduct(string id)
    {
        id = IdList(id);
        if (id == null)
            page.ShowErr("你在删除文章的时候出现了一下错误", "<li>请选者需要彻底删除的文章</li>");
        if (Z_BLL.Product.isDel(id))
        {
            Log.insertLog("彻底删除产品" + id + "成功",1);
            page.ShowRight("删除成功", "<li>你已成功删除所选产品</li>", "ProductRecycle.aspx?ChannelID=" + ChannelID);
        }
        else
        {
            Log.insertLog("彻底删除产品错误",2);
            page.ShowErr("你在删除产品的时候出现了以下错误", "<li>请选者需要彻底删除的产品</li><li>确保该产品存在</li>");
        }
    }
}
