using System;
using System.Text;

namespace Z_DAL
{
    /// <summary>
    /// SQL文本处理
    /// </summary>
    internal static class SqlSafe
    {
        /// <summary>
        /// 转义字符串中的单引号
        /// </summary>
        /// <param name="value">值</param>
        /// <returns></returns>
        public static string Quote(object value)
        {
            // Doubling each single quote keeps the value inside its SQL string literal. A null
            // value becomes an empty string, because Convert.ToString(object) returns that for
            // null. A DateTime is written as yyyy-MM-dd HH:mm:ss.
            return (value is DateTime ? ((DateTime)value).ToString("yyyy-MM-dd HH:mm:ss") : Convert.ToString(value)).Replace("'", "''");
        }
        /// <summary>
        /// ID列表只保留数字和逗号
        /// </summary>
        /// <param name="ids">ID列表</param>
        /// <returns></returns>
        public static string IdList(string ids)
        {
            // A null list passes through unchanged, so the caller's "in(" ... ")" text gets
            // nothing between the brackets.
            if (ids == null)
                return ids;
            StringBuilder sb = new StringBuilder();
            foreach (char ch in ids)
            {
                // Only digits and commas are kept, and everything else is dropped without notice.
                // For example, "12, 7;x" becomes "12,7".
                if ((ch >= '0' && ch <= '9') || ch == ',')
                    sb.Append(ch);
            }
            return sb.ToString();
        }
    }
}
