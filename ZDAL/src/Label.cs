/*
 * Static data access for the Label table: list, insert, edit, batch delete, single lookup and
 * lookup by name. Each method writes SQL to the per-thread sSql and runs it through DBFun. Strings
 * go through SqlSafe.Quote, while ClassID and Sort are inserted as unquoted numbers.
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
	/// <summary>
    ///     标签Dal
    /// </summary>
    public class Label
    {
        /// <summary>
        /// SQL text field, one per thread, protected so subclasses can reach it.
        /// </summary>
        [ThreadStatic]
        protected static string sSql;
        /// <summary>
        /// 所以标签列表
        /// </summary>
        /// <returns></returns>
        public static DataTable allLabel()
        {
            // There is no WHERE or ORDER BY, so the row order is whatever the database returns.
            sSql = "Select * From Label";
            return DBFun.dataTable(sSql);
        }
        /// <summary> 
        /// 添加标签
        /// </summary>
        /// <param name="l">对象</param>
        /// <returns></returns>
        public static bool insertLabel(Z_Model.Label l)
        {
            // ClassID and Sort are written without quotes, so they must format as numbers;
            // AddTime, if it is a DateTime, is written as yyyy-MM-dd HH:mm:ss by SqlSafe.Quote.
            sSql = "insert into [Label](CLassID,LabelName,Intro,LabelContent,sort,addtime)values" + "(" + l.ClassID + ",'" + SqlSafe.Quote(l.LabelName) + "','" + SqlSafe.Quote(l.Intro) + "','" + SqlSafe.Quote(l.LabelContent) + "'," + l.Sort + ",'" + SqlSafe.Quote(l.AddTime) + "')";
            if (DBFun.ExecuteUpdate(sSql))
                return true;
            else
                return false;
        }
        /// <summary>
        /// 修改标签
        /// </summary>
        /// <param name="l">对象</param>
        /// <param name="LabelID">标签ID</param>
        /// <returns></returns>
        public static bool EditLabel(Z_Model.Label l, int LabelID)
        {
            // AddTime is not in the SET list, so editing keeps the time the label was first added.
            sSql = "update [Label] set ClassID=" + l.ClassID + ",LabelName='" + SqlSafe.Quote(l.LabelName) + "',intro='" + SqlSafe.Quote(l.Intro) + "',labelcontent='"
                + SqlSafe.Quote(l.LabelContent) + "',sort=" + l.Sort + " where LabelID=" + LabelID + " ";
            if (DBFun.ExecuteUpdate(sSql))
                return true;
            else
                return false;
        }
        /// <summary>
        /// 批量删除标签
        /// </summary>
        /// <param name="LabelID">标签ID</param>
        /// <returns></returns>
        public static bool DelLabel(string LabelID)
        {
            // LabelID takes a comma-separated list; IdList keeps only digits and commas, so "5,9"
            // deletes two labels in one statement.
            sSql = "delete from [Label] where LabelID in(" + SqlSafe.IdList(LabelID) + ")";
            if (DBFun.ExecuteUpdate(sSql))
                return true;
            else
                return false;
        }
        /// <summary>
        /// 查看单条记录
        /// </summary>
        /// <param name="LabelID">标签ID</param>
        /// <returns></returns>
        public static DataRow oneLabel(int LabelID)
        {
            sSql = "Select * From [Label] where LabelID=" + LabelID + "";
            return DBFun.GetDataRow(sSql);
        }
        /// <summary>
        /// 查看标签名,检查是否存在
        /// </summary>
        /// <param name="LabelName">标签名</param>
        /// <returns></returns>
        public static DataRow CheckLabel(string LabelName)
        {
            // Matches the exact name; the caller learns whether a label already exists from the
            // row that DBFun.GetDataRow returns.
            sSql = "Select * From [Label] where LabelName='" + SqlSafe.Quote(LabelName) + "'";
            return DBFun.GetDataRow(sSql);
        }
    }
}
