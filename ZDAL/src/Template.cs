/*
 * Data access for the Template table, where each row belongs to a project, may name a channel, and
 * has a Type and an isDefault flag. The add, edit, delete and list methods build SQL text and run
 * it through DBFun. TemplateContent picks the template to render for a channel and type. It takes
 * that template from the project flagged isDefault=1 in Project.
 */
using System;
using System.Data;
using Z_Model;

namespace Z_DAL
{
    /// <summary>
    /// Template 的摘要说明
    /// </summary>
    public class Template
    {
        [ThreadStatic]
        protected static string sSql;
        /// <summary>
        /// 添加模板
        /// </summary>
        /// <param name="t"></param>
        /// <returns></returns>
        public static bool InsertTemplate(Z_Model.Template t)
        {
            sSql = "insert into [Template](ChannelID,ProjectID,TemplateName,intro,Type,TemplateURL,isDefault,AddTime,TemplateContent)values(" + t.ChannelID + "," + t.ProjectID + ",'" + DBFun.SqlText(t.TemplateName) + "','" + DBFun.SqlText(t.intro) + "'," + t.Type + ",'" + DBFun.SqlText(t.TemplateUrl) + "'," + t.IsDefault + ",'" + DBFun.SqlText(t.AddTime) + "','" + DBFun.SqlText(t.TemplateContent) + "')";
            if (DBFun.ExecuteUpdate(sSql)) return true; else return false;
        }
        /// <summary>
        /// 修改模板
        /// </summary>
        /// <param name="t"></param>
        /// <returns></returns>
        public static bool EditTemplate(Z_Model.Template t)
        {
            // AddTime is left out, so the value written at insert is kept; false means no row has
            // this TemplateID.
            sSql = "update [Template] set ChannelID=" + t.ChannelID + ",ProjectID=" + t.ProjectID + ",TemplateName='" + DBFun.SqlText(t.TemplateName) + "',intro='" + DBFun.SqlText(t.intro) + "',Type=" + t.Type + ",TemplateURL='" + DBFun.SqlText(t.TemplateUrl) + "',isDefault=" + t.IsDefault + ",TemplateContent=\"" + t.TemplateContent.Replace("\"", "\"\"") + "\" where TemplateID=" + t.TemplateID + " ";
            if (DBFun.ExecuteUpdate(sSql)) return true; else return false;
        }
        /// <summary>
        /// 删除模板
        /// </summary>
        /// <param name="TID"></param>
        /// <returns></returns>
        public static bool DelTemplate(string TID)
        {
            // TID is a comma list of ids, filtered through SqlIdList before it goes into in().
            sSql = "delete From [Template] where TemplateID in(" + DBFun.SqlIdList(TID) + ")";
            if (DBFun.ExecuteUpdate(sSql)) return true; else return false;
        }
        /// <summary>
        /// 所有模板
        /// </summary>
        /// <returns></returns>
        public static DataTable AllTemplate()
        {
            sSql = "Select * From [Template]";
            return DBFun.dataTable(sSql);
        }
        /// <summary>
        /// 管理模板
        /// </summary>
        /// <param name="TID"></param>
        /// <returns></returns>
        public static DataRow OneTemplate(int TID)
        {
            sSql = "Select * From [Template] where TemplateID=" + TID + "";
            return DBFun.GetDataRow(sSql);
        }
        /// <summary>
        /// 模板内容
        /// </summary>
        /// <param name="ChannelID"></param>
        /// <param name="TemplateType"></param>
        /// <returns></returns>
        public static DataRow TemplateContent(int ChannelID, int TemplateType)
        {
            // Channel 0 means no channel: the lookup covers every template of this type in the
            // default project.
            if (ChannelID == 0)
            {
                // order by IsDefault desc puts a template flagged as default first, and GetDataRow
                // returns only that first row.
                sSql = "Select * From [Template] where Type=" + TemplateType + "  and ProjectID=(Select ProjectID From [Project] where isDefault=1) order by IsDefault desc ";
                return DBFun.GetDataRow(sSql);
            }
            else
            {
                sSql = "Select * From [Template] Where ChannelID=" + ChannelID + " And Type=" + TemplateType + " and ProjectID=(Select ProjectID From [Project] where isDefault=1) order by  IsDefault desc  ";
                // A channel-specific template wins. For example, channel 3 and type 1 with no row
                // for channel 3 falls through to any type-1 template in the default project.
                if (DBFun.GetDataRow(sSql) != null)
                    return DBFun.GetDataRow(sSql);
                else
                {
                    // May still return null when the default project has no template of this type.
                    sSql = "Select * From [Template] where Type=" + TemplateType + " and ProjectID=(Select ProjectID From [Project] where isDefault=1) order by IsDefault desc ";
                    return DBFun.GetDataRow(sSql);
                }
            }
        }
    }
}
