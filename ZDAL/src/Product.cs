/*
 * Static data access for the Product table, with a soft-delete recycle bin. isRecycle and
 * noRecycle flip the isDel flag; allProduct, recyclelist and ClassProduct filter on it; isDel,
 * DelClass and DelChannel remove rows outright. Each method builds SQL in the per-thread sSql and
 * runs it through DBFun. Text values pass through SqlSafe.Quote and ID lists through
 * SqlSafe.IdList, while elite, isindex, ontop, ischecked and the single integer IDs are
 * concatenated unquoted.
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
	/// All members are static; the class holds no per-instance state.
	/// </summary>
	public class Product
	{
        /// <summary>
        /// One copy per thread, so requests running at once each keep their own SQL text.
        /// </summary>
        [ThreadStatic]
        private static string sSql;
        #region 添加/增/
        /// <summary>
        /// 添加产品
        /// </summary>
        /// <param name="productname">产品名称</param>
        /// <param name="productno">产品编号</param>
        /// <param name="keywords">SEO关键字</param>
        /// <param name="units">单位</param>
        /// <param name="price">产品价格</param>
        /// <param name="intro">产品简介</param>
        /// <param name="defaultpicurl">默认图片</param>
        /// <param name="content">详细描述</param>
        /// <param name="addtime">添加时间</param>
        /// <param name="elite">推荐</param>
        /// <param name="isindex">显示</param>
        /// <param name="ontop">置顶</param>
        /// <param name="ischecked">审核</param>
        /// <param name="db1">默认1</param>
        /// <param name="db2">默认2</param>
        /// <param name="db3">默认3</param>
        /// <param name="classid">分类</param>
        /// <param name="channelid">模块</param>
        /// <param name="username">编辑管理员</param>
        /// <returns></returns>
        public static bool insert(Z_Model.Product p)
        {
            // isDel and hits are not in the column list, so a new product starts with whatever
            // values the table gives them by default; classid and channelid are written as quoted
            // strings.
            sSql = "insert into [Product](ProductName,ProductNo,KeyWords,Units,Price,Intro,DefaultPicurl,Content,AddTIme,Elite,isIndex,Ontop,isChecked,db1,db2,db3,classid,channelid,username)values" +
            "('" + SqlSafe.Quote(p.productname) +"','" + SqlSafe.Quote(p.productno) + "','" + SqlSafe.Quote(p.keywords) + "','" + SqlSafe.Quote(p.units) + "','" + SqlSafe.Quote(p.price) + "','" + SqlSafe.Quote(p.intro) + "','" + SqlSafe.Quote(p.defaultpicurl) + "','" + SqlSafe.Quote(p.content) + "','" + SqlSafe.Quote(p.addtime) + "'," + p.elite + "," + p.isindex + "," + p.ontop + "," + p.ischecked + ",'" + SqlSafe.Quote(p.db1) + "','" + SqlSafe.Quote(p.db2) + "','" + SqlSafe.Quote(p.db3) + "','" + SqlSafe.Quote(p.classid) + "'," +
                "'" + SqlSafe.Quote(p.channelid) + "','" + SqlSafe.Quote(p.username) + "')";
            // ExecuteUpdate's bool is returned unchanged, as DBFun reports it.
            if (DBFun.ExecuteUpdate(sSql))
                return true;
            else
                return false;
        }
        #endregion 增
        #region 修改/改/
        /// <summary>
        /// 修改产品
        /// </summary>
        /// <param name="productname">产品名称</param>
        /// <param name="productno">产品编号</param>
        /// <param name="keywords">SEO关键字</param>
        /// <param name="units">单位</param>
        /// <param name="price">产品价格</param>
        /// <param name="intro">产品简介</param>
        /// <param name="defaultpicurl">默认图片</param>
        /// <param name="content">详细描述</param>
        /// <param name="elite">推荐</param>
        /// <param name="isindex">显示</param>
        /// <param name="ontop">置顶</param>
        /// <param name="ischecked">审核</param>
        /// <param name="db1">默认1</param>
        /// <param name="db2">默认2</param>
        /// <param name="db3">默认3</param>
        /// <param name="classid">分类</param>
        /// <param name="PID">产品ID</param>
        /// <returns></returns>
        public static bool edit(Z_Model.Product p, int PID)
        {
            // addtime, channelid and username are left out of the SET list, so a product keeps its
            // creation time, its module and the user who added it; every other column is
            // overwritten from p.
            sSql = "update [Product] set ProductName='" + SqlSafe.Quote(p.productname) + "',productno='" + SqlSafe.Quote(p.productno) + "',keywords='" + SqlSafe.Quote(p.keywords) + "',units='" + SqlSafe.Quote(p.units) + "',price='" + SqlSafe.Quote(p.price) + "',intro='" + SqlSafe.Quote(p.intro) + "',defaultpicurl='" + SqlSafe.Quote(p.defaultpicurl) + "',content='" + SqlSafe.Quote(p.content) + "',Elite=" + p.elite
                + ",isindex=" + p.isindex + ",ontop=" + p.ontop + ",ischecked=" + p.ischecked + ",db1='" + SqlSafe.Quote(p.db1) + "',db2='" + SqlSafe.Quote(p.db2) + "',db3='" + SqlSafe.Quote(p.db3) + "',classid='" + SqlSafe.Quote(p.classid) + "' where ProductID=" + PID + " ";
            if (DBFun.ExecuteUpdate(sSql))
                return true;
            else
                return false;
        }
        #endregion
        #region 读取
        /// <summary>
        /// 返回所有产品
        /// </summary>
        /// <param name="channelid">模块ID</param>
        /// <returns></returns>
        public static DataTable allProduct(int channelid) 
        {
            // Excludes recycled products and lists the newest ProductID first.
            sSql = "select * From [Product] where channelid=" + channelid + " and isDel=False order by productID desc";
            return DBFun.dataTable(sSql);
        }
        /// <summary>
        /// 读取回收站
        /// </summary>
        /// <param name="channelid">模块ID</param>
        /// <returns></returns>
        public static DataTable recyclelist(int channelid)
        {
            // Only the module's recycled products; there is no ORDER BY, so the order is left to
            // the database.
            sSql = "select * From [Product] where channelid=" + channelid + " and isDel=True ";
            return DBFun.dataTable(sSql);
        }
        /// <summary>
        /// 返回单个产品信息
        /// </summary>
        /// <param name="PID">产品ID</param>
        /// <returns></returns>
        public static DataRow oneProduct(int PID)
        {
            // There is no isDel filter, so a recycled product is still returned by its ID.
            sSql = "Select * From [Product] Where ProductID=" + PID + " ";
            return DBFun.GetDataRow(sSql);
        }

       #endregion
        #region 删除
        /// <summary>
        /// 移入回收站
        /// </summary>
        /// <param name="PID"></param>
        /// <returns></returns>
        public static bool isRecycle(string PID)
        {
            // Soft delete: rows stay in the table with isdel set, so noRecycle can bring them back
            // and recyclelist shows them. PID is a comma list such as "4,8".
            sSql = "update [product] set isdel=true where ProductID in(" + SqlSafe.IdList(PID) + ") ";
            if (DBFun.ExecuteUpdate(sSql))
                return true;
            else
                return false;
        }
        /// <summary>
        /// 还原当前产品
        /// </summary>
        /// <param name="PID"></param>
        /// <returns></returns>
        public static bool noRecycle(string PID)
        {
            // Reverses isRecycle for each listed ID, so allProduct and ClassProduct show these
            // products again.
            sSql = "update [product] set isdel=false where ProductID in(" + SqlSafe.IdList(PID) + ") ";
            if (DBFun.ExecuteUpdate(sSql))
                return true;
            else
                return false;
        }
        /// <summary>
        /// 单条或多条物理删除
        /// </summary>
        /// <param name="PID">产品ID</param>
        /// <returns></returns>
        public static bool isDel(string PID)
        {
            // Physical delete, whether or not the product is in the recycle bin; this class offers
            // no way to restore it.
            sSql = "delete From [product]  where ProductID in(" + SqlSafe.IdList(PID) + ") ";
            if (DBFun.ExecuteUpdate(sSql))
                return true;
            else
                return false;

        }

        #endregion 删除
        #region 审核/改/
        /// <summary>
        /// 单条或多条审核
        /// </summary>
        /// <param name="PID">产品ID</param>
        /// <returns></returns>
        public static bool isChecked(string PID)
        {
            // Sets ischecked for every listed product at once; noChecked below is the reverse.
            sSql = "update [product] set ischecked=True where ProductID in(" + SqlSafe.IdList(PID) + ") ";
            if (DBFun.ExecuteUpdate(sSql))
                return true;
            else
                return false;

        }
        /// <summary>
        /// 单条或多条解除
        /// </summary>
        /// <param name="PID">产品ID</param>
        /// <returns></returns>
        public static bool noChecked(string PID)
        {
            // Clears ischecked for each listed ID; products that are already unchecked are simply
            // set again.
            sSql = "update [product] set ischecked=False where ProductID in(" + SqlSafe.IdList(PID) + ") ";
            if (DBFun.ExecuteUpdate(sSql))
                return true;
            else
                return false;

        }
        #endregion 
        #region 批量操作
        /// <summary>
        /// 删除当前分类下的所有产品
        /// </summary>
        /// <param name="classid">分类ID</param>
        /// <returns></returns>
        public static bool DelClass(string classid)
        {
            // Removes the products of the listed classes outright, recycled ones included, since
            // isDel is not tested; "3,5" clears both classes.
            sSql = "delete From [product]  where [ClassID] in(" + SqlSafe.IdList(classid) + ") ";
            if (DBFun.ExecuteUpdate(sSql))
                return true;
            else
                return false;

        }
        /// <summary>
        /// 删除当前模块下的所有产品
        /// </summary>
        /// <param name="channelid">模块ID</param>
        /// <returns></returns>
        public static bool DelChannel(int channelid)
        {
            // Every product of the module, recycled or not, is deleted permanently.
            sSql = "delete From [product]  where channelID=" + channelid + " ";
            if (DBFun.ExecuteUpdate(sSql))
                return true;
            else
                return false;

        }

        /// <summary>
        /// 读取分类下的全部商品
        /// </summary>
        /// <param name="classid">分类ID</param>
        /// <returns></returns>
        public static DataTable ClassProduct(string classid)
        {
            // Like allProduct, but selected by a class list instead of a module; recycled products
            // are left out.
            sSql = "Select * From [Product] where isDel=False and [ClassID] in(" + SqlSafe.IdList(classid) + ") order by ProductID desc";
            return DBFun.dataTable(sSql);
        }
        #endregion
        #region 点击率
        /// <summary>
        /// 点击率
        /// </summary>
        /// <param name="PID">产品ID</param>
        /// <returns></returns>
        public static bool uphits(int PID)
        {
            // The database computes the new count from the stored value, so hits need not be read
            // first; PID is an int, so it needs no quoting.
            sSql = "update [product] set hits=hits+1 where ProductID="+PID;
            if (DBFun.ExecuteUpdate(sSql))
                return true;
            else
                return false;
        } 
        #endregion 
	}
}
