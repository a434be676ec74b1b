/*
 * Channel business logic passes creation, listing, editing and lookup straight to Z_DAL.Channel.
 * Deleting a channel first clears its dependent records according to the channel's Type column.
 * CheckChannel adds a test of the display column on top of the data layer's own check.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Z_Model;
using Z_DAL;

namespace Z_BLL
{
    /// <summary>
    /// 栏目业务逻辑层
    /// </summary>
    public class Channel
    {
        #region 栏目管理

        /// <summary>
        /// 添加栏目
        /// </summary>
        public static bool insert(Z_Model.Channel c)
        {
            if (Z_DAL.Channel.insert(c))
                return true;
            else
                return false;
        }

        /// <summary>
        /// 获得栏目列表
        /// </summary>
        public static DataTable allchannel()
        {
            return Z_DAL.Channel.allchannel();
        }

        /// <summary>
        /// 删除栏目
        /// </summary>
        /// <param name="CID">栏目ID</param>
        public static bool isDel(int CID)
        {
            DataRow dr = Z_DAL.Channel.oneChannel(CID);
            
            // Type decides what is removed with the channel: 1 removes its classes and articles, 2
            // its Simple pages, and 3 its classes and products. Any other value removes only the
            // channel row. Dependent rows are deleted before the channel row itself.
            switch (Convert.ToInt32(dr["Type"].ToString()))
            {
                case 1:
                    Z_DAL.SystemClass.delChannel(CID);
                    Z_DAL.Article.delChannel(CID);
                    break;
                case 2:
                    Z_DAL.Simple.delChannel(CID);
                    break;
                case 3:
                    Z_DAL.SystemClass.delChannel(CID);
                    Z_DAL.Product.DelChannel(CID);
                    break;
            }
            // The result reflects only the channel row delete; the outcome of the dependent
            // deletes above isn't checked.
            if (Z_DAL.Channel.isDel(CID))
                return true;
            else
                return false;

        }

        /// <summary>
        /// 获得栏目内容
        /// </summary>
        /// <param name="CID">栏目ID</param>
        public static DataRow oneChannel(int CID)
        {
            return Z_DAL.Channel.oneChannel(CID);
        }

        /// <summary>
        /// 修改栏目
        /// </summary>
        public static bool edit(Z_Model.Channel c,int  CID)
        {
            if (Z_DAL.Channel.edit(c, CID))
                return true;
            else
                return false;
        }
        /// <summary>
        /// 检查栏目是否存在及是否可用
        /// </summary>
        public static bool CheckChannel(int channelid,int channeltype)
        {
            // The method returns true only when the data layer accepts the channel ID and type
            // pair and the channel row's display column is true. That column is cast to bool, so
            // it must hold a boolean value.
            if (Z_DAL.Channel.CheckChannel(channelid,channeltype)) 
            {
                if ((bool)(oneChannel(channelid)["display"])) 
                    return true; 
                else 
                    return false;
            }
            else
                return false;
        }
        #endregion
    }

}
