/*
 * Writes a complete message page and ends the response, or builds the HTML for a pager. ShowErr
 * and ShowRight both go through Show, so any caller code after them does not run; showpagelist
 * only returns a string, which the page places in its own label.
 */
using System;
using System.Text;
using System.Web;

namespace Z_Common
{
    /// <summary>
    /// 页面提示与分页
    /// </summary>
    public class page
    {
        /// <summary>
        /// 显示错误信息并结束页面
        /// </summary>
        public static void ShowErr(string title, string content)
        {
            Show(title, "<ul>" + content + "</ul><p><a href=\"javascript:history.back();\">返回上一页</a></p>", "");
        }

        /// <summary>
        /// 显示成功信息，转到url并结束页面
        /// </summary>
        public static void ShowRight(string title, string content, string url)
        {
            // The meta refresh sends the browser on to the URL after 3 seconds, and the link lets
            // the user continue at once.
            Show(title, "<ul>" + content + "</ul><p><a href=\"" + url + "\">点此继续</a></p>", "<meta http-equiv=\"refresh\" content=\"3;url=" + url + "\">");
        }

        private static void Show(string title, string body, string head)
        {
            HttpResponse Response = HttpContext.Current.Response;
            Response.ContentType = "text/html";
            Response.Write("<html><head><meta http-equiv=\"Content-Type\" content=\"text/html; charset=utf-8\">" + head + "<title>" + title + "</title></head><body><div class=\"msg\"><h3>" + title + "</h3>" + body + "</div></body></html>");
            // Ending the response here is what stops the calling page from rendering anything
            // after the message.
            Response.End();
        }

        /// <summary>
        /// 分页导航，在url后加page=页码
        /// </summary>
        /// <param name="url">页面地址</param>
        /// <param name="pageCount">总页数</param>
        /// <param name="curPage">当前页</param>
        /// <param name="n">当前页前后显示的页码数</param>
        public static string showpagelist(string url, int pageCount, int curPage, int n)
        {
            // The page number is appended with "?" or "&", depending on whether the URL already
            // has a query string; for example, "list.aspx?id=2" becomes "list.aspx?id=2&page=".
            url += url.IndexOf('?') < 0 ? "?page=" : "&page=";
            StringBuilder sb = new StringBuilder();
            if (curPage > 1)
                sb.Append("<a href=\"" + url + "1\">首页</a> <a href=\"" + url + (curPage - 1) + "\">上一页</a> ");
            // The window runs from n pages before the current one to n pages after it, clipped to
            // the range 1..pageCount; with pageCount 10, curPage 5 and n 2, it shows 3 to 7. With
            // pageCount 0 there are no links, and the text reads 第1/0页.
            for (int i = Math.Max(1, curPage - n); i <= Math.Min(pageCount, curPage + n); i++)
                sb.Append(i == curPage ? "<b>" + i + "</b> " : "<a href=\"" + url + i + "\">" + i + "</a> ");
            if (curPage < pageCount)
                sb.Append("<a href=\"" + url + (curPage + 1) + "\">下一页</a> <a href=\"" + url + pageCount + "\">尾页</a> ");
            sb.Append("第" + curPage + "/" + pageCount + "页");
            return sb.ToString();
        }
    }
}
