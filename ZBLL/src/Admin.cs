/*
 * Admin business rules sit between the admin pages and Z_DAL.Admin. Creating or renaming an
 * account is refused when the user name is already taken, and the other calls pass straight
 * through to the data layer. islogin checks each admin request against a site cookie named by the
 * SiteCookie app setting, against Session values and against the stored account row. LoginKey and
 * checkKey reuse the cookie's RndPassWord value as a per-login key that action links must carry.
 * updateLogin hands the login's random code to the data layer, and islogin compares the
 * RndPassWord column with the cookie.
 */
using System;
using System.Data;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Z_Model;
using Z_DAL;
using Z_Common;
namespace Z_BLL
{
    /// <summary>
    /// 管理用户业务逻辑层
    /// </summary>
    public class Admin
    {
        
        /// <summary>
        /// 添加用户
        /// </summary>
        public static bool addAdmin(Z_Model.Admin a)
        {
            // If the name is already taken, the method returns false before any insert is
            // attempted.
            if (Z_DAL.Admin.doublename(a.username)) { return false; }
            else if (Z_DAL.Admin.addAdmin(a))
                return true;
            else
                return false;
        }
       
        /// <summary>
        /// 读取用户列表
        /// </summary>
        public static DataTable allAdmin()
        {
            return Z_DAL.Admin.allAdmin();
        }

        /// <summary>
        /// 删除管理员
        /// </summary>
        public static bool isDel(string userid)
        {
            if (Z_DAL.Admin.isDel(userid))
                return true;
            else
                return false;
        }
        
        /// <summary>
        /// 读取管理员
        /// </summary>
        public static DataRow oneAdmin(int userid)
        {
            return Z_DAL.Admin.oneAdmin(userid);
        }

        /// <summary>
        /// 编辑管理员
        /// </summary>
        public static int edit(Z_Model.Admin a, int userid)
        {
            // The result is 2 for a name clash, 1 when the update succeeds and 0 when it fails.
            // The duplicate check runs only when the new name differs from the stored one, so an
            // account saved under its own unchanged name is not rejected as a clash with itself.
            // For example, stored "root" and new "root" skip the check, while a new name that is
            // already in use returns 2.
            if (Z_DAL.Admin.oneAdmin(userid)["username"].ToString() != a.username) 
            { 
                if (Z_DAL.Admin.doublename(a.username)) { return 2; } 
            }

            if (Z_DAL.Admin.updateAdmin(a, userid))
                return 1;
            else
                return 0;
        }
        
        /// <summary>
        /// 检查管理员登陆
        /// </summary>
        public static bool checkLogin(Z_Model.Admin a) 
        {
            if (Z_DAL.Admin.checkLogin(a))
                return true;
            else
                return false;
        }

		/// <summary>
		/// 管理员登陆
		/// </summary>
		/// <param name="username">用户名</param>
		/// <param name="logintime">登陆时间</param>
		/// <param name="loginip">登陆IP</param>
		/// <param name="rndpassword">登录随机码</param>
		public static void updateLogin(string username, DateTime logintime, string loginip,string rndpassword)
        {
            Z_DAL.Admin.updateLogin(username, logintime, loginip,rndpassword);
        }
		/// <summary>
		/// 用户COOKIE　　
		/// </summary>
		/// <param name="username">用户名</param>
		/// <param name="password">登陆密码</param>
        public static DataRow AdminInfo(string username, string password)
        {
            return Z_DAL.Admin.AdminInfo(username, password);
        }

		/// <summary>
		/// 验证是否登录
		/// </summary>
		/// <param name="purview">权限设置</param>
		public static bool islogin(int purview)
        {

            string SitePath = System.Configuration.ConfigurationManager.AppSettings["SitePath"].ToString();
            string cookieName = System.Configuration.ConfigurationManager.AppSettings["SiteCookie"].ToString();
            HttpRequest request = System.Web.HttpContext.Current.Request;

            HttpCookie AdminCookies = request.Cookies[cookieName];
            if (AdminCookies == null)
                Z_Common.page.ShowErr("你在访问页面时出现了以下错误", "<li>你还没有登陆，或者登陆超时</li><li>你没有打开 cookie</li><li>太长时间停留而没执行任何操作</li><li>请<a href='" + SitePath + "admin/Login.aspx' target='_top'>点此重新登陆</a></li>");

            // The account row is looked up by the user name in the cookie together with the
            // password held in Session; a null row means that pair no longer matches a stored
            // account.
            DataRow dr = AdminInfo(AdminCookies.Values["AdminUserName"], (string)System.Web.HttpContext.Current.Session["AdminPassWord"]);
            if (dr == null)
                Z_Common.page.ShowErr("你在访问页面时出现了以下错误", "<li>你还没有登陆，或者登陆超时，请<a href='" + SitePath + "admin/Login.aspx' target='_top'>点此重新登陆</a></li><li>你没有打开 cookie</li><li>太长时间停留而没执行任何操作</li>");

            // CheckCode must still be present in Session before it is compared with the cookie on
            // the next check.
            if (System.Web.HttpContext.Current.Session["CheckCode"] == null)
                Z_Common.page.ShowErr("你在访问页面时出现了以下错误", "<li>1你长时间没有执行任何操作</li><li>登陆超时请<a href='" + SitePath + "admin/Login.aspx' target='_top'>点此重新登陆</a></li>");

            // The cookie's AdminCheckCode must equal Session CheckCode, so a cookie that doesn't
            // match the current session fails here.
            if (AdminCookies["AdminCheckCode"].ToString() != System.Web.HttpContext.Current.Session["CheckCode"].ToString())
                Z_Common.page.ShowErr("你在访问页面时出现了以下错误", "<li>2你长时间没有执行任何操作</li><li>登陆超时请<a href='" + SitePath + "admin/Login.aspx'  target='_top'>点此重新登陆</a></li>");

            // This test applies only when the row's MultiLogin is 0: the cookie's RndPassWord must
            // then equal the value stored for the account, so only a browser carrying that stored
            // code passes.
            if ((int)dr["MultiLogin"] == 0 && dr["RndPassWord"].ToString() != AdminCookies["RndPassWord"])
                Z_Common.page.ShowErr("你在访问页面时出现了以下错误", "<li>该账号不允许多人同时登陆,已有人使用该账号登陆</li><li>登陆超时请<a href='" + SitePath + "admin/Login.aspx' target='_top'>点此重新登陆</a></li>");

            // The account's Purview must be at least the level the page asks for; for example,
            // Purview 1 on a page that calls islogin(2) gets the error.
            if ((int)dr["Purview"] < purview)
                Z_Common.page.ShowErr("你在访问页面时出现了以下错误", "<li>你不具备该页的管理权限</li><li>请联系管理员获得更高管理权限</li>");
            // Failed checks report through ShowErr rather than by returning false, so callers only
            // ever see true from this method.
            return true;
        }

        /// <summary>
        /// 本次登录的随机码，后台的删除链接带上它（Key=）
        /// </summary>
        public static string LoginKey()
        {
            HttpCookie AdminCookies = HttpContext.Current.Request.Cookies[ConfigurationManager.AppSettings["SiteCookie"].ToString()];
            // Without the site cookie this returns an empty string, not null.
            return AdminCookies == null ? "" : AdminCookies["RndPassWord"];
        }

        /// <summary>
        /// 验证删除链接带的登录随机码，其他网站伪造的链接不能执行删除
        /// </summary>
        public static void checkKey()
        {
            // A missing Key query value is null, which never equals LoginKey's result (even the
            // empty string returned without a cookie), so links without Key always get the error;
            // a key from a different login fails the same way.
            if (HttpContext.Current.Request.QueryString["Key"] != LoginKey())
                Z_Common.page.ShowErr("你在访问页面时出现了以下错误", "<li>该链接不是从本次登录的后台页面打开的</li><li>请回到列表重新点击操作</li>");
        }


    }
}
