using System;
using System.Data;
using System.Data.OleDb;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.SessionState;
using Z_Model;
using Z_DAL;
using System.Web.Security;

namespace Z_DAL
{
	/// <summary>
	/// Static data access for the GuestBook table. Every method builds its SQL into the sSql field (one
	/// per thread, so concurrent requests keep their own) and then runs it.
	/// </summary>
	public class GuestBook
	{
        [ThreadStatic]
        private static string sSql;
        #region 添加
        /// <summary>
        ///向数据表中插入数据
        /// </summary>
        /// <param name="userName">用户姓名</param>
        /// <param name="title">标题</param>
        /// <param name="sex">性别</param>
        /// <param name="qq">qq</param>
        /// <param name="email">邮箱</param>
        /// <param name="tel">座机</param>
        /// <param name="phone">手机</param>
        /// <param name="content">内容</param>
        /// <returns></returns>
        public static bool insert(Z_Model.guestBook g)
        {
            // A new message always starts unmoderated (isChecked False), so checkBookList does not
            // show it until isChecked or Edit sets it.
            sSql = "insert into [GuestBook]([UserName],[title],[sex],[qq],[email],[tel],[phone],[content],[addtime],[isChecked])"
            + "values ('" + SqlSafe.Quote(g.username) + "','" + SqlSafe.Quote(g.title) + "','" + SqlSafe.Quote(g.sex) + "','" + SqlSafe.Quote(g.qq) + "','" + SqlSafe.Quote(g.email) + "','" + SqlSafe.Quote(g.tel) + "','" + SqlSafe.Quote(g.phone) + "','" + SqlSafe.Quote(g.content) + "','" + SqlSafe.Quote(g.addtime) + "',False)";
            if (DBFun.ExecuteUpdate(sSql))
                return true;
            else
                return false;
        }
        #endregion
        #region 修改
        /// <summary>
        /// 修改信息
        /// </summary>
        /// <param name="title">标题</param>
        /// <param name="content">内容</param>
        /// <param name="replyContent">回复</param>
        /// <param name="replyTime">回复时间</param>
        /// <param name="replyUserName">回复人</param>
        /// <param name="isChecked">是否验证</param>
        /// <param name="GID">留言ID</param>
        /// <returns></returns>
        public static bool Edit(Z_Model.guestBook g, int GID)
        {
            // isChecked is written into the SQL as bare text rather than as a quoted literal. The
            // text its ToString produces has to be a value the database accepts for that column.
            sSql = "update [GuestBook] set [title]='" + SqlSafe.Quote(g.title) + "',[content]='" + SqlSafe.Quote(g.content) + "',[replyContent]='" + SqlSafe.Quote(g.replycontent) + "',[replyTime]='" + SqlSafe.Quote(g.replytime) + "',[replyUserName]='" + SqlSafe.Quote(g.replyusername) + "',[isChecked]=" + g.isChecked + 
			" Where [GuestBookID]=" + GID + "";
            if (DBFun.ExecuteUpdate(sSql))
                return true;
            else
                return false;
        }
        #endregion
        #region 读取
        /// <summary>
        /// 读取全部留言
        /// </summary>
        /// <returns></returns>
        public static DataTable BookList()
        {
            // The newest messages come first, because GuestBookID is ordered descending.
            sSql = "Select * From [GuestBook] order by GuestBookID desc";
            return DBFun.dataTable(sSql);
        }
        /// <summary>
        /// 读取审核过的留言
        /// </summary>
        /// <returns></returns>
        public static DataTable checkBookList()
        {
            // Only moderated messages are returned, newest first. This is the list shown to
            // visitors.
            sSql = "Select * From [GuestBook] where ischecked=True order by GuestBookID desc";
            return DBFun.dataTable(sSql);
        }
        /// <summary>
        /// 查看单条记录 
        /// </summary>
        /// <param name="GID">留言ID</param>
        /// <returns></returns>
        public static DataRow oneBook(int GID)
        {
            sSql = "Select * From [GuestBook] Where GuestBookID=" + GID + "";
            return DBFun.GetDataRow(sSql);
        }
        #endregion
        #region 删除
        /// <summary>
        /// 单条或多条删除
        /// </summary>
        /// <param name="GID"></param>
        /// <returns></returns>
        public static bool isDel(string GID)
        {
            // GID may hold one ID or a comma-separated list such as "3,8,15". Characters other
            // than digits and commas are removed before the list goes into IN().
            sSql = "Delete From [GuestBook] where GuestBookID in(" + SqlSafe.IdList(GID) + ")";
            if (DBFun.ExecuteUpdate(sSql))
                return true;
            else
                return false;

        }

        #endregion
        #region 审核
        /// <summary>
        /// 单条或多条审核
        /// </summary>
        /// <param name="GID"></param>
        /// <returns></returns>
        public static bool isChecked(string GID)
        {
            // Marks every ID in the list as checked, and accepts the same comma-separated form as
            // isDel.
            sSql = "update [GuestBook] Set [isChecked]=True where GuestBookID in(" + SqlSafe.IdList(GID) + ")";
            if (DBFun.ExecuteUpdate(sSql))
                return true;
            else
                return false;

        }

        #endregion
        #region 解除
        /// <summary>
        /// 单条或多条解除
        /// </summary>
        /// <param name="GID"></param>
        /// <returns></returns>
        public static bool noChecked(string GID)
        {
            // Reverses isChecked for the listed IDs, which hides those messages from checkBookList
            // again.
            sSql = "update [GuestBook] Set [isChecked]=False where GuestBookID in(" + SqlSafe.IdList(GID) + ")";
            if (DBFun.ExecuteUpdate(sSql))
                return true;
            else
                return false;

        }

        #endregion
	}
}
