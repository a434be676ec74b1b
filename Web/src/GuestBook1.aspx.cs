/*
 * Writes the guest book listing built by Template.GuestBookContent straight to the response on the
 * first request, paged by the Page query value.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Z_Publish;


public partial class GuestBook1 : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            int CurrentPageIndex;
            // A missing or non-numeric Page value falls back to page 1, while zero or negative
            // numbers are passed to the template unchanged.
            if (!int.TryParse(Request.QueryString["Page"], out CurrentPageIndex)) CurrentPageIndex = 1;
            Template template = new Template();
            Response.Write(template.GuestBookContent(CurrentPageIndex));
        }
    }
}
