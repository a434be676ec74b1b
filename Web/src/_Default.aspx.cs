/*
 * Home page that, on every request including postbacks, creates a Z_Publish.Template and writes
 * the HTML returned by its ShowIndex to the response.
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

public partial class _Default : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        Z_Publish.Template template = new Z_Publish.Template();
        Response.Write(template.ShowIndex());
    }
}
