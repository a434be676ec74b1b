using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Z_Publish;

public partial class Product : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            int ClassID = Convert.ToInt32(Request.QueryString["ClassID"]);
            int ChannelID = Convert.ToInt32(Request.QueryString["ChannelID"]);
            int CurrentPage;
            if (Request.QueryString["Page"] == null)
                CurrentPage = 1;
            else
                CurrentPage = Convert.ToInt32(Request.QueryString["Page"]);

            Template T = new Template();
            if (ClassID == 0)//输出栏目首页
            {

                Response.Write(T.ProductIndex(ChannelID, CurrentPage));

            }
            else//输出分类页面
            {
                Response.Write(T.ProductList(ClassID, CurrentPage));
            }
        }
    }
}
