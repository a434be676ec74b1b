/*
 * Writes, lists and deletes rows of the Log table through DBFun, building each SQL statement in
 * the per-thread sSql.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.SessionState;
using Z_Model;
using Z_DAL;
using System.Web.Security;

namespace Z_DAL
{
	public class Log
	{
        [ThreadStatic]
        private static string sSql;
        #region 添加
        /// <summary>
        /// 添加日志
        /// </summary>
        public static void insertLog(Z_Model.Log l)
        {
            sSql = "insert into [Log]([UserName],[LogTime],[LogType],[LogIP],[LogContent]) values ('" + SqlSafe.Quote(l.username) + "','" + SqlSafe.Quote(l.logtime) + "','" + SqlSafe.Quote(l.logtype) + "','" + SqlSafe.Quote(l.logip) + "','" + SqlSafe.Quote(l.content) + "')";
            // The bool from ExecuteUpdate is discarded, so a failed log write is not reported to
            // the caller.
            DBFun.ExecuteUpdate(sSql);
        }
        #endregion
        #region 读取
        /// <summary>
        /// 读取日志
        /// </summary>
        public static DataTable allLog()
        {
            sSql = "Select * From [Log] order by [LogID] desc";
            return DBFun.dataTable(sSql);
        }
        #endregion
        #region 删除
        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="id">ID</param>
        public static bool isDel(string id)
        {
            // Only entries at least three days old are removed, counted in whole days by
            // datediff('d', LogTime, now()). For example, a listed entry logged two days ago stays
            // in the table.
            sSql = "delete from [Log] where LogID in(" + SqlSafe.IdList(id) + ") and  datediff('d',LogTime,now())>=3 ";
            if (DBFun.ExecuteUpdate(sSql))
            {
                return true;
            }
            else
                return false;
        }
        #endregion
	}
}
