/*
 * Public product page that writes Template output directly on the first request: the channel index
 * when no class is given, otherwise the list for that class, paged by the Page query value.
 */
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
            // A ClassID of 0 selects the channel index below, and in that case ChannelID is the
            // only key used.
            int ClassID = Z_Common.Inc.Cint32(Request.QueryString["ClassID"]);
            int ChannelID = Z_Common.Inc.Cint32(Request.QueryString["ChannelID"]);
            int CurrentPage;
            // A missing or non-numeric Page value falls back to page 1.
            if (!int.TryParse(Request.QueryString["Page"], out CurrentPage))
                CurrentPage = 1;

            Template T = new Template();
            if (ClassID == 0)//输出栏目首页
            {

                Response.Write(T.ProductIndex(ChannelID, CurrentPage));

            }
            else//输出分类页面
            {
                // ChannelID is not passed here, so the class ID alone picks the list.
                Response.Write(T.ProductList(ClassID, CurrentPage));
            }
        }
    }
}
