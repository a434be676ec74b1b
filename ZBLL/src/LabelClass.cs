/*
 * Wraps label-category storage as stateless static methods. Each one delegates to the same-named
 * method of Z_DAL.LabelClass with the same arguments and returns its result unchanged.
 */
using System.Data;
using System.Web;

namespace Z_BLL
{
    public class LabelClass
    {
        #region 标签分类
        
        /// <summary>
        /// 所有标签分类
        /// </summary>
        public static DataTable allLabelClass()
        {
            return Z_DAL.LabelClass.allLabelClass();
        }
        /// <summary>
        /// 一个标签分类
        /// </summary>
        public static DataRow oneLabelClass(int LCID)
        {
            return Z_DAL.LabelClass.oneLabelClass(LCID);
        }
        /// <summary>
        /// 插入新的标签分类
        /// </summary>
        public static bool insertLabelClass(Z_Model.LabelClass l)
        {
            if (Z_DAL.LabelClass.insertLabelClass(l))
                return true;
            else
                return false;
        }
        /// <summary>
        /// 更新标签分类
        /// </summary>
        public static bool EditLabelClass(Z_Model.LabelClass l, int LCID)
        {
            // Both the model and the LCID are forwarded as given; the branch returns the data
            // layer's boolean as is.
            if (Z_DAL.LabelClass.EditLabelClass(l, LCID))
                return true;
            else
                return false;
        } 
        /// <summary>
        /// 根据标签ID删除标签分类
        /// </summary>
        public static bool DelLabelClass(string LCID)
        {
            // LCID is a string here, while oneLabelClass and EditLabelClass take an int; it is
            // forwarded without conversion.
            if (Z_DAL.LabelClass.DelLabelClass(LCID))
                return true;
            else
                return false;
        }
        #endregion
    }
}
