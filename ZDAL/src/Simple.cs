using System;
using System.Data;
using System.Data.OleDb;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.SessionState;
using Z_Model;

namespace Z_DAL
{
	/// <summary>
	/// Static data access for simple content pages, stored in the same tree shape as categories
	/// (ParentID, ClassPath, ClassSort).
	/// </summary>
	public class Simple
	{
        [ThreadStatic]
        private static string sSql;
        #region 读取
        /// <summary>
        /// 读取内容
        /// </summary>
        /// <param name="parentid">一级分类</param>
        /// <param name="channelid">栏目ID</param>
        /// <returns></returns>
        public static DataView SimpleList(int parentid, int channelid)
        {
            // Pages are sorted by ClassSort first; simpleid only orders pages that share a sort
            // value. The result is a DataView so callers can filter or sort it further.
            sSql = "select * from [Simple] where parentid=" + parentid + " and [channelID]=" + channelid + " order by ClassSort,simpleid";
            return DBFun.GetDataView(sSql);
        }
        /// <summary>
        /// 添加内容
        /// </summary>
        /// <param name="title">标题</param>
        /// <param name="content">内容</param>
        /// <param name="classpath">路径</param>
        /// <param name="parentid">父级分类</param>
        /// <param name="classsort">排序</param>
        /// <param name="channelid">栏目ID</param>
        /// <param name="metakey">关键字</param>
        /// <returns></returns>
        public static bool insertSimple(Z_Model.Simple s)
        {
            // ParentID, ClassSort and channelid are written as quoted strings.
            sSql = "insert into [Simple]([Title],[Content],[ClassPath],[ParentID],[ClassSort],[channelid],[SimpleKey])values('" + SqlSafe.Quote(s.title) + "','" +
                SqlSafe.Quote(s.content) + "','" + SqlSafe.Quote(s.classpath) + "','" + SqlSafe.Quote(s.parentid) + "','" + SqlSafe.Quote(s.classsort) + "','" + SqlSafe.Quote(s.channelid) + "','" + SqlSafe.Quote(s.metakey) + "')";
            return DBFun.ExecuteUpdate(sSql);
        }
        /// <summary>
        /// 查看单个内容
        /// </summary>
        /// <param name="Simpleid">内容ID</param>
        /// <returns></returns>
        public static DataRow oneSimple(int Simpleid)
        {
            sSql = "select * From [Simple] where [Simpleid]=" + Simpleid;
            return DBFun.GetDataRow(sSql);
        }
        /// <summary>
        /// 修改内容
        /// </summary>
        /// <param name="title">标题</param>
        /// <param name="content">内容</param>
        /// <param name="classpath">路径</param>
        /// <param name="parentid">父级分类</param>
        /// <param name="classsort">排序</param>
        /// <param name="metakey">关键字</param>
        /// <param name="Simpleid">内容ID</param>
        /// <returns></returns>
        public static bool editSimple(Z_Model.Simple s, int Simpleid)
        {
            // channelid is left out, so a page stays in its module when it is edited.
            sSql = "update [Simple] set [Title]='" + SqlSafe.Quote(s.title) + "',[Content]='" + SqlSafe.Quote(s.content) + "',[ClassPath]='" + SqlSafe.Quote(s.classpath) + "',[ClassSort]='" + SqlSafe.Quote(s.classsort) + "',[ParentID]='" + SqlSafe.Quote(s.parentid) + "',[Simplekey]='" + SqlSafe.Quote(s.metakey) + "' where [Simpleid]=" + Simpleid;
            return DBFun.ExecuteUpdate(sSql);
        }

        #endregion
        #region 删除
        /// <summary>
        /// 删除内容
        /// </summary>
        /// <param name="Simpleid">内容ID</param>
        /// <returns></returns>
        public static bool delSimple(int Simpleid)
        {
            sSql = "delete from [Simple] where [SimpleID]=" + Simpleid;
            if (DBFun.ExecuteUpdate(sSql))
                return true;
            else
                return false;
        }
        /// <summary>
        /// 删除内容(根据路径)
        /// </summary>
        /// <param name="simplePath">内容路径</param>
        /// <returns></returns>
        public static bool delSimplePath(string simplePath)
        {
            // The pages at this path and at every path beneath it ("0|4" and "0|4|9", not "0|45"),
            // which removes a page's children together with every page beneath them.
            sSql = "delete from [Simple] where [ClassPath]='" + SqlSafe.Quote(simplePath) + "' or [ClassPath] like '" + SqlSafe.Quote(simplePath) + "|%'";
            if (DBFun.ExecuteUpdate(sSql))
                return true;
            else
                return false;
        }
        /// <summary>
        /// 读取当前栏目中第一个内容，主要用于关于我们模块！！！
        /// </summary>
        /// <param name="channelid">栏目ID</param>
        /// <returns></returns>
        public static DataRow firstSimple(int channelid)
        {
            // The lowest SimpleID in the module, meaning the earliest page added. This is the
            // single page used by an "about us" style module.
            sSql = "Select * From [Simple] where channelID=" + channelid + " order by SimpleID asc ";
            return DBFun.GetDataRow(sSql);
        }
        /// <summary>
        /// 当前模块全部删除
        /// </summary>
        /// <param name="channelid">模块id</param>
        /// <returns></returns>
        public static bool delChannel(int channelid)
        {
            // Removes all content pages of one module.
            sSql = "delete from [Simple] where [channelid]=" + channelid + "";
            if (DBFun.ExecuteUpdate(sSql))
                return true;
            else
                return false;
        }
        #endregion
	}  
}
