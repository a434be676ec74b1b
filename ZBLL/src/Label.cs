/*
 * Exposes label operations as static methods that pass their arguments straight to Z_DAL.Label and
 * return its result. No state is kept here, so the calls need no particular order.
 */
using System.Data;
using System.Web;

namespace Z_BLL
{
    public class Label
    {
        #region 全部标签
        /// <summary>
        /// 所有标签
        /// </summary>
        public static DataTable allLabel()
        {
            return Z_DAL.Label.allLabel();
        }

        /// <summary>
        /// 插入新的标签
        /// </summary>
        public static bool insertLabel(Z_Model.Label l)
        {
            // The if/else returns exactly the boolean from Z_DAL.Label.insertLabel, so true or
            // false mean whatever the data layer reports.
            if (Z_DAL.Label.insertLabel(l))//插入新的标签
                return true;
            else
                return false;
        }

        /// <summary>
        /// 更新一个标签
        /// </summary>
        public static bool EditLabel(Z_Model.Label l, int LabelID)
        {
            if (Z_DAL.Label.EditLabel(l, LabelID))//更新一个标签
                return true;
            else
                return false;
        }

        /// <summary>
        /// 删除一个标签(根据标签ID删除)
        /// </summary>
        public static bool DelLabel(string LabelID)
        {
            // The ID arrives as a string, unlike the int taken by EditLabel and oneLabel, and is
            // passed on without parsing or checking.
            if (Z_DAL.Label.DelLabel(LabelID))
               return true;
            else
               return false;
        }

          /// <summary>
        /// 获取一个标签
        /// </summary>
        public static DataRow oneLabel(int LabelID)
        {
            return Z_DAL.Label.oneLabel(LabelID);

        }

        /// <summary>
        /// 检查是否已经有相同的标签
        /// </summary>
        public static DataRow CheckLabel(string LabelName)
        {
            // The row comes unchanged from Z_DAL.Label.CheckLabel for the given name; no
            // comparison happens in this layer.
            return Z_DAL.Label.CheckLabel(LabelName);
        }
        #endregion

    }
}
