/*
 * Friend-link business logic passes listing, adding, editing and single-row reads straight to
 * Z_DAL.FriendLink. Deleting first gathers the logo paths of the target links. After the rows are
 * removed successfully, those paths are handed to Z_Common.Inc.DelPicUrl.
 */
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Z_Model;

namespace Z_BLL
{
    /// <summary>
    /// 链接管理业务逻辑层
    /// </summary>
    public class FriendLink
    {
        /// <summary>
        /// 读取链接列表
        /// </summary>
        public static DataTable LinkList()
        {
            return Z_DAL.FriendLink.LinkList();
        }
        /// <summary>
        /// 按类型读取列表
        /// </summary>
        /// <param name="type">类型</param>
        public static DataTable LinkListType(int type)
        {

            return Z_DAL.FriendLink.LinkListType(type);
        }

        /// <summary>
        /// 添加链接
        /// </summary>
        public static bool insert(Z_Model.FriendLink f)
        {
            if (Z_DAL.FriendLink.insert(f))
                return true;
            else
                return false;
        }

        /// <summary>
        /// 修改链接
        /// </summary>
        public static bool editLink(Z_Model.FriendLink f,int LID) 
        {
            if (Z_DAL.FriendLink.editLink(f, LID))
                return true;
            else
                return false;            
        }

        /// <summary>
        /// 删除链接
        /// </summary>
        public static bool isDel(string LID)
        {
            string strPic = "";
            // LID may list several comma-separated IDs; SafeIdList reduces it to its integer
            // parts. The logos are read here because the rows are gone after the delete.
            DataTable dt = DBFun.dataTable("select LinkLOGO From [FriendLink] where LinkID in(" + Include.SafeIdList(LID) + ")");
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                // Each path is followed by "|||", for example "l1.gif|||l2.gif|||".
                strPic += dt.Rows[i]["LinkLOGO"]+"|||";
            }
            // Logos are handed on only when the row delete reports success; otherwise nothing is
            // touched and false is returned.
            if (Z_DAL.FriendLink.isDel(LID))
            {
                Z_Common.Inc.DelPicUrl(strPic);
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// 读取链接　
        /// </summary>
        public static DataRow oneLink(int FID) {

            return Z_DAL.FriendLink.oneLink(FID);
        }
    }
}
