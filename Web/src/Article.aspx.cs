/*
 * Public article listing page that reads ClassID, ChannelID and Page from the query string and
 * writes the HTML built by Z_Publish.Template straight to the response. A ClassID of 0 renders the
 * channel's article index, and any other value renders that class's article list, each for the
 * requested page.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Z_Publish;

public partial class Article : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            // Cint32 returns 0 for a missing or non-numeric parameter, so such a ClassID selects the
            // channel index below.
            int ClassID = Z_Common.Inc.Cint32(Request.QueryString["ClassID"]);
            int ChannelID = Z_Common.Inc.Cint32(Request.QueryString["ChannelID"]);
            int CurrentPage;
            // A missing or non-numeric Page falls back to 1, while zero or negative numbers parse
            // and are passed through as given.
            if (!int.TryParse(Request.QueryString["Page"], out CurrentPage))
                CurrentPage = 1;
            Template template = new Template();
            if (ClassID == 0)
            {

                Response.Write(template.ArticleIndex(ChannelID, CurrentPage));
            }
            else
            {

                Response.Write(template.ArticleList(ClassID, CurrentPage));
            }
        }
    }
}
