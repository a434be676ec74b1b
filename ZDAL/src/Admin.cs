/*
 * Data access for the Admin table. Each static method builds one SQL statement from a
 * Z_Model.Admin or from plain arguments. Text values are escaped through DBFun.SqlText and comma
 * lists through DBFun.SqlIdList, and a DBFun helper then opens, runs and closes the connection.
 * doublename tells whether a name is taken, checkLogin and AdminInfo match a name and password
 * pair, and updateLogin writes login details for a name. No state is kept beyond the per-thread
 * statement text.
 */
using System;
using System.Data;
using System.Web;
using Z_Model;
namespace Z_DAL
{
    public class Admin
    {
        public Admin()
        {
        }
        /// <summary>
        /// ThreadStatic gives each thread its own copy, so two requests on different threads never
        /// overwrite each other's statement between building it and running it.
        /// </summary>
        [ThreadStatic]
        private static string sSql;
        /// <summary>
        /// 添加管理员
        /// </summary>
        /// <param name="a"></param>
        /// <returns></returns>
        public static bool addAdmin(Z_Model.Admin a)
        {
            sSql = "insert into [Admin]([UserName],[Password],[purview],[MultiLogin]) values ('"+DBFun.SqlText(a.username)+"','"+DBFun.SqlText(a.password1)+"','"+DBFun.SqlText(a.purview)+"','"+DBFun.SqlText(a.multilogin)+"')";
            if (DBFun.ExecuteUpdate(sSql))
            {
                return true;
            }
            else return false;
        }
        /// <summary>
        /// Returns true when at least one Admin row already has exactly this user name, because
        /// SearchTable reports whether the query yields any row.
        /// </summary>
        public static bool doublename(string name)
        {
            sSql = "Select * From [Admin] where UserName='" + DBFun.SqlText(name) + "'";
            if (DBFun.SearchTable(sSql)) return true; else return false;
        }
        /// <summary>
        /// =====管理员列表
        /// </summary>
        /// <returns></returns>
        public static DataTable allAdmin()
        {
            sSql = "select * From [admin] order by [id] desc";
            return DBFun.dataTable(sSql);
        }
        public static DataRow oneAdmin(int id)
        {
            sSql = "select * From [admin] where id=" + id;
            return DBFun.GetDataRow(sSql);
        }
        public static bool updateAdmin(Z_Model.Admin a, int id)
        {

            // Only an exactly empty password1 leaves the stored password untouched; any other
            // value takes the second branch and overwrites it.
            if (a.password1 == string.Empty)
            {
                sSql = "update [Admin] set [UserName]='" + DBFun.SqlText(a.username) + "',[purview]='" + DBFun.SqlText(a.purview) + "',[multilogin]='"+DBFun.SqlText(a.multilogin)+"' where id=" + id;
            }
            else
            {
                sSql = "update [Admin] set [UserName]='" + DBFun.SqlText(a.username) + "',[PassWord]='" + DBFun.SqlText(a.password1) + "',[purview]='" + DBFun.SqlText(a.purview) + "',[multilogin]='" + DBFun.SqlText(a.multilogin) + "' where id=" + id;
            }
            if (DBFun.ExecuteUpdate(sSql))
            {
                return true;
            }
            else return false;
        }
        /// <summary>
        /// =====删除管理员
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public static bool isDel(string id)
        {
            
            // id may be a comma list such as "4,9", so several admins are removed in one
            // statement; false means no row matched.
            sSql = "delete from [admin] where id in(" + DBFun.SqlIdList(id) + ")";
            if (DBFun.ExecuteUpdate(sSql))
            {
                return true;
            }
            else return false;
        }
        /// <summary>
        /// ====验证登陆
        /// </summary>
        /// <param name="a"></param>
        /// <returns></returns>
        public static bool checkLogin(Z_Model.Admin a)
        {
            // True when some row matches both the name and the password as stored; AdminInfo below
            // runs the same query but returns the first matching row, or null.
            sSql = "Select * From [Admin] where [username]='" + DBFun.SqlText(a.username) + "' and [password]='" + DBFun.SqlText(a.password1) + "' ";
            if (DBFun.SearchTable(sSql)) return true; else return false;
        }
        /// <summary>
        /// =====登陆返回值
        /// </summary>
        /// <param name="username"></param>
        /// <param name="logintime"></param>
        /// <param name="loginip"></param>
        public static void updateLogin(string username, DateTime logintime, string loginip, string rndpassword)
        {
            sSql = "update [Admin] Set [LoginTime]='" + DBFun.SqlText(logintime) + "',[LoginIp]='" + DBFun.SqlText(loginip) + "',[RndPassWord]='" + DBFun.SqlText(rndpassword) + "' where username='" + DBFun.SqlText(username) + "' ";
            // The ExecuteUpdate result is discarded, so a user name with no row changes nothing
            // and reports nothing.
            DBFun.ExecuteUpdate(sSql);
        }
        public static DataRow AdminInfo(string username, string password)
        {
            sSql = "Select * From [Admin] where [username]='" + DBFun.SqlText(username) + "' and [password]='" + DBFun.SqlText(password) + "' ";
            return DBFun.GetDataRow(sSql);
        }

    }
}
