/*
 * Logs an administrator out by expiring the site cookie named in the SiteCookie setting, then
 * shows a page with links back to login and to the site home.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using Common = Z_Common;
public partial class Admin_LoginOut : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        AdminLoginOut();
        Common.page.ShowErr("退出登陆", "<li>你已成功退出登陆。</li><li><a href=\"Login.aspx\">点此返回重新登陆</a></li><li><a href=\"../\">点此返回网站首页</a></li>");
    }
    private void AdminLoginOut()
        {
        string cookieName = System.Configuration.ConfigurationManager.AppSettings["SiteCookie"];
         HttpCookie cookie = Request.Cookies[cookieName];
         if (cookie != null)
         {
             // Sending the cookie back with an expiry one day in the past makes the browser drop
             // it; if the request has no such cookie, nothing is sent.
             cookie.Expires = DateTime.Now.AddDays(-1);
             cookie.Value = null;
             Response.Cookies.Add(cookie);
         }

    }
}
