/*
 * Admin log business logic builds each log entry from the message, the caller's IP, the current
 * time, the admin name from the site cookie and a type, then hands it to Z_DAL.Log. Listing and
 * deleting pass straight through.
 */
using System;
using System.Data;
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
    /// 日志业务逻辑层
    /// </summary>
    public class Log
    {

        /// <summary>
        /// 插入日志
        /// </summary>
        /// <param name="content">日志内容</param>
        /// <param name="type">日志类型</param>
        public static void insertLog(string content)
        {
            // The one-argument form logs with type 1.
            insertLog(content, 1);
        }
        public static void insertLog(string content,int type)
        {
            System.Web.HttpRequest Request = System.Web.HttpContext.Current.Request; //创建Request对象
            string cookieName = System.Configuration.ConfigurationManager.AppSettings["SiteCookie"]; //自定义COOKIE验证变量名称
            System.Web.HttpCookie AdminCookies = Request.Cookies[cookieName]; //从客户端读取COOKIE
            Z_Model.Log l=new Z_Model.Log();
            l.content = content;
            l.logip = Z_Common.Inc.GetRealIP();
            l.logtime = DateTime.Now;
            // Without the site cookie, the entry is recorded under a fixed placeholder name rather
            // than failing.
            if (AdminCookies == null)
                l.username = "未知";
            else
                l.username = AdminCookies.Values["AdminUserName"];
            l.logtype = type;

            Z_DAL.Log.insertLog(l);
        }

        /// <summary>
        /// 获得日志列表
        /// </summary>
        public static DataTable allLog()
        {
            return Z_DAL.Log.allLog();
        }
        /// <summary>
        /// 删除日志
        /// </summary>
        public static bool isDel(string id)
        {
            // The id string is passed unchanged to the data layer.
            if (Z_DAL.Log.isDel(id))
                return true;
            else
                return false;
        }
    }
}
