/*
 * Order lookup page. With Action=Search it checks the submitted receiver name and password against
 * stored orders and, on a match, keeps both in Session. Every request writes the output of
 * Template.SearchOrder with a status of "Err", "Success" or empty.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Z_Publish;
using Z_Model;
using Z_BLL;
using Z_Common;
public partial class Order : System.Web.UI.Page
{
    protected bool isErr = false;
    protected string ErrContent = "";
    protected void Page_Load(object sender, EventArgs e)
    {
        Z_Publish.Template template = new Z_Publish.Template();
        int CurrentPage;
        if (!int.TryParse(Request.QueryString["Page"], out CurrentPage))
            CurrentPage = 1;
        string action = Request.QueryString["Action"];
        if (action == "Search")
        {
            Z_Model.Shop model = new Z_Model.Shop();
            // A missing password is stored as an empty string, while a given one is trimmed and
            // SHA1-hashed before the search.
            if (Request["PassWord"] == null)
                model.PassWord = "";
            else
                model.PassWord = Inc.SHA1(Request["PassWord"].Trim());
            if (Request["UserName"] == null)
            {
                isErr = true;
                ErrContent += "<li>请输入收货人姓名</li>";
            }
            else
                model.UserName = Inc.Htmls(Request["UserName"].Trim());
            // A missing UserName returns early with the collected errors, and no search is run.
            if (isErr)
            {
                Response.Write(template.SearchOrder(CurrentPage, "Err", ErrContent));
                return;
            }
            DataTable dt = Z_BLL.Shop.searchCart(model);
            if (dt == null || dt.Rows.Count == 0)
                Response.Write(template.SearchOrder(CurrentPage, "Err", "<li>没有搜索到相应记录</li><li>可能你输错了用户名和密码</li><li>可能管理员已将该订单删除</li>"));
            else
            {
                // The name and hashed password go into Session only after at least one matching
                // row is found.
                Session["OrderUserName"] = model.UserName;
                Session["OrderPassWord"] = model.PassWord;
                Response.Write(template.SearchOrder(CurrentPage, "Success", ""));
            }
        }
        else
        {
            Response.Write(template.SearchOrder(CurrentPage, "", ""));
        }
    }
}
