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
	/// Static data access for SystemClass categories. Categories form a tree through ParentID and
	/// ClassPath, and each category belongs to one ChannelID.
	/// </summary>
	public class SystemClass
	{
        [ThreadStatic]
        private static string sSql;
        #region 读取
        /// <summary>
        /// 读取分类
        /// </summary>
        /// <param name="parentid">一级分类</param>
        /// <param name="channelid">栏目ID</param>
        /// <returns></returns>
        public static DataTable sysClassList(int parentid, int channelid)
        {
            // Categories are sorted by ClassSort first. ClassID descending only orders categories
            // that share the same sort value.
            sSql = "select * from [SystemClass] where [ParentID]=" + parentid + " and [ChannelID]=" + channelid + " order by ClassSort asc,ClassID desc";
            return DBFun.dataTable(sSql);
        }
        /// <summary>
        /// 添加分类
        /// </summary>
        /// <param name="classname">分类名称</param>
        /// <param name="classcontent">分类简介</param>
        /// <param name="classpath">路径事件</param>
        /// <param name="parentid">父类ID</param>
        /// <param name="classsort">排序</param>
        /// <param name="channelid">栏目ID</param>
        /// <param name="classimg">栏目图</param>
        /// <returns></returns>
        public static bool insertClass(Z_Model.SystemClass c)
        {
            // The numeric fields ParentID, ClassSort and channelid are written as quoted strings,
            // so the database has to convert the text to the column type.
            sSql = "insert into [SystemClass]([ClassName],[ClassContent],[ClassPath],[ParentID],[ClassSort],[channelid],[classimg],[ClassKey])values('" + SqlSafe.Quote(c.classname) + "','" +
                SqlSafe.Quote(c.classcontent) + "','" + SqlSafe.Quote(c.classpath) + "','" + SqlSafe.Quote(c.parentid) + "','" + SqlSafe.Quote(c.classsort) + "','" + SqlSafe.Quote(c.channelid) + "','" + SqlSafe.Quote(c.classimg) + "','" + SqlSafe.Quote(c.metaKey) + "')";
            return DBFun.ExecuteUpdate(sSql);
        }
        /// <summary>
        /// 查看单个栏目
        /// </summary>
        /// <param name="classid">栏目ID</param>
        /// <returns></returns>
        public static DataRow oneClass(int classid)
        {
            sSql="select * From [SystemClass] where [classid]=" + classid;
            return DBFun.GetDataRow(sSql);
        }
        /// <summary>
        /// 修改
        /// </summary>
        /// <param name="classname">分类名</param>
        /// <param name="classcontent">分类简介</param>
        /// <param name="classpath">分类事件</param>
        /// <param name="classsort">排序</param>
        /// <param name="parentid">父级分类</param>
        /// <param name="classimg">栏目图</param>
        /// <param name="classid">分类ID</param>
        /// <returns></returns>
        public static bool editClass(Z_Model.SystemClass c, int classid)
        {
            // ChannelID is not part of the update, so a category stays in the module it was
            // created in.
            sSql = "update [SystemClass] set [ClassName]='" + SqlSafe.Quote(c.classname) + "',[ClassContent]='" + SqlSafe.Quote(c.classcontent) + "',[ClassPath]='" + SqlSafe.Quote(c.classpath) + "',[ClassSort]='" + SqlSafe.Quote(c.classsort) + "',[ParentID]='" + SqlSafe.Quote(c.parentid)
                + "',[classimg]='" + SqlSafe.Quote(c.classimg) + "',[ClassKey]='" + SqlSafe.Quote(c.metaKey) + "' where [Classid]=" + classid;
            return DBFun.ExecuteUpdate(sSql);
        }
        #endregion
        #region 删除
        /// <summary>
        /// 删除分类
        /// </summary>
        /// <param name="classid">分类ID</param>
        /// <returns></returns>
        public static bool delClass(int classid)
        {
            sSql = "delete from [SystemClass] where [ClassID]=" + classid;
            if (DBFun.ExecuteUpdate(sSql))
                return true;
            else
                return false;
        }
        /// <summary>
        /// 删除分类(根据路径)
        /// </summary>
        /// <param name="ClassPath">分类路径</param>
        /// <returns></returns>
        public static bool delClassPath(string ClassPath)
        {
            // The categories at this path and at every path beneath it ("0|4" and "0|4|9", not
            // "0|45"), which means the whole subtree.
            sSql = "delete from [SystemClass] where [ClassPath]='" + SqlSafe.Quote(ClassPath) + "' or [ClassPath] like '" + SqlSafe.Quote(ClassPath) + "|%'";
            if (DBFun.ExecuteUpdate(sSql))
                return true;
            else
                return false;
        }

        /// <summary>
        /// 删除分类前查找此模块子类
        /// </summary>
        /// <param name="ClassPath">当前分类路径</param>
        /// <returns></returns>

        public static DataTable sClassPath(string ClassPath)
        {
            // The same match as delClassPath, used to collect the subtree's IDs before it is
            // deleted. It returns only ClassID, highest first.
            sSql = "select [ClassID] From [SystemClass] where [ClassPath]='" + SqlSafe.Quote(ClassPath) + "' or [ClassPath] like '" + SqlSafe.Quote(ClassPath) + "|%' order by ClassID desc";
            return DBFun.dataTable(sSql);
        }

        /// <summary>
        /// 当前模块全部删除
        /// </summary>
        /// <param name="channelid">模块id</param>
        /// <returns></returns>
        public static bool delChannel(int channelid)
        {
            // Removes every category of a module, whatever its depth in the tree.
            sSql = "delete from [SystemClass] where [channelid]=" + channelid + "";
            if (DBFun.ExecuteUpdate(sSql))
                return true;
            else
                return false;
        }
        #endregion
	}
}
