/*
 * Article business logic is mostly thin pass-throughs to Z_DAL.Article for saving, listing, review
 * state and the recycle bin. Two methods add logic of their own. isdel reads the article bodies
 * and cover picture paths before deleting the rows, so the files those values refer to can be
 * removed afterwards. PClassNews widens a class ID to that class plus the IDs
 * SystemClass.sClassPath returns for its path, then queries articles for the whole list.
 */
using System;
using System.Data;
using Z_Model;
using Z_DAL;
using System.Web.UI.WebControls;

namespace Z_BLL
{
    /// <summary>
    /// 文章业务逻辑层
    /// </summary>
    public class Article
    {

        #region 文章管理

        /// <summary>
        /// 添加文章
        /// </summary>
        public static bool insert(Z_Model.Article a)
        {
            if (Z_DAL.Article.insert(a))
                return true;
            else
                return false;
        }

        /// <summary>
        /// 修改文章
        /// </summary>
        public static bool modify(Z_Model.Article a, int id)
        {
            if (Z_DAL.Article.modify(a, id))
                return true;
            else
                return false;
        }

        /// <summary>
        /// 文章放入回收站
        /// </summary>
        public static bool isRecycle(string id)
        {
            if (Z_DAL.Article.recycleNews(id))
                return true;
            else
                return false;
        }
        /// <summary>
        /// 回收文章
        /// </summary>
        public static bool ReNews(string id) 
        {
            if (Z_DAL.Article.ReNews(id))
                return true;
            else
                return false;
        }

        /// <summary>
        /// 删除文章
        /// </summary>
        /// <param name="id">文章ID</param>
        public static bool isdel(string id)
        {
            string strContent = "";
            string strDefaultpicurl = "";
            // The lookup must run before delnews, because the rows are gone afterwards. SafeIdList
            // keeps only the integer parts of the comma-separated id, so "4,9" selects two
            // articles.
            DataTable dt = DBFun.dataTable("select content,DefaultPicUrl From [Article] where ArticleID in(" + Include.SafeIdList(id) + ")");
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                // Bodies are concatenated without a separator, while each picture path is followed
                // by "|||", for example "a.jpg|||b.jpg|||".
                strContent += dt.Rows[i]["content"];
                strDefaultpicurl += dt.Rows[i]["DefaultPicUrl"] + "|||";
            }
            // Files are removed only when the row delete succeeds, so a failed delete leaves both
            // the rows and the pictures in place.
            if (Z_DAL.Article.delnews(id))
            {
                Z_Common.Inc.DelContentPic(strContent);
                Z_Common.Inc.DelPicUrl(strDefaultpicurl);
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// 获得文章列表
        /// </summary>
        public static DataTable allNews(int channelid)
        {
            return Z_DAL.Article.allNews(channelid);
        }

        /// <summary>
        /// 获得指定分类的文章
        /// </summary>
        /// <param name="classid">分类</param>
        public static DataTable classNews(string classid)
        {
            return Z_DAL.Article.ClassNews(classid);
        }

        /// <summary>
        /// 获得指定分类及其子类文章
        /// </summary>
        public static DataTable PClassNews(string classid)
        {
            string classpath;
            // Worked example: classid "12" whose row has ClassPath "0|3" gives the path "0|3|12".
            // classid then becomes "12," followed by sClassPath's list for that path, which always
            // ends in "0", giving for example "12,15,0". Convert.ToInt32 throws on a non-numeric
            // classid.
            DataRow dr = SystemClass.oneClass(Convert.ToInt32(classid));
            classpath = dr["ClassPath"].ToString();
            classpath = classpath + "|" + classid;
            classid += ",";
            classid += SystemClass.sClassPath(classpath);
            return Z_DAL.Article.ClassNews(classid);
        }

        /// <summary>
        /// 获得回收站文章列表
        /// </summary>
        public static DataTable recycleList(int channelid)
        {
            // Only the recycled articles of the channel are listed; the channel is passed as an
            // int.
            return Z_DAL.Article.recycleList(channelid);
        }

        /// <summary>
        /// 获得文章内容
        /// </summary>
        /// <param name="id">文章ID</param>
        public static DataRow oneNews(int id)
        {
            return Z_DAL.Article.oneNews(id);
        }
        /// <summary>
        /// 过审文章
        /// </summary>
        public static bool isChecked(string id) 
        {
            // The review flag is set for the id string as given; the string is passed unchanged.
            if (Z_DAL.Article.ischecked(id))
                return true;
            else
                return false;
        }
        /// <summary>
        /// 取消过审文章
        /// </summary>
        public static bool noChecked(string id)
        {
            if (Z_DAL.Article.nochecked(id))
                return true;
            else
                return false;
        }
        /// <summary>
        /// 更新文章点击数
        /// </summary>
        public static void updateHits(int id)
        {
            Z_DAL.Article.updateHits(id);
        }
        #endregion
    }
}
