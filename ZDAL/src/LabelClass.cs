/*
 * Static data access for the LabelClass table, which groups labels by type: list, single lookup,
 * insert, edit and batch delete. Each method fills the per-thread sSql and hands it to DBFun.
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
	public class LabelClass
	{
        /// <summary>
        /// Protected, so a derived class shares this per-thread SQL text.
        /// </summary>
        [ThreadStatic]
        protected static string sSql;
        /// <summary>
        /// 所有标签类型
        /// </summary>
        /// <returns></returns>
        public static DataTable allLabelClass()
        {
            // Newest type first.
            sSql = "Select * From [LabelClass] order by LabelClassID desc";
            return DBFun.dataTable(sSql);
        }
        /// <summary>
        /// 查看单条记录
        /// </summary>
        /// <param name="LCID">标签类型ID</param>
        /// <returns></returns>
        public static DataRow oneLabelClass(int LCID)
        {
            sSql = "Select * from [LabelClass] where LabelClassID=" + LCID + "";
            return DBFun.GetDataRow(sSql);
        }
        /// <summary>
        /// 添加标签类型
        /// </summary>
        /// <param name="l">对象</param>
        /// <returns></returns>
        public static bool insertLabelClass(Z_Model.LabelClass l)
        {
            // The model's ClassName and ClassIntro map to the LabelClassName and Intro columns.
            sSql = "Insert into [LabelClass](LabelClassName,Intro)values('" + SqlSafe.Quote(l.ClassName) + "','" + SqlSafe.Quote(l.ClassIntro) + "')";
            if (DBFun.ExecuteUpdate(sSql))
                return true;
            else
                return false;
        }
        /// <summary>
        /// 修改标签类型
        /// </summary>
        /// <param name="l"></param>
        /// <returns></returns>
        public static bool EditLabelClass(Z_Model.LabelClass l,int LCID)
        {
            // Only the name and intro change; the row is chosen by LCID, not by any ID on the
            // model object.
            sSql = "update [LabelClass] set LabelClassName='" + SqlSafe.Quote(l.ClassName) + "',Intro='" + SqlSafe.Quote(l.ClassIntro) + "' where LabelClassID=" + LCID + " ";
            if (DBFun.ExecuteUpdate(sSql))
                return true;
            else
                return false;
        }
        /// <summary>
        /// 批量删除标签类型
        /// </summary>
        /// <param name="LCID"></param>
        /// <returns></returns>
        public static bool DelLabelClass(string LCID)
        {
            // Deletes only LabelClass rows; Label rows whose ClassID matches a removed type are
            // not touched here. LCID is filtered to digits and commas, as in "2,4".
            sSql = "delete from [LabelClass] where LabelClassID in(" + SqlSafe.IdList(LCID) + ")";
            if (DBFun.ExecuteUpdate(sSql))
                return true;
            else
                return false;
        }
	}
}
