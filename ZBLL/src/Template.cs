/*
 * Template business logic forwards adding, editing, deleting, listing and reading to
 * Z_DAL.Template, turning boolean results into bool and returning tables and rows unchanged.
 * TemplateContent picks a template by channel and template type.
 */
using System.Data;
using Z_Model;
namespace Z_BLL
{
    /// <summary>
    /// 模板业务逻辑层
    /// </summary>
    public class Template
    {
        /// <summary>
        /// 添加模板
        /// </summary>
        public static bool InsertTemplate(Z_Model.Template t)
        {
            if (Z_DAL.Template.InsertTemplate(t))
                return true;
            else
                return false;
        }

        /// <summary>
        /// 修改模板
        /// </summary>
        public static bool EditTemplate(Z_Model.Template t)
        {
            if (Z_DAL.Template.EditTemplate(t))
                return true;
            else
                return false;
        }

        /// <summary>
        /// 删除模板
        /// </summary>
        public static bool DelTemplate(string TID)
        {
            // The TID string is passed unchanged, so its format is whatever the data layer
            // accepts.
            if (Z_DAL.Template.DelTemplate(TID))
                return true;
            else
                return false;
        }

        /// <summary>
        /// 获得模板列表
        /// </summary>
        public static DataTable AllTemplate()
        {
            return Z_DAL.Template.AllTemplate();
        }

        /// <summary>
        /// 获得模板信息
        /// </summary>
        public static DataRow OneTemplate(int TID)
        {
            return Z_DAL.Template.OneTemplate(TID);
        }

        /// <summary>
        /// 获得栏目模板
        /// </summary>
        public static DataRow TemplateContent(int ChannelID,int TemplateType)
        {
            // Both the channel ID and the template type are needed to pick the row; the data layer
            // decides what happens when nothing matches.
            return Z_DAL.Template.TemplateContent(ChannelID,TemplateType);
        }
    }
}
