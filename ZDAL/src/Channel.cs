/*
 * Static data access for the Channel (module) table: each method writes its SQL into the
 * per-thread sSql field and hands it to DBFun, which runs it and returns a bool, a DataTable or a
 * DataRow. Text values from the Z_Model.Channel object go through SqlSafe.Quote, while display,
 * showclass and the integer IDs are concatenated unquoted. Nothing is kept between calls except
 * the last SQL text built on the calling thread.
 */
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
	public class Channel
	{
		/// <summary>
		/// ThreadStatic gives each thread its own copy, so two requests building SQL at once don't
		/// overwrite each other's text; the field is public, so other code can read the last
		/// statement built on its own thread.
		/// </summary>
		[ThreadStatic]
		public static string sSql;
		/// <summary>
        /// 增加模块
        /// </summary>
        /// <param name="channelname">模块名</param>
        /// <param name="itemname">栏目名称</param>
        /// <param name="type">模块类型</param>
        /// <param name="intro">模块说明</param>
        /// <param name="display">模块状态</param>
        /// <param name="showclass">栏目显示</param>
        /// <param name="orderid">排序</param>
        /// <param name="channelurl">模块URL</param>
        /// <param name="target">打开方式</param>
        /// <param name="metakey">META标签关键字</param>
        /// <returns></returns>
        public static bool insert(Z_Model.Channel c)
        {            
            // SqlSafe.Quote doubles each single quote, so O'Brien goes into the literal as
            // O''Brien and the database stores O'Brien; orderid is written as a quoted string, not
            // a number.
            sSql = "insert into [Channel]([channelname],[itemname],[type],[intro],[display],[showclass],[orderid],ChannelUrl,Target,[ChannelKey])values" +
                "('" + SqlSafe.Quote(c.channelname) + "','" + SqlSafe.Quote(c.itemname) + "','" + SqlSafe.Quote(c.type) + "','" + SqlSafe.Quote(c.intro) + "'," + c.display + "," + c.showclass + ",'" + SqlSafe.Quote(c.orderid) + "','" + SqlSafe.Quote(c.channelurl) + "','" + SqlSafe.Quote(c.target) + "','" + SqlSafe.Quote(c.metakey) + "')";
            if (DBFun.ExecuteUpdate(sSql))
                return true;
            else
                return false;
        }
        /// <summary>
        /// 所有模块的列表
        /// </summary>
        /// <returns></returns>
        public static DataTable allchannel()
        {
            // Sorted by orderid ascending, then newest channelid first among channels with the
            // same orderid.
            sSql = "select * From [Channel] order by orderid,channelid desc";
            return DBFun.dataTable(sSql);
        }
        /// <summary>
        /// 根据ID删除模块
        /// </summary>
        /// <param name="CID">模块ID</param>
        /// <returns></returns>
        public static bool isDel(int CID)
        {
            sSql = "delete From [Channel] where channelid=" + CID + " ";
            if (DBFun.ExecuteUpdate(sSql))
                return true;
            else
                return false;
        }
        /// <summary>
        /// 查看单个模块
        /// </summary>
        /// <param name="CID">模块ID</param>
        /// <returns></returns>
        public static DataRow oneChannel(int CID)
        {
            sSql = "select * From [channel] where channelid=" + CID + "";
            return DBFun.GetDataRow(sSql);
        }
        /// <summary>
        /// 修改模块
        /// </summary>
        /// <param name="channelname">模块名</param>
        /// <param name="itemname">栏目名称</param>
        /// <param name="intro">模块说明</param>
        /// <param name="display">模块状态</param>
        /// <param name="showclass">栏目显示</param>
        /// <param name="orderid">排序</param>
        /// <param name="channelurl">模块URL</param>
        /// <param name="target">打开方式</param>
        /// <param name="metakey">META标签关键字</param>
        /// <param name="CID">模块ID</param>
        /// <returns></returns>
        public static bool edit(Z_Model.Channel c, int CID)
        {
            // The type column is not in the SET list, so a channel keeps the type it was inserted
            // with; only the row whose channelID equals CID is changed.
            sSql = "update [channel] set channelname='" + SqlSafe.Quote(c.channelname) + "',itemname='" + SqlSafe.Quote(c.itemname) + "',intro='" + SqlSafe.Quote(c.intro) + "',display=" + c.display + ",showclass=" + c.showclass +
                ",orderid='" + SqlSafe.Quote(c.orderid) + "',channelUrl='" + SqlSafe.Quote(c.channelurl) + "',target='" + SqlSafe.Quote(c.target) + "',ChannelKey='" + SqlSafe.Quote(c.metakey) + "'  where channelID=" + CID + "";
            if (DBFun.ExecuteUpdate(sSql))
                return true;
            else
                return false;
        }
        /// <summary>
        /// 判断是否存在此模块
        /// </summary>
        /// <param name="channelid">模块ID</param>
        /// <param name="channeltype">模块类型</param>
        /// <returns></returns>
        public static bool CheckChannel(int channelid, int channeltype)
        {
            // Returns DBFun.SearchTable's answer for a row matching both the ID and the Type, so
            // an existing ID stored under another type does not count as a match.
            sSql = "Select * From [Channel] where ChannelID=" + channelid + " and Type=" + channeltype + " ";
            if (DBFun.SearchTable(sSql))
                return true;
            else
                return false;
        }
	}
}
