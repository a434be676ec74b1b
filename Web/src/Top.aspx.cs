/*
 * On the first request only, turns off caching, runs the admin login check with 1 and shows the
 * logged-in admin's user name.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
public class Admin_Top : System.Web.UI.Page
{
    protected Label adminusername;
    protected HtmlForm form1;

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            Z_Common.Inc.nocache();
            Z_BLL.Admin.islogin(1);
            adminusername.Text = Z_Common.Inc.LoginAdminUserName();
        }
    }
}
