/*
 * Shared helpers for the business layer live here. DelPicUrl finds the picture files that belong
 * to records of one content type: it selects the body text and picture path columns for the given
 * IDs and hands them to Z_Common.Inc.DelContentPic and DelPicUrl. It deletes no rows, so callers
 * must run it before the rows are deleted, or the selects find nothing. SafeIdList reduces a
 * comma-separated ID string to its integer parts; it is used for the ID lists built into SQL here
 * and in Article, Product and FriendLink.
 */
using System;
using System.Data;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace Z_BLL
{
    /// <summary>
    /// 包含文件
    /// </summary>
    public class Include
    {
        /// <summary>
        /// 删除信息中的图片
        /// </summary>
        public static void DelPicUrl(string id, int channelType)
        {
            string strContent = "";
            string strPic = "";
            string strPicthumb = "";
            string safeId = SafeIdList(id);
            DataTable dt;
            // channelType selects the table: 1 is Article, 2 Simple, 3 Product, 4 Works together
            // with WorksInfo, 5 FriendLink logos and 7 SystemClass class images. 6 and any other
            // value do nothing.
            switch (channelType)
            {
                case 1:
                    dt = DBFun.dataTable("select content,DefaultPicUrl From [Article] where ArticleID in(" + safeId + ")");
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        strContent += dt.Rows[i]["content"];
                        // Body texts are joined directly, while each picture path is followed by
                        // "|||".
                        strPic += dt.Rows[i]["DefaultPicUrl"] + "|||";
                    }
                    Z_Common.Inc.DelContentPic(strContent);
                    Z_Common.Inc.DelPicUrl(strPic);
                    break;
                case 2:
                    dt = DBFun.dataTable("select content From [Simple] where SimpleID in (" + safeId + ")");
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        strContent += dt.Rows[i]["content"];
                    }
                    Z_Common.Inc.DelContentPic(strContent);
                    break;
                case 3:
                    dt = new DataTable();
                    dt = DBFun.dataTable("select content,DefaultPicUrl From [Product] where ProductID in(" + safeId + ")");
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        strContent += dt.Rows[i]["content"];
                        strPic += dt.Rows[i]["DefaultPicUrl"] + "|||";
                    }
                    Z_Common.Inc.DelContentPic(strContent);
                    Z_Common.Inc.DelPicUrl(strPic);
                    break;
                case 4:
                    dt = new DataTable();
                    dt = DBFun.dataTable("select content,DefaultPicUrl,DefaultPicUrlthumb From [Works] where WorksID in(" + safeId + ")");
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        strContent += dt.Rows[i]["content"];
                        strPic += dt.Rows[i]["DefaultPicUrl"] + "|||";
                        // Thumbnail paths are collected separately and passed in a call of their
                        // own.
                        strPicthumb += dt.Rows[i]["DefaultPicUrlthumb"] + "|||";
                    }
                    Z_Common.Inc.DelContentPic(strContent);
                    Z_Common.Inc.DelPicUrl(strPic);
                    Z_Common.Inc.DelPicUrl(strPicthumb);
                    // WorksInfo intro text and picture paths are appended to the same strings
                    // already filled from Works, and both calls run again on the combined text.
                    dt = DBFun.dataTable("select InfoIntro,InfoPicURL From [WorksInfo] where WorksID in(" + safeId + ")");
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        strContent += dt.Rows[i]["InfoIntro"];
                        strPic += dt.Rows[i]["InfoPicURL"] + "|||";
                    }
                    Z_Common.Inc.DelContentPic(strContent);
                    Z_Common.Inc.DelPicUrl(strPic);
                    break;
                case 5:
                    dt = DBFun.dataTable("select LinkLOGO From [FriendLink] where LinkID in(" + safeId + ")");
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        strPic += dt.Rows[i]["LinkLOGO"] + "|||";
                    }
                    Z_Common.Inc.DelPicUrl(strPic);

                    break;
                case 6:
                    break;
                case 7:
                    dt = DBFun.dataTable("Select ClassImg From SystemClass Where ClassID in(" + safeId + ")");
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        strPic += dt.Rows[i]["ClassImg"] + "|||";
                    }
                    Z_Common.Inc.DelPicUrl(strPic);
                    break;
            }


        }

        /// <summary>
        /// 只保留以逗号分隔的整数ID
        /// </summary>
        internal static string SafeIdList(string ids)
        {
            // Null or empty input is returned unchanged.
            if (string.IsNullOrEmpty(ids))
                return ids;
            StringBuilder sb = new StringBuilder();
            foreach (string part in ids.Split(','))
            {
                int value;
                // Each part is trimmed and kept only if int.TryParse accepts it, so " 3, x,7 "
                // gives "3,7" and input with no numbers gives "". Kept values are written back
                // from the parsed int, so "007" becomes "7" and "+5" becomes "5".
                if (int.TryParse(part.Trim(), out value))
                {
                    // A comma is added only between kept values, never leading or trailing.
                    if (sb.Length > 0)
                        sb.Append(',');
                    sb.Append(value);
                }
            }
            return sb.ToString();
        }
    }
}
