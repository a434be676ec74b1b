/*
 * Shared helpers called by the pages: response caching headers, SHA1 hashing, random digit
 * strings, the client address, the admin name from the site cookie, HTML encoding, deleting
 * uploaded files, filtering a DataTable, and converting or checking strings. The two deletion
 * entry points, DelPicUrl and DelContentPic, both end in DelFile, which removes a file only when
 * its resolved path lies under SitePath + "UploadFiles". The only state the helpers share is one
 * Random, and RndNum locks it for each use.
 */
using System;
using System.Configuration;
using System.Data;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;

namespace Z_Common
{
    /// <summary>
    /// 公共函数
    /// </summary>
    public class Inc
    {
        /// <summary>
        /// A single instance for the whole application, because separate Random objects created
        /// close together can get the same seed and give the same digits. RndNum locks it because
        /// Random is not thread-safe.
        /// </summary>
        private static readonly Random rnd = new Random();

        /// <summary>
        /// 禁止页面缓存
        /// </summary>
        public static void nocache()
        {
            HttpResponse Response = HttpContext.Current.Response;
            Response.Buffer = true;
            Response.ExpiresAbsolute = DateTime.Now.AddDays(-1);
            Response.Expires = 0;
            Response.CacheControl = "no-cache";
            Response.AddHeader("Pragma", "No-Cache");
        }

        /// <summary>
        /// SHA1加密，与FormsAuthentication.HashPasswordForStoringInConfigFile(s,"SHA1")相同
        /// </summary>
        public static string SHA1(string str)
        {
            // The string is hashed as UTF-8 bytes and then hex-encoded in upper case with the
            // dashes removed, giving 40 characters; for example, "abc" gives
            // A9993E364706816ABA3E25717850C26C9CD0D89D. A null string throws
            // ArgumentNullException.
            using (System.Security.Cryptography.SHA1 sha = System.Security.Cryptography.SHA1.Create())
                return BitConverter.ToString(sha.ComputeHash(Encoding.UTF8.GetBytes(str))).Replace("-", "");
        }

        /// <summary>
        /// 生成n位随机数字
        /// </summary>
        public static string RndNum(int n)
        {
            // The result is a string so that leading zeros survive, as in "0472" for n = 4. An n
            // of zero or less gives "".
            StringBuilder sb = new StringBuilder();
            lock (rnd)
                for (int i = 0; i < n; i++)
                    sb.Append(rnd.Next(10));
            return sb.ToString();
        }

        /// <summary>
        /// 取得客户端真实IP
        /// </summary>
        public static string GetRealIP()
        {
            HttpRequest Request = HttpContext.Current.Request;
            string ip = Request.ServerVariables["HTTP_X_FORWARDED_FOR"];
            if (!string.IsNullOrEmpty(ip))
                return ip.Split(',')[0].Trim();
            return Request.ServerVariables["REMOTE_ADDR"];
        }

        /// <summary>
        /// 当前登陆的管理员用户名
        /// </summary>
        public static string LoginAdminUserName()
        {
            // The cookie name comes from the SiteCookie app setting. A missing cookie or a missing
            // key gives "" rather than null, so callers can compare the result without a null
            // check.
            HttpCookie cookie = HttpContext.Current.Request.Cookies[ConfigurationManager.AppSettings["SiteCookie"]];
            if (cookie == null || cookie.Values["AdminUserName"] == null)
                return "";
            return cookie.Values["AdminUserName"];
        }

        /// <summary>
        /// HTML编码，保存前使用
        /// </summary>
        public static string Htmls(string str)
        {
            return HttpUtility.HtmlEncode(str ?? "");
        }

        /// <summary>
        /// 删除以|||分隔的本地图片文件
        /// </summary>
        public static void DelPicUrl(string picUrl)
        {
            if (string.IsNullOrEmpty(picUrl))
                return;
            // For example, "a.jpg|||b.jpg|||" deletes two files, because the empty entry after the
            // last separator is dropped. Each entry is trimmed first.
            foreach (string url in picUrl.Split(new string[] { "|||" }, StringSplitOptions.RemoveEmptyEntries))
                DelFile(url.Trim());
        }

        /// <summary>
        /// 删除内容中上传的图片
        /// </summary>
        public static void DelContentPic(string content)
        {
            if (string.IsNullOrEmpty(content))
                return;
            // The content is decoded first because it is stored HTML-encoded. The capture stops
            // the src value at a quote, whitespace or '>', and only URLs that contain
            // "UploadFiles/" go on to DelFile.
            foreach (Match m in Regex.Matches(HttpUtility.HtmlDecode(content), "<img[^>]+src\\s*=\\s*[\"']?([^\"'\\s>]+)", RegexOptions.IgnoreCase))
                if (m.Groups[1].Value.IndexOf("UploadFiles/", StringComparison.OrdinalIgnoreCase) >= 0)
                    DelFile(m.Groups[1].Value);
        }

        private static void DelFile(string url)
        {
            if (url.Length == 0 || url.ToLower().IndexOf("http://") >= 0)
                return;
            string path = Path.GetFullPath(HttpContext.Current.Server.MapPath(url));
            // Both paths go through GetFullPath so that ".." segments are resolved before the
            // prefix check. The trailing separator stops a sibling folder such as "UploadFilesOld"
            // from matching. A file that does not exist is passed over silently.
            string upDir = Path.GetFullPath(HttpContext.Current.Server.MapPath(ConfigurationManager.AppSettings["SitePath"] + "UploadFiles")) + Path.DirectorySeparatorChar;
            if (path.StartsWith(upDir, StringComparison.OrdinalIgnoreCase) && File.Exists(path))
                File.Delete(path);
        }

        /// <summary>
        /// 在DataTable中筛选、排序，取前top条，top为0时取全部
        /// </summary>
        public static DataTable TableSearch(DataTable dt, string filter, int top, string sort)
        {
            // Clone copies the schema but no rows. Select applies the filter and sort expressions
            // in DataColumn expression syntax. With top = 3 and 10 matching rows, 3 rows are
            // imported; with top of 0 or less, all matching rows are imported.
            DataTable result = dt.Clone();
            DataRow[] rows = dt.Select(filter, sort);
            for (int i = 0; i < rows.Length && (top <= 0 || i < top); i++)
                result.ImportRow(rows[i]);
            return result;
        }

        /// <summary>
        /// 截取字符串，超出部分以suffix代替
        /// </summary>
        public static string LenStr(string str, int len, string suffix)
        {
            // A null string, a len of zero or less, or a string that already fits is returned as
            // it is, with no suffix. For example, ("abcdef", 3, "...") gives "abc...".
            if (str == null || len <= 0 || str.Length <= len)
                return str;
            return str.Substring(0, len) + suffix;
        }

        /// <summary>
        /// 转换为整数，失败时返回0
        /// </summary>
        public static int Cint32(string str)
        {
            int i;
            // Null, blank, decimal and out-of-range input all give 0, so a result of 0 cannot be
            // told apart from the input "0".
            return int.TryParse(str, out i) ? i : 0;
        }

        /// <summary>
        /// 是否为数字
        /// </summary>
        public static bool isNum(string str)
        {
            // Only unsigned digit strings pass, but they can be of any length, so a true result
            // does not mean that Cint32 will parse the value.
            return !string.IsNullOrEmpty(str) && Regex.IsMatch(str, "^[0-9]+$");
        }

        /// <summary>
        /// 是否为整数
        /// </summary>
        public static bool IsInteger(string str)
        {
            return !string.IsNullOrEmpty(str) && Regex.IsMatch(str, "^-?[0-9]+$");
        }
    }
}
