/*
 * Admin order page that checks the login at level 2, then lists the carts from Z_BLL.Shop.allCart
 * for the state in the State query value, ten per page, with pager links that keep that filter.
 * The row delete command and the bulk buttons pass order IDs to Z_BLL.Shop to delete orders or to
 * switch their state, then show a success or error page. Deletions are logged and state changes
 * are not.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class Admin_Order_OrderForm : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // This runs before the postback test, and Page_Load runs before control events, so the
        // check also comes before every handler below.
        Z_BLL.Admin.islogin(2);
        if (!IsPostBack)
        {
            Z_Common.Inc.nocache();//通知浏览器不缓存
            eTitle.Text = "订单管理";
            int State;
            // Only the exact string "1" selects state 1, and any other value or a missing one
            // lists state 0.
            if (Request.QueryString["State"] == "1")
                State = 1;
            else
                State = 0;
            DataTable dt = Z_BLL.Shop.allCart(State);
            PagedDataSource p = new PagedDataSource();
            p.DataSource = dt.DefaultView;
            p.AllowPaging = true;
            p.PageSize = 10;
            int CurrentPage;
            if (!int.TryParse(Request.QueryString["page"], out CurrentPage))
                CurrentPage = 1;//设置当前显示页
            // PagedDataSource counts pages from zero while the query string counts from one, so
            // page=3 becomes index 2.
            p.CurrentPageIndex = CurrentPage - 1;
            CartList.DataSource = p;
            CartList.DataBind();
            // The base URL carries State, so moving between pages keeps the current filter.
            pagelist.Text = Z_Common.page.showpagelist("OrderForm.aspx?State=" + State, p.PageCount, CurrentPage, 3);
        }
    }
    /// <summary>
    /// Only the delete command is handled, and its CommandArgument is the order ID passed to
    /// DelCart and written to the log.
    /// </summary>
    protected void CartList_ItemCommand(object source, System.Web.UI.WebControls.DataListCommandEventArgs e)
    {
        switch (e.CommandName)
        {
            case "删除":
                if (Z_BLL.Shop.DelCart(e.CommandArgument.ToString()) == true)
                {
                    // Log level 1 marks a success and level 2 a failure, the same on every delete
                    // path of this page.
                    Z_BLL.Log.insertLog("成功删除了ID为" + e.CommandArgument.ToString() + "的订单", 1);
                    Z_Common.page.ShowRight("删除订单成功", "<li>你已成功的删除了该订单信息</li>", "OrderForm.aspx");
                }
                else
                {
                    Z_BLL.Log.insertLog("删除ID为" + e.CommandArgument.ToString() + "的订单失败", 2);
                    Z_Common.page.ShowErr("删除订单失败", "<li>删除该订单失败</li><li>请确保该订单存在在操作</li><li>如有疑问请资讯<a href='http://forum.example' target='_blank'>蓝海科技官方论坛</a></li>");
                }
                break;
        }
    }
    protected void Button4_Click(object sender, EventArgs e)
    {
        // Unticked checkboxes are not posted, so a null delid means no order was selected.
        if (Request.Form["delid"] == null)
            Z_Common.js.alerthistory("请至少选择一个需要删除订单");
        else
        {
            // Several ticked boxes named delid arrive as one comma-separated string, and the whole
            // string goes to DelCart.
            if (Z_BLL.Shop.DelCart(Request.Form["delid"]) == true)
            {
                Z_BLL.Log.insertLog("成功删除了ID为" + Request.Form["delid"] + "的订单", 1);
                Z_Common.page.ShowRight("删除订单成功", "<li>你已成功的删除了该订单信息</li>", "OrderForm.aspx");
            }
            else
            {
                Z_BLL.Log.insertLog("删除ID为" + Request.Form["delid"] + "的订单失败", 2);
                Z_Common.page.ShowErr("删除订单失败", "<li>删除该订单失败</li><li>请确保该订单存在在操作</li><li>如有疑问请资讯<a href='http://forum.example' target='_blank'>蓝海科技官方论坛</a></li>");
            }
        }
    }
    protected void Button2_Click(object sender, EventArgs e)
    {
        if (Request.Form["delid"] == null)
            Z_Common.js.alerthistory("请至少选择一个需要设置的订单");
        else
        {
            // Sets the selected orders to state 1, which the list shows for State=1, and passes
            // the logged-in admin name to SetState.
            if (Z_BLL.Shop.SetState(Request.Form["delid"], 1, Z_Common.Inc.LoginAdminUserName()) == true)
            {
                Z_Common.page.ShowRight("设置已处理订单成功", "<li>你已成功的把选中订单设置为已处理订单</li>", "OrderForm.aspx");
            }
            else
            {
                Z_Common.page.ShowErr("设置已处理订单失败", "<li>设置已处理订单失败</li><li>请确保该订单存在在操作</li><li>如有疑问请资讯<a href='http://forum.example' target='_blank'>蓝海科技官方论坛</a></li>");
            }
        }
    }
    protected void Button3_Click(object sender, EventArgs e)
    {
        if (Request.Form["delid"] == null)
            Z_Common.js.alerthistory("请至少选择一个需要设置的订单");
        else
        {
            // Same flow as Button2_Click, but state 0 returns the orders to the default list shown
            // without a State value.
            if (Z_BLL.Shop.SetState(Request.Form["delid"], 0, Z_Common.Inc.LoginAdminUserName()) == true)
            {
                Z_Common.page.ShowRight("设置未处理订单成功", "<li>你已成功的把选中订单设置为未处理订单</li>", "OrderForm.aspx");
            }
            else
            {
                Z_Common.page.ShowErr("设置未处理订单失败", "<li>设置未处理订单失败</li><li>请确保该订单存在在操作</li><li>如有疑问请资讯<a href='http://forum.example' target='_blank'>蓝海科技官方论坛</a></li>");
            }
        }
    }
}
