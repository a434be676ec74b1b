/*
 * Handles the admin login form. ImageButton1_Click collects every input error into one list,
 * including a captcha compared with Session["CheckCode"], and shows them together. When
 * BLL.Admin.checkLogin accepts the account, it writes the site cookie, keeps the password hash
 * only in the session, records the login and redirects to default.aspx. When it rejects the
 * account, it removes the captcha, logs the attempt and shows an error.
 */
using System;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Common = Z_Common;
using BLL = Z_BLL;

public partial class Login1 : Page
{

    protected void Page_Load(object sender, EventArgs e)
    {
        Common.Inc.nocache();
    }
    protected void ImageButton1_Click(object sender, ImageClickEventArgs e)
    {
        bool isErr = false;
        string ErrContent = "";
        if (username.Text == string.Empty)
        {
            isErr = true;
            ErrContent += "<li>请输入用户名</li>";
        }
        if (password.Text == string.Empty)
        {
            isErr = true;
            ErrContent += "<li>请输入密码</li>";
        }
        if (checkcode.Text == string.Empty)
        {
            isErr = true;
            ErrContent += "<li>请输入验证码</li>";
        }
        // This check runs even when the field is empty, so a blank captcha gets both the missing
        // and the wrong message.
        if (checkcode.Text.Trim() != (string)Session["CheckCode"])
        {
            isErr = true;
            ErrContent += "<li>验证码输入错误！</li>";
        }
        if (isErr)
        {
            Session.Remove("CheckCode"); //验证码只用一次，下次登陆要换新的验证码
            Common.page.ShowErr("你在填写登陆信息的时候出现了以下错误", ErrContent);
        }
        Z_Model.Admin ad = new Z_Model.Admin();
        ad.username = username.Text.Trim();
        // The hash kept below in Session["AdminPassWord"] is what other admin pages pair with the
        // cookie's AdminUserName to look up the account.
        ad.password1 = Common.Inc.SHA1(password.Text.Trim());
        if (BLL.Admin.checkLogin(ad))
        {
            //此行增加的目的是为了让2个使用相同ID和密码的不同用户无法同时登录，因为只会产生一个验证码
            string RndPassWord = Common.Inc.RndNum(16);
            string cookieName = System.Configuration.ConfigurationManager.AppSettings["SiteCookie"].ToString();
            HttpCookie cookie = new HttpCookie(cookieName);
            cookie.Values.Add("AdminUserName", ad.username);
            Session["AdminPassWord"] = ad.password1; //密码只留在服务器端的Session里，不写入COOKIE
            cookie.Values.Add("AdminCheckCode", (string)Session["CheckCode"]);
            //设置Session时间
            Session.Timeout = 120;
            cookie.Values.Add("RndPassWord", RndPassWord);
            // HttpOnly keeps page scripts from reading the cookie; Secure is set only when this
            // request itself came over HTTPS.
            cookie.HttpOnly = true;
            cookie.Secure = Request.IsSecureConnection;
            Response.AppendCookie(cookie);
            Request.Cookies.Set(cookie); //本次请求的日志从Request读取登录用户（Mono不会把Response新加的COOKIE放入Request）
            //增加管理员登录时间和登录IP
            BLL.Admin.updateLogin(ad.username, DateTime.Now, Common.Inc.GetRealIP(), RndPassWord);
             BLL.Log.insertLog("登陆成功", 1);
            Response.Redirect("default.aspx");
            Response.End();
        }
        else
        {
            Session.Remove("CheckCode");
            Z_BLL.Log.insertLog("使用账号" + ad.username + "登陆失败！", 2);
            Common.page.ShowErr("你在填写登陆信息的时候出现了以下错误", "<li>用户名或者密码不对，请重新输入</li><li>输入密码请注意大小写</li><li>管理员密码丢失请联系管理员找回</li>");
        }
    }
}
