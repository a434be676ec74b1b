/*
 * Guest book business logic forwards each call to the matching member of Z_DAL.GuestBook: posting,
 * listing all or only reviewed entries, reading, editing, deleting and setting the review state.
 * Boolean results come back as bool, and tables or rows are returned unchanged. No extra rule is
 * applied here, so validation of the entry and of ID strings is left to the data layer.
 */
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
    /// 留言板业务逻辑层
    /// </summary>
    public class GuestBook
    {
        /// <summary>
        /// 留言
        /// </summary>
        public static bool insert(Z_Model.guestBook g)
        {
            if (Z_DAL.GuestBook.insert(g))
                return true;
            else
                return false;
        }

        /// <summary>
        /// 获得留言列表
        /// </summary>
        public static DataTable BookList()
        {
            return Z_DAL.GuestBook.BookList();
        }

        /// <summary>
        /// 获得过审留言列表
        /// </summary>
        public static DataTable checkBookList()
        {
            // Only entries with the review flag set are returned, whereas BookList returns every
            // entry.
            return Z_DAL.GuestBook.checkBookList();
        }


        /// <summary>
        /// 获得留言内容
        /// </summary>
        public static DataRow oneBook(int GID)
        {
            return Z_DAL.GuestBook.oneBook(GID);
        }

        /// <summary>
        /// 修改留言
        /// </summary>
        public static bool Edit(Z_Model.guestBook g,int GID)
        {
            if (Z_DAL.GuestBook.Edit(g,GID))
                return true;
            else
                return false;
        }
        

        /// <summary>
        /// 删除留言
        /// </summary>
        public static bool isDel(string GID)
        {
            // GID is a string, passed unchanged, so its format is whatever the data layer accepts.
            if (Z_DAL.GuestBook.isDel(GID))
                return true;
            else
                return false;
        }

        /// <summary>
        /// 留言过审
        /// </summary>
        public static bool isChecked(string GID)
        {
            // This sets the review flag so the entry appears in checkBookList; noChecked clears it
            // again.
            if (Z_DAL.GuestBook.isChecked(GID))
                return true;
            else
                return false;
        }

        /// <summary>
        /// 留言未过审
        /// </summary>
        public static bool noChecked(string GID)
        {
            if (Z_DAL.GuestBook.noChecked(GID))
                return true;
            else
                return false;
        }

    }
}
