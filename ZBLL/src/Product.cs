/*
 * Product business logic is mostly pass-throughs to Z_DAL.Product for saving, listing, review
 * state, the recycle bin and hit counts. isdel reads product bodies and cover picture paths before
 * deleting the rows, and hands them on only when the delete succeeds. PClassProduct widens a class
 * ID to the class plus the IDs SystemClass.sClassPath returns for its path before querying.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Z_Model;
using Z_DAL;

namespace Z_BLL
{
    /// <summary>
    /// 产品管理业务逻辑层
    /// </summary>
    public class Product
    {

        #region  产品管理

        /// <summary>
        /// 添加产品信息
        /// </summary>
        /// <param name="p">产品实体类</param>
        public static bool insert(Z_Model.Product p)
        {
            if (Z_DAL.Product.insert(p))
                return true;
            else
                return false;
        }

        /// <summary>
        /// 获得产品列表
        /// </summary>
        public static DataTable allProduct(int channelid)
        {
            return Z_DAL.Product.allProduct(channelid);
        }


        /// <summary>
        /// 获得回收站产品列表
        /// </summary>
        public static DataTable recycleList(int channelid)
        {
            // Only products in the recycle bin for this channel are returned.
            return Z_DAL.Product.recyclelist(channelid);
        }

        /// <summary>
        /// 过审
        /// </summary>
        public static bool isChecked(string PID)
        {
            if (Z_DAL.Product.isChecked(PID))
                return true;
            else
                return false;
        }

        /// <summary>
        /// 取消过审
        /// </summary>
        public static bool noChecked(string PID)
        {
            if (Z_DAL.Product.noChecked(PID))
                return true;
            else
                return false;

        }

        /// <summary>
        /// 产品放入回收站
        /// </summary>
        public static bool isRecycle(string PID)
        {
            // The PID string is passed unchanged; noRecycle reverses this call.
            if (Z_DAL.Product.isRecycle(PID))
                return true;
            else
                return false;
        }

        /// <summary>
        /// 产品移出回收站
        /// </summary>
        public static bool noRecycle(string PID)
        {
            if (Z_DAL.Product.noRecycle(PID))
                return true;
            else
                return false;
        }

        /// <summary>
        /// 删除产品
        /// </summary>
        public static bool isDel(string PID)
        {
            string strContent = "";
            string strPic = "";
            DataTable dt = new DataTable();
            // The rows are read before the delete, because they are gone afterwards. SafeIdList
            // keeps only the integer parts of PID, so "5,8" reads two products.
            dt = DBFun.dataTable("select content,DefaultPicUrl From [Product] where ProductID in(" + Include.SafeIdList(PID) + ")");
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                strContent += dt.Rows[i]["content"];
                // Each picture path ends with "|||", while bodies are concatenated directly.
                strPic += dt.Rows[i]["DefaultPicUrl"] + "|||";
            }
            // Files are handed on only if the row delete succeeds; on failure nothing is touched
            // and false is returned.
            if (Z_DAL.Product.isDel(PID))
            {
                Z_Common.Inc.DelContentPic(strContent);
                Z_Common.Inc.DelPicUrl(strPic);
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// 获得产品内容
        /// </summary>
        public static DataRow oneProduct(int PID)
        {
            return Z_DAL.Product.oneProduct(PID);
        }

        /// <summary>
        /// 修改产品
        /// </summary>
        public static bool edit(Z_Model.Product p, int PID)
        {
            if (Z_DAL.Product.edit(p, PID))
                return true;
            else
                return false;
        }

        /// <summary>
        /// 分类产品
        /// </summary>
        public static DataTable PClassProduct(string classid)
        {
            string classpath;
            // Same widening as Article.PClassNews: classid "12" with ClassPath "0|3" gives the
            // path "0|3|12", and the class list becomes "12," plus sClassPath's result, for
            // example "12,15,0".
            DataRow dr = SystemClass.oneClass(Convert.ToInt32(classid));
            classpath = dr["ClassPath"].ToString();
            classpath = classpath + "|" + classid;
            classid += ",";
            classid += SystemClass.sClassPath(classpath);
            return Z_DAL.Product.ClassProduct(classid);
        }

        /// <summary>
        /// 更新点击量
        /// </summary>
        public static void upHits(int PID)
        {
            Z_DAL.Product.uphits(PID);
        }
        #endregion
    }
}
