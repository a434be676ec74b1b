/*
 * Only on the first request, disables caching and checks for a level-1 login. Postbacks skip both
 * steps.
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
public partial class Admin_M_Default : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            Inc.nocache();
            Z_BLL.Admin.islogin(1);
        }
    }
}
