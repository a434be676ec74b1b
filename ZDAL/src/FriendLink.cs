/*
 * Static data access for the FriendLink table, covering insert, update, delete and three reads.
 * Each method builds SQL into its own thread's private sSql and passes it to DBFun. Text fields go
 * through SqlSafe.Quote, while display and isindex are written unquoted. Deletions take an ID list
 * filtered by SqlSafe.IdList.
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
	public class FriendLink
	{
        [ThreadStatic]
        private static string sSql;
        #region 添加（增）
        /// <summary>
        /// 添加友情链接
        /// </summary>
        /// <param name="linkname">友情链接名称</param>
        /// <param name="linkurl">友情链接网址</param>
        /// <param name="linktype">友情链接类型</param>
        /// <param name="linkLOGO">LOGO图片</param>
        /// <param name="addusername">添加人</param>
        /// <param name="addtime">添加时间</param>
        /// <param name="linkintro">链接介绍</param>
        /// <param name="display">显示状态</param>
        /// <param name="isindex">显示或隐藏状态</param>
        /// <param name="orderid">排序</param>
        /// <returns></returns>

        public static bool insert(Z_Model.FriendLink f)
        {
            // addtime is written only here; editLink's SET list leaves it out, so the original
            // time of adding survives every edit.
            sSql = "insert into [FriendLink]([linkname],[linkurl],[linktype],[linkLOGO],[addusername],[addtime],[linkintro],[display],[isindex],[orderid]) values" +
            "('" + SqlSafe.Quote(f.linkname) + "','" + SqlSafe.Quote(f.linkurl) + "','" + SqlSafe.Quote(f.linktype) + "','" + SqlSafe.Quote(f.linkLOGO) + "','" + SqlSafe.Quote(f.addusername) + "','" + SqlSafe.Quote(f.addtime) + "','" + SqlSafe.Quote(f.linkintro) + "'," + f.display + "," + f.isindex + ",'" + SqlSafe.Quote(f.orderid) + "')";
            if (DBFun.ExecuteUpdate(sSql))
                return true;
            else
                return false;
        }
        #endregion
        #region 修改（改）
        /// <summary>
        /// 修改友情链接
        /// </summary>
        /// <param name="linkname">友情链接名称</param>
        /// <param name="linkurl">友情链接网址</param>
        /// <param name="linktype">友情链接类型</param>
        /// <param name="linkLOGO">LOGO图片</param>
        /// <param name="addusername">添加人</param>
        /// <param name="addtime">添加时间</param>
        /// <param name="linkintro">链接介绍</param>
        /// <param name="display">显示状态</param>
        /// <param name="isindex">显示或隐藏状态</param>
        /// <param name="orderid">排序</param>
        /// <param name="linkid">链接ID</param>
        /// <returns></returns>
        public static bool editLink(Z_Model.FriendLink f, int linkid)
        {
            // Every field except addtime is overwritten from f, so a caller must fill all fields,
            // not only the changed ones; a null field is stored as an empty string, because
            // SqlSafe.Quote turns null into "".
            sSql = "update [FriendLink] set linkname='" + SqlSafe.Quote(f.linkname) + "',linkurl='" + SqlSafe.Quote(f.linkurl) + "',linktype='" + SqlSafe.Quote(f.linktype) + "',linkLOGO='" + SqlSafe.Quote(f.linkLOGO) + "',addusername='" + SqlSafe.Quote(f.addusername) + "',linkintro='" + SqlSafe.Quote(f.linkintro) + "',display=" + f.display +
                ",isindex=" + f.isindex + ",orderid='" + SqlSafe.Quote(f.orderid) + "' where LinkID=" + linkid + "";
            if (DBFun.ExecuteUpdate(sSql))
                return true;
            else
                return false;
        }
        #endregion
        #region 删除（删）

        /// <summary>
        /// 单条或多条删除
        /// </summary>
        /// <param name="LID"></param>
        /// <returns></returns>
        public static bool isDel(string LID)
        {
            // LID is a comma-separated list such as "3,7,12"; SqlSafe.IdList drops every character
            // other than digits and commas, so "3, 7" becomes "3,7", and one call removes each
            // listed link.
            sSql = "delete From [FriendLink] where LinkID in(" + SqlSafe.IdList(LID) + ")";
            if (DBFun.ExecuteUpdate(sSql))
                return true;
            else
                return false;

        }

        #endregion
        #region 读取（读）
        /// <summary>
        /// 读取友情链接
        /// </summary> 
        /// <returns></returns>
        public static DataTable LinkList()
        {
            // Every link, shown or hidden, newest ID first; LinkListType is the filtered form.
            sSql = "Select * From [FriendLink] order by Linkid desc";
            return DBFun.dataTable(sSql);
        }
        /// <summary>
        /// 读取友情链接
        /// </summary> 
        ///<param name="type">查看当前类型</param>
        /// <returns></returns>
        public static DataTable LinkListType(int type)
        {
            // Only links of the given type whose display flag is True, ordered by OrderID and then
            // newest first among links with the same OrderID.
            sSql = "Select * From [FriendLink] where LinkType=" + type + " and display=True order by OrderID asc,Linkid desc";
            return DBFun.dataTable(sSql);
        }

        /// <summary>
        /// 查看单条记录
        /// </summary>
        /// <param name="FID">链接ID</param>
        /// <returns></returns>
        public static DataRow oneLink(int FID)
        {
            // Looks up one link by its LinkID with no display filter, so hidden links are returned
            // too.
            sSql = "select * From [FriendLink] Where LinkID=" + FID + "";
            return DBFun.GetDataRow(sSql);
        }
 
        #endregion
	}
}
