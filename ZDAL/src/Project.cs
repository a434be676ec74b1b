/*
 * Data access for the Project table; each statement is built as SQL text and run through DBFun.
 * Template.TemplateContent picks templates through the project whose isDefault is 1. SetIsDefault
 * clears that flag on every project except one.
 */
using System;
using System.Data;
using Z_Model;

namespace Z_DAL
{
    /// <summary>
    /// Project 的摘要说明
    /// </summary>
    public class Project
    {
        [ThreadStatic]
        protected static string sSql;
        /// <summary>
        /// 添加项目
        /// </summary>
        /// <param name="p"></param>
        /// <returns></returns>
        public static bool insertProject(Z_Model.Project p)
        {
            sSql = "insert into [Project](ProjectName,intro,isdefault,ProjectPath)values";
            sSql = sSql + "('" + DBFun.SqlText(p.ProjectName) + "','" + DBFun.SqlText(p.Intro) + "'," + p.IsDefault + ",'"+DBFun.SqlText(p.ProjectPath)+"')";
            if (DBFun.ExecuteUpdate(sSql)) return true; else return false;
        }
        /// <summary>
        /// 修改项目
        /// </summary>
        /// <param name="p"></param>
        /// <returns></returns>
        public static bool EditProject(Z_Model.Project p)
        {
            // ProjectID is read from p itself, not passed as a separate parameter; an id with no
            // row returns false.
            sSql = "update [Project] set projectName='" + DBFun.SqlText(p.ProjectName) + "',ProjectPath='"+DBFun.SqlText(p.ProjectPath)+"',intro='" + DBFun.SqlText(p.Intro) + "',isDefault=" + p.IsDefault + " where ProjectID=" + p.ProjectID + " ";
            if (DBFun.ExecuteUpdate(sSql)) return true; else return false;
        }
        /// <summary>
        /// 删除项目
        /// </summary>
        /// <param name="PID"></param>
        /// <returns></returns>
        public static bool DelProject(string PID)
        {
            sSql = "delete from [Project] where ProjectID in(" + DBFun.SqlIdList(PID) + ")";
            if (DBFun.ExecuteUpdate(sSql)) return true; else return false;
        }
        /// <summary>
        /// 所有项目
        /// </summary>
        /// <returns></returns>
        public static DataTable AllProject()
        {
            sSql = "Select * From [Project]";
            return DBFun.dataTable(sSql);
        }
        /// <summary>
        /// 管理项目
        /// </summary>
        /// <param name="PID"></param>
        /// <returns></returns>
        public static DataRow OneProject(int PID)
        {
            sSql = "Select * From [Project] where ProjectID=" + PID + "";
            return DBFun.GetDataRow(sSql);
        }
        /// <summary>
        /// 设置是否默认
        /// </summary>
        /// <param name="PID"></param>
        /// <returns></returns>
        public static bool SetIsDefault(int PID)
        {
            // PID 0 selects the highest ProjectID, which is the newest row. This is useful right
            // after insertProject, which returns no id.
            if (PID == 0)
            {
                DataRow dr = DBFun.GetDataRow("Select ProjectID From [Project] order by ProjectID desc");
                PID = Convert.ToInt32(dr["ProjectID"].ToString());
            }
            // Only the other rows are cleared; the chosen project keeps whatever isDefault it
            // already has. With a single project no row changes, so the result is false.
            sSql = "update [Project] set isDefault=0 where ProjectID<>" + PID + " ";
            if (DBFun.ExecuteUpdate(sSql)) return true; else return false;
        }
    }
}
