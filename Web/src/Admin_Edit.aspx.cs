/*
 * Lets a logged-in administrator edit their own account. Page_Load finds the account from two
 * values: the user name in the site cookie and the password hash that the login page keeps in
 * Session["AdminPassWord"]. It fills the form and stores the row ID in the hidden EID field.
 * ImageButton3_Click looks the account up again the same way and builds a Z_Model.Admin from the
 * form. It passes that to Admin.edit, then logs and reports according to the numeric result.
 */
using System;
using System.Configuration;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.Security;
using Z_BLL;
using System.Data;
using Z_Common;
using Common = Z_Common;
using BLL = Z_BLL;

public partial class Admin_Admin_Edit : Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        //只有管理员可以登录
        BLL.Admin.islogin(1);
        if (!IsPostBack)
        {
            Common.Inc.nocache();
            string cookieName = System.Configuration.ConfigurationManager.AppSettings["SiteCookie"].ToString();
            HttpCookie cookie = Request.Cookies[cookieName];
            // The cookie name comes from the SiteCookie app setting, the same setting the login
            // page uses when it writes the cookie.
            DataRow dr = Admin.AdminInfo(cookie.Values["AdminUserName"], (string)Session["AdminPassWord"]);
            username.Text = dr["UserName"].ToString();
            multilogin.SelectedValue = dr["multilogin"].ToString();
            // The level list is rebuilt with a single entry matching the stored purView, so it
            // only shows the current level and offers no other choice.
            purview.Items.Clear();
            if (dr["purView"].ToString() == "2")
                purview.Items.Add(new ListItem("超级管理员", "2"));
            else
                purview.Items.Add(new ListItem("普通管理员", "1"));
            EID.Value = dr["ID"].ToString();
        }
    }
    protected void ImageButton3_Click(object sender, EventArgs e)
    {
        if (EID.Value == string.Empty)
        {
            Common.js.alerthistory("参数错误");
        }
        string cookieName = System.Configuration.ConfigurationManager.AppSettings["SiteCookie"].ToString();
        HttpCookie cookie = Request.Cookies[cookieName];
        // The record to update is looked up again from cookie and session rather than taken from
        // EID; dr["ID"] below decides which row Admin.edit changes.
        DataRow dr = cookie == null ? null : Admin.AdminInfo(cookie.Values["AdminUserName"], (string)Session["AdminPassWord"]);
        if (dr == null)
        {
            Common.js.alerthistory("参数错误");
            return;
        }
        if (username.Text == string.Empty)
        {
            Common.js.alerthistory("用户名不能为空！");
        }
        Z_Model.Admin admin = new Z_Model.Admin();
        // An empty password field sends an empty password1, which is how the form lets the admin
        // keep the current password.
        if (password1.Text == string.Empty)
            admin.password1 = "";
        else
        {
            if (password1.Text.Length < 6)
                Common.js.alerthistory("密码长度不能小于6位，不修改请留空");
            if (password1.Text != password2.Text)
            {
                Common.js.alerthistory("两次输入密码不一样，请重新输入");
            }
            else
                admin.password1 = System.Web.Security.FormsAuthentication.HashPasswordForStoringInConfigFile(password1.Text.Trim(), "SHA1");
        }
        admin.username = username.Text.Trim();
        // The level is copied from the stored row, not from the form, so posting this page never
        // changes it: a stored "2" stays 2 and any other value becomes 1.
        admin.purview = dr["purView"].ToString() == "2" ? 2 : 1;
        admin.multilogin = Convert.ToInt32(multilogin.Text);
        // Admin.edit's result is read as 0 for failure, 1 for success, 2 for a user name already
        // taken, and anything else as unknown, matching the messages below.
        switch (Admin.edit(admin, Convert.ToInt32(dr["ID"])))
        {
            case 0:
                Z_BLL.Log.insertLog(admin.username+ "资料修改失败！", 2);
                Common.js.alerthistory("资料修改失败!");
                break;
            case 1:
                Z_BLL.Log.insertLog(admin.username + "资料修改成功！", 1);
                Z_Common.page.ShowRight("修改资料成功", "<li>你已成功的修改了资料</li><li>如果修改了密码需要<a href=\"login.aspx\" target=\"_top\">点此重新登陆</a></li>","Login.aspx");
                break;
            case 2:
                Z_BLL.Log.insertLog("修改资料失败。原因：存在了相同的用户名！",2);
                Common.js.alerthistory("存在了相当用户名，请重新输入");
                break;
            default:
                Z_BLL.Log.insertLog("修改资料发现了未知错误",2);
                Common.js.alerthistory("未知错误");
                break;
        }
    }
}
