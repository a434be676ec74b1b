/*
 * Simple pages form a tree through ClassPath strings: a child's path is its parent's path plus "|"
 * and the parent's ID. Listing, adding, editing and reading go straight to Z_DAL.Simple. delSimple
 * removes a page and every page beneath it, handing the content of each deleted set to
 * Z_Common.Inc.DelContentPic only after its rows are deleted.
 */
using System.Data;
using Z_Model;
using Z_Common;
namespace Z_BLL
{
    public class Simple
    {

        /// <summary>
        /// 获得栏目列表
        /// </summary>
        /// <param name="parentid">父栏目ID</param>
        /// <param name="channelid">所属频道ID</param>
        public static DataView SimpleList(int parentid, int channelid)
        {
            return Z_DAL.Simple.SimpleList(parentid, channelid);
        }

        /// <summary>
        /// 添加栏目
        /// </summary>
        public static bool insertSimple(Z_Model.Simple s)
        {
            if (Z_DAL.Simple.insertSimple(s))
                return true;
            else
                return false;
        }

        /// <summary>
        /// 栏目内容
        /// </summary>
        /// <param name="SimpleID">栏目ID</param>
        public static DataRow oneSimple(int SimpleID)
        {
            return Z_DAL.Simple.oneSimple(SimpleID);
        }

        /// <summary>
        /// 修改栏目
        /// </summary>
        public static bool editSimple(Z_Model.Simple s, int Simpleid)
        {
            if (Z_DAL.Simple.editSimple(s, Simpleid))
                return true;
            else
                return false;
        }

        /// <summary>
        /// 删除栏目
        /// </summary>
        public static bool delSimple(int SimpleID)
        {

            DataRow dr = Z_DAL.Simple.oneSimple(SimpleID);

            // An unknown ID returns false, and nothing is deleted.
            if (dr == null)
                return false;

            //该栏目路径
            string ClassPath = dr["classPath"].ToString();
            //栏目内容
            string strContent = "";
            // The page's own content is read before its row is deleted.
            DataTable dt = DBFun.dataTable("select content From [Simple] where SimpleID in (" + SimpleID + ")");
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                strContent += dt.Rows[i]["content"];
            }
            if (Z_DAL.Simple.delSimple(SimpleID))
            {
                Z_Common.Inc.DelContentPic(strContent);
                strContent = "";
                dt = new DataTable();
                // Pages below are rows whose ClassPath equals path|SimpleID or starts with
                // path|SimpleID|. For example, path "0|2" and ID 7 match "0|2|7" and "0|2|7|9" but
                // not "0|2|71". Single quotes are doubled inside the SQL literal.
                dt = DBFun.dataTable("select content From [Simple] where [ClassPath]='" + (ClassPath + "|" + SimpleID).Replace("'", "''") + "' or [ClassPath] like '" + (ClassPath + "|" + SimpleID).Replace("'", "''") + "|%'");
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    strContent += dt.Rows[i]["content"];
                }
                if (Z_DAL.Simple.delSimplePath(ClassPath + "|" + SimpleID))
                {
                    Z_Common.Inc.DelContentPic(strContent);
                }

                // The method returns true once the page itself is deleted, whatever the subtree
                // delete returned.
                return true;
            }
            else
                return false;
        }

        public static DataRow firstSimple(int channelid)
        {
            return Z_DAL.Simple.firstSimple(channelid); 
        }


    }
}
