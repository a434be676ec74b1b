/*
 * Shopping cart and order handling live here. The cart is a DataTable kept in
 * Session["ShoppingCar"] with PID, PName, PPrice, PNum and Total columns. insertShopCar creates
 * that table on first use and adds one row per product. insertForm takes a table with those
 * columns and writes an order header and then one item row per cart row through Z_DAL.Shop,
 * removing the order again if any item fails. The other methods forward order queries, state
 * changes and deletes to the data layer.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Z_Common;
namespace Z_BLL
{
    /// <summary>
    /// 购物管理
    /// </summary>
    public class Shop
    {
        /// <summary>
        /// 加入购物车
        /// </summary>
        /// <param name="PID">产品ID</param>
        public static bool insertShopCar(int PID)
        {
            //获得相关产品
            DataRow dr = Product.oneProduct(PID);
            
            //如果产品已被删除，返回错误提示
            if (dr == null)
            {
                // A null row means no product exists for PID; js.alert is called with the message
                // and nothing is added.
                js.alert("你所添加的产品不存在，或者已被删除");
                return false;
            }
            else
            {
                DataTable dt = new DataTable();
                //如果没有购物车，则新建一个订单表
                if (System.Web.HttpContext.Current.Session["ShoppingCar"] == null)
                {
                    // These column names and types are the ones insertForm reads back, so the two
                    // must stay in step.
                    dt.Columns.Add("PID", typeof(System.Int32));//产品ID
                    dt.Columns.Add("PName", typeof(System.String));//产品名称
                    dt.Columns.Add("PPrice", typeof(System.Double));//产品单价
                    dt.Columns.Add("PNum", typeof(System.Int32));//产品数量
                    dt.Columns.Add("Total", typeof(System.Double));//产品总价
                    System.Web.HttpContext.Current.Session["ShoppingCar"] = dt;
                }
                else //如果已有购物车，则先检查购物车中是否有this产品的信息，如果有则提示该产品已被订购
                {
                    dt = (DataTable)System.Web.HttpContext.Current.Session["ShoppingCar"];

                    // A product already in the cart is refused rather than having its quantity
                    // raised, so each PID appears in the cart at most once.
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        if (Convert.ToInt32(dt.Rows[i]["PID"]) == PID)
                        {
                            js.alert("你已订购过该产品");
                            return false;
                        }
                    }
                }

                //向购物车添加产品
                DataRow Drow = dt.NewRow();
                Drow["PID"] = PID;
                Drow["PName"] = dr["ProductName"];
                Drow["PPrice"] = dr["Price"];
                // A new line starts at quantity 1, so Total equals the unit price; for example,
                // Price 25.5 gives PPrice 25.5 and Total 25.5.
                Drow["PNum"] =1;
				Drow["Total"] = dr["Price"];
                dt.Rows.Add(Drow);
                System.Web.HttpContext.Current.Session["ShoppingCar"] = dt;
                return true;

            }
        }
        /// <summary>
        /// 客户订购产品
        /// </summary>
        public static bool insertForm(Z_Model.Shop s,DataTable dt)
        {
            // insertCart's result serves as the order ID for the items; 0 is treated as failure,
            // and nothing else is written.
            int cartID = Z_DAL.Shop.insertCart(s); //订单添加

            if (cartID == 0) 
                return false;

            //订单项目添加
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                Z_Model.ShopCar c = new Z_Model.ShopCar();
                //数据处理 
                c.PID = int.Parse(dt.Rows[i]["PID"].ToString());
                c.PName = dt.Rows[i]["PName"].ToString();
                c.PNumber = int.Parse(dt.Rows[i]["PNum"].ToString());
                c.PPrice = double.Parse(dt.Rows[i]["PPrice"].ToString());
                c.Total = double.Parse(dt.Rows[i]["Total"].ToString());
                
                //添加数据
                if (!Z_DAL.Shop.insertItem(c, cartID))
                {
                    // On an item failure, the header and any items already written under cartID
                    // are deleted and false is returned. For example, with three rows and the
                    // second failing, the first item and the header are removed.
                    Z_DAL.Shop.DelCart(cartID.ToString());
                    Z_DAL.Shop.DelItem(cartID.ToString());
                    return false;
                }
            }
            return  true;
        }

        /// <summary>
        /// 读取订单订单列表
        /// </summary>
        public static DataTable allCart(int state)
        {
            return Z_DAL.Shop.allCart(state);
        }
        
        /// <summary>
        /// 读取订单明细表
        /// </summary>
        public static DataTable allCartItem(int CartID)
        {
            return Z_DAL.Shop.allCartItem(CartID);
        }


        /// <summary>
        /// 根据订单号获得订单信息
        /// </summary>
        public static DataRow oneCart(int CartID)
        {
            return Z_DAL.Shop.oneCart(CartID);
        }

        /// <summary>
        /// 修改订单状态
        /// </summary>
        public static bool SetState(string OrderID, int state, string UserName)
        {
            if (Z_DAL.Shop.SetState(OrderID, state, UserName))
                return true;
            else
                return false;
        }

        /// <summary>
        /// 删除订单
        /// </summary>
        public static bool DelCart(string CartID)
        {
            // Items are deleted before the header; if the item delete fails, the header is left in
            // place and false is returned.
            if (Z_DAL.Shop.DelItem(CartID))
            {
                if (Z_DAL.Shop.DelCart(CartID))
                    return true;
                else
                    return false;
            }
            else
                return false;
        }

        /// <summary>
        /// 删除订单项
        /// </summary>
        public static bool DelItem(string ItemID)
        {
            // This removes one order line through DelPItem, not the whole order's items the way
            // DelItem does.
            if (Z_DAL.Shop.DelPItem(ItemID))
                return true;
            else
                return false;
        }

        /// <summary>
        /// 修改订单管理订单状态
        /// </summary>
        public static bool UpState(Z_Model.Shop s, int OrderID)
        {
            if (Z_DAL.Shop.UpState(s, OrderID))
                return true;
            else
                return false;
        }
        /// <summary>
        /// 搜索订单
        /// </summary>
        public static DataTable searchCart(Z_Model.Shop s)
        {
            return Z_DAL.Shop.searchCart(s);
        }
        /// <summary>
        /// 编辑订单项
        /// </summary>
        public static bool editItem(Z_Model.ShopCar sc, int ItemID)
        {
            if (Z_DAL.Shop.editItem(sc, ItemID))
                return true;
            else
                return false;
        }
    }
}
