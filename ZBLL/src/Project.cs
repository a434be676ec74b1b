/*
 * Project business logic passes listing, reading and deleting to Z_DAL.Project. Insert and edit
 * also call SetIsDefault after a successful save when the project's IsDefault is 1.
 */
using System.Data;
using Z_Model;
namespace Z_BLL
{
    /// <summary>
    /// 项目业务逻辑层
    /// </summary>
    public class Project
    {
        /// <summary>
        /// 添加项目
        /// </summary>
        public static bool InsertProject(Z_Model.Project p)
        {
            if (Z_DAL.Project.insertProject(p))
            {
                // After a successful insert of a default project, SetIsDefault is called with 0,
                // whereas edit passes the project's own ProjectID. Nothing extra is called when
                // the save fails or IsDefault isn't 1.
                if(p.IsDefault==1)
                    Z_DAL.Project.SetIsDefault(0);
                return true;
            }
            else
                return false;
        }
        /// <summary>
        /// 修改项目
        /// </summary>
        public static bool EditProject(Z_Model.Project p)
        {
            // The return value reflects only EditProject; SetIsDefault's outcome isn't checked.
            if (Z_DAL.Project.EditProject(p))
            {
                if (p.IsDefault == 1)
                    Z_DAL.Project.SetIsDefault(p.ProjectID);
                return true;
            }
            else
                return false;
        }
        /// <summary>
        /// 删除项目
        /// </summary>
        public static bool DelProject(string PID)
        {
            // The PID string is passed unchanged to the data layer.
            if (Z_DAL.Project.DelProject(PID))
                return true;
            else
                return false;
        }

        /// <summary>
        /// 获得项目列表
        /// </summary>
        public static DataTable AllProject()
        {
            return Z_DAL.Project.AllProject();
        }
        /// <summary>
        /// 获得项目信息
        /// </summary>
        public static DataRow OneProject(int PID)
        {
            return Z_DAL.Project.OneProject(PID);
        }
    }
}
