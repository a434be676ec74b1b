/*
 * Article detail page that parses ID from the query string, calls Article.updateHits for it and
 * writes the rendered article from Template.ShowArticle.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Z_Common;
using Z_BLL;
using Z_Model;
using Z_Publish;
public partial class ShowArticle : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            // A missing or non-numeric ID shows an error.
            int ArticleID;
            if (!int.TryParse(Request.QueryString["ID"], out ArticleID))
                page.ShowErr("你在浏览新闻的时候出现了以下错误", "<li>参数错误</li><li>请不要手动修改各项参数</li>");
            else
            {
                // This runs on every non-postback request whose ID parses as an integer, zero and
                // negative values included, before rendering.
                Z_BLL.Article.updateHits(ArticleID);
                Z_Publish.Template template = new Z_Publish.Template();
                Response.Write(template.ShowArticle(ArticleID));
            }
        }
    }
}
