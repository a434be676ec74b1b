/*
 * Code-behind for the template help page; its Page_Load is empty, so no code runs on load.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class Admin_Template_Help : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {

    }
}
