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
	/// Static data access for shop orders (OrderForm) and their line items (OrderFormItem, linked
	/// to an order through CartID).
	/// </summary>
	public class Shop
	{
        [ThreadStatic]
        protected static string sSql;

        /// <summary>
        /// 插入订单
        /// </summary>
        /// <param name="UserName">用户名</param>
        /// <param name="TEL">固话</param>
        /// <param name="Phone">手机</param>
        /// <param name="ZIP">邮编</param>
        /// <param name="Address">地址</param>
        /// <param name="Total">金额</param>
        /// <param name="Email">邮箱</param>
        /// <param name="Way">提交方式</param>
        /// <param name="Other">邮件说明</param>
        /// <param name="AddTime">订单时间</param>
        /// <param name="IP">IP地址</param>
        /// <param name="PassWord">订单密码</param>
        /// <returns></returns>
        public static int insertCart(Z_Model.Shop s)
        {
           // New orders always start in state 0. PassWord is stored with the order so searchCart
           // can find it later by user name and password.
           sSql = "insert into [OrderForm](UserName,TEl,Phone,ZIP,address,Total,Email,way,Other,AddTIme,IP,State,[PassWord])values"
                + "('" + SqlSafe.Quote(s.UserName) + "','" + SqlSafe.Quote(s.Tel) + "','" + SqlSafe.Quote(s.Phone) + "','" + SqlSafe.Quote(s.ZIP) + "','" + SqlSafe.Quote(s.Address) + "',"
                + s.Total + ",'" + SqlSafe.Quote(s.Email) + "','" + SqlSafe.Quote(s.Way) + "','" + SqlSafe.Quote(s.Other) + "','" + SqlSafe.Quote(s.AddTime) + "','" + SqlSafe.Quote(s.IP) + "',0,'" + SqlSafe.Quote(s.PassWord) + "')";
            // Returns the new order's own OrderID (read on the insert's connection, so another
            // customer's order at the same moment can't take its place), or 0 if nothing was
            // inserted; items are attached to it through insertItem.
            return DBFun.ExecuteInsert(sSql);
        }
        /// <summary>
        /// 向数据表中插入表单
        /// </summary>
        /// <param name="PID">产品ID</param>
        /// <param name="Pname">名称</param>
        /// <param name="Pice">单价</param>
        /// <param name="Plumber">数量</param>
        /// <param name="Total">总额</param>
        /// <param name="AddTime">添加时间</param>
        /// <param name="CarID">购物车ID</param>
        /// <returns></returns>
        public static bool insertItem(Z_Model.ShopCar sc,int CarID)
        {
            // Every numeric field is written bare. CarID is the OrderID returned by insertCart.
            sSql = "insert into [OrderFormItem](PID,PName,PPrice,PNumber,Total,CartID)values" + "(" + sc.PID + ",'" + SqlSafe.Quote(sc.PName) + "'," + sc.PPrice + "," + sc.PNumber + "," + sc.Total + "," + CarID + ")";
            if (DBFun.ExecuteUpdate(sSql))
                return true;
            else
                return false;
        }
        #region 删除

        /// <summary>
        /// 订购单
        /// </summary>
        /// <param name="CartID"></param>
        /// <returns></returns>
        public static bool DelCart(string CartID)
        {
            // Deletes order headers only. Their items are removed separately by DelItem, which
            // uses the same ID list.
            sSql = "Delete From [OrderForm] Where OrderID in(" + SqlSafe.IdList(CartID) + ") ";
            if (DBFun.ExecuteUpdate(sSql))
                return true;
            else
                return false;
        }
        /// <summary>
        /// 订购表
        /// </summary>
        /// <param name="CartID"></param>
        /// <returns></returns>
        public static bool DelItem(string CartID)
        {
            // CartID here is a list of order IDs, and every item of those orders is removed.
            sSql = "Delete From [OrderFormItem] Where CartID in(" + SqlSafe.IdList(CartID) + ") ";
            if (DBFun.ExecuteUpdate(sSql))
                return true;
            else
                return false;
        }
        /// <summary>
        /// 单个订购
        /// </summary>
        /// <param name="ItemID"></param>
        /// <returns></returns>
        public static bool DelPItem(string ItemID)
        {
            // Removes individual items by ItemID. The order header and its Total are not changed.
            sSql = "Delete From [OrderFormItem] Where ItemID in(" + SqlSafe.IdList(ItemID) + ") ";
            if (DBFun.ExecuteUpdate(sSql))
                return true;
            else
                return false;
        }
        #endregion 删除

        #region 读取
        /// <summary>
        /// 所以的订单
        /// </summary>
        /// <param name="state">状态</param>
        /// <returns></returns>
        public static DataTable allCart(int state)
        {
            // Orders in one state, newest first. New orders are in state 0.
            sSql = "Select * From [OrderForm] Where State=" + state + " Order by OrderID desc";
            return DBFun.dataTable(sSql);
        }
        /// <summary>
        /// 返回关于购物车的列表
        /// </summary>
        /// <param name="CartID">购物车ID</param>
        /// <returns></returns>
        public static DataTable allCartItem(int CartID)
        {
            // Items of one order, in the order they were inserted.
            sSql = "Select * From [OrderFormItem] Where CartID=" + CartID + " Order by ItemID ";
            return DBFun.dataTable(sSql);
        }
        /// <summary>
        /// 查看订单信息
        /// </summary>
        /// <param name="CartID">订单ID</param>
        /// <returns></returns>
        public static  DataRow oneCart(int CartID)
        {
            sSql = "select * From [OrderForm] Where OrderID=" + CartID + " ";
            return DBFun.GetDataRow(sSql);
        }
        /// <summary>
        /// 修改订单状态
        /// </summary>
        /// <param name="OrderID">订单ID</param>
        /// <param name="state">状态</param>
        /// <param name="UserName">用户名</param>
        /// <returns></returns>
        public static bool SetState(string OrderID,int state,string UserName)
        {
            // Applies the same state to every order in the list. StateTime is the server's current
            // time, written as yyyy-MM-dd HH:mm:ss.
            sSql = "update  [OrderForm] set State=" + state + ",StateUserName='" + SqlSafe.Quote(UserName) + "',StateTime='" + SqlSafe.Quote(DateTime.Now) + "' Where OrderID in (" + SqlSafe.IdList(OrderID) + ")";
            if (DBFun.ExecuteUpdate(sSql))
                return true;
            else
                return false;
        }
        /// <summary>
        /// 修改订单状态
        /// </summary>
        /// <param name="OrderID">订单ID</param>
        /// <param name="state">状态</param>
        /// <param name="UserName">用户名</param>
        /// <param name="Content">说明</param>
        /// <returns></returns>
        public static bool UpState(Z_Model.Shop s,int OrderID)
        {
            // Changes one order and records who changed it, when, and a note. StateTime here comes
            // from the model, not the clock.
            sSql = "update  [OrderForm] set State=" + s.State + ",StateUserName='" + SqlSafe.Quote(s.StateUserName) + "',StateTime='" + SqlSafe.Quote(s.StateTime) + "',StateContent='" + SqlSafe.Quote(s.StateContent) + "' Where OrderID=" + OrderID + " ";
            if (DBFun.ExecuteUpdate(sSql))
                return true;
            else
                return false;
        }
        /// <summary>
        /// 查询订单
        /// </summary>
        /// <param name="UserName">用户名</param>
        /// <param name="PassWord">密码</param>
        /// <returns></returns>

        public static DataTable searchCart(Z_Model.Shop s)
        {
            // Both the name and the password must match, so one customer's lookup can return
            // several orders, newest first.
            sSql = "Select * From [OrderForm] Where [UserName]='" + SqlSafe.Quote(s.UserName) + "' and [PassWord]='" + SqlSafe.Quote(s.PassWord) + "' order by orderid desc ";
            return DBFun.dataTable(sSql);
        }
        #endregion 

        #region 修改订单
        /// <summary>
        /// 修改订单
        /// </summary>
        /// <param name="PName">产品名称</param>
        /// <param name="PPrice">产品单价</param>
        /// <param name="PNumber">数量</param>
        /// <param name="Total">总价</param>
        /// <param name="ItemID">orderFormID</param>
        /// <returns></returns>
        public static bool editItem(Z_Model.ShopCar sc,int ItemID)
        {
            // The numbers are written as quoted strings here, while insertItem writes them bare.
            // Total is stored as given and is not recalculated from price and quantity.
            sSql = "update  [OrderFormItem] set PName='" + SqlSafe.Quote(sc.PName) + "',PPrice='" + SqlSafe.Quote(sc.PPrice) + "',PNumber='" + SqlSafe.Quote(sc.PNumber) + "',Total='" + SqlSafe.Quote(sc.Total) + "' Where ItemID=" + ItemID + " ";
            if (DBFun.ExecuteUpdate(sSql))
                return true;
            else
                return false;
        }
        #endregion
	}
}
