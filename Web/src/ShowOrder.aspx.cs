/*
 * Shows one order by writing Template.ShowOrderItem output for the ID query value on the first
 * request.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Z_Publish;

public partial class ShowOrder : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            int ID;
            // A missing or non-numeric ID shows the error page and returns without calling the
            // template.
            if (!int.TryParse(Request.QueryString["ID"], out ID))
            {
                Z_Common.page.ShowErr("你在浏览订单的时候出现了以下错误", "<li>参数错误</li><li>请不要手动修改各项参数</li>");
                return;
            }
            Template T = new Template();
            Response.Write(T.ShowOrderItem(ID));
        }
    }
}
