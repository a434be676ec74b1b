/*
 * Writes inline script blocks into the current response. alert lets the page carry on, while
 * alerthistory and alertUrl end the response straight after the script, so no code after those
 * calls runs.
 */
using System.Web;

namespace Z_Common
{
    /// <summary>
    /// 输出JavaScript提示
    /// </summary>
    public class js
    {
        private static string Quote(string msg)
        {
            // Single quotes are escaped because each message and URL is placed inside a
            // single-quoted JavaScript string literal.
            return msg.Replace("'", "\\'");
        }

        /// <summary>
        /// 弹出提示框
        /// </summary>
        public static void alert(string msg)
        {
            HttpContext.Current.Response.Write("<script type=\"text/javascript\">alert('" + Quote(msg) + "');</script>");
        }

        /// <summary>
        /// 弹出提示框后返回上一页，并结束页面
        /// </summary>
        public static void alerthistory(string msg)
        {
            HttpContext.Current.Response.Write("<script type=\"text/javascript\">alert('" + Quote(msg) + "');history.back();</script>");
            HttpContext.Current.Response.End();
        }

        /// <summary>
        /// 弹出提示框后转到url，并结束页面
        /// </summary>
        public static void alertUrl(string msg, string url)
        {
            HttpContext.Current.Response.Write("<script type=\"text/javascript\">alert('" + Quote(msg) + "');location.href='" + Quote(url) + "';</script>");
            HttpContext.Current.Response.End();
        }
    }
}
