/*
 * Class (category) business logic is built on ClassPath strings, where a class's path plus "|" and
 * its own ID prefixes its subclasses' paths. delClass removes a class, its articles and products,
 * then its subclasses and their articles and products. Before each delete it reads picture paths
 * and content so the files can be handed to Z_Common.Inc after a successful delete. sClassPath
 * turns a path into an ID list for SQL IN clauses, and GetCategories fills a DropDownList with the
 * tree, indented by depth.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Z_Common;
namespace Z_BLL
{
    /// <summary>
    /// 栏目业务逻辑层
    /// </summary>
    public class SystemClass
    {

        /// <summary>
        /// 获得栏目列表
        /// </summary>
        public static DataTable ClassList(int parentid, int channelid)
        {
            return Z_DAL.SystemClass.sysClassList(parentid,channelid);
        }

        /// <summary>
        /// 添加栏目
        /// </summary>
        public static bool insertClass(Z_Model.SystemClass c)
        {
            if (Z_DAL.SystemClass.insertClass(c))
                return true;
            else
                return false;
        }
        
        /// <summary>
        /// 栏目内容
        /// </summary>
        /// <param name="classid">栏目ID</param>
        public static DataRow oneClass(int classid)
        {
            return Z_DAL.SystemClass.oneClass(classid);
        }

        /// <summary>
        /// 修改栏目
        /// </summary>
        public static bool editClass(Z_Model.SystemClass c, int classid)
        {
            if (Z_DAL.SystemClass.editClass(c,classid))
                return true;
            else
                return false;
        }

        /// <summary>
        /// 删除栏目
        /// </summary>
        public static bool delClass(int ClassID)
        {
            // A class that doesn't exist returns false before anything is touched.
            DataRow dr = Z_DAL.SystemClass.oneClass(ClassID);

            if (dr == null)
                return false;

            //该栏目路径(包括本栏目)
            string ClassPath = dr["classPath"].ToString() + "|" + ClassID;
            //该栏目的子栏目ID
            string sClassID = sClassPath(ClassPath);
            // ClassPath and sClassID above are worked out before any delete, because delClassPath
            // later removes the rows that sClassPath reads.
            string strPic = "";
            string strContent = "";
            // The first read collects only the class's own image.
            DataTable dt = DBFun.dataTable("Select ClassImg From SystemClass Where ClassID in(" + ClassID.ToString() + ")");
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                strPic += dt.Rows[i]["ClassImg"] + "|||";
            }
            // Every later step runs only if the class row itself was deleted, and the return value
            // depends on this step alone.
            if (Z_DAL.SystemClass.delClass(ClassID))
            {
                Z_Common.Inc.DelPicUrl(strPic);
                dt = new DataTable();
                strPic = "";
                strContent = "";
                // Articles, and then products, filed directly under the class are handled next.
                // Each set is read before its delete, and its files are handed on only if that
                // delete succeeds.
                dt = DBFun.dataTable("Select content,defaultpicurl From Article Where ClassID in(" + ClassID + ")");
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    strPic += dt.Rows[i]["defaultpicurl"] + "|||";
                    strContent += dt.Rows[i]["content"];
                }
                if (Z_DAL.Article.delClass(ClassID.ToString()))
                {
                    Z_Common.Inc.DelPicUrl(strPic);
                    Z_Common.Inc.DelContentPic(strContent);
                }
                dt = new DataTable();
                strPic = "";
                strContent = "";
                dt = DBFun.dataTable("Select content,defaultpicurl From Product Where ClassID in(" + ClassID + ")");
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    strPic += dt.Rows[i]["defaultpicurl"] + "|||";
                    strContent += dt.Rows[i]["content"];
                }
                if (Z_DAL.Product.DelClass(ClassID.ToString()))
                {
                    Z_Common.Inc.DelPicUrl(strPic);
                    Z_Common.Inc.DelContentPic(strContent);
                }
                dt = new DataTable();
                strPic = "";
                // Subclasses come next: their images are read through sClassID, for example
                // "15,16,0", and then delClassPath removes their rows.
                dt = DBFun.dataTable("Select ClassImg From SystemClass Where ClassID in(" + sClassID + ")");
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    strPic += dt.Rows[i]["ClassImg"] + "|||";
                }
                // Articles and products of the subclasses are cleared only when delClassPath
                // succeeds.
                if (Z_DAL.SystemClass.delClassPath(ClassPath))
                {
                    Z_Common.Inc.DelPicUrl(strPic);
                    dt = new DataTable();
                    strPic = "";
                    strContent = "";
                    dt = DBFun.dataTable("Select content,defaultpicurl From Article Where ClassID in(" + sClassID + ")");
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        strPic += dt.Rows[i]["defaultpicurl"] + "|||";
                        strContent += dt.Rows[i]["content"];
                    }
                    if (Z_DAL.Article.delClass(sClassID))
                    {
                        Z_Common.Inc.DelPicUrl(strPic);
                        Z_Common.Inc.DelContentPic(strContent);
                    }
                    dt = new DataTable();
                    strPic = "";
                    strContent = "";
                    dt = DBFun.dataTable("Select content,defaultpicurl From Product Where ClassID in(" + sClassID + ")");
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        strPic += dt.Rows[i]["defaultpicurl"] + "|||";
                        strContent += dt.Rows[i]["content"];
                    }
                    if (Z_DAL.Product.DelClass(sClassID))
                    {
                        Z_Common.Inc.DelPicUrl(strPic);
                        Z_Common.Inc.DelContentPic(strContent);
                    }
                }
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// 取得当前分类和其子分类
        /// </summary>
        /// <param name="ClassPath">当前分类路径</param>
        public static string sClassPath(string ClassPath)
        {
            // The first column of each returned row is taken as a class ID.
            DataTable dt = Z_DAL.SystemClass.sClassPath(ClassPath);
            DataView classview = dt.DefaultView;
            string classIDs = "";
            foreach (DataRowView Drv in classview)
            {
                classIDs += Drv[0].ToString() + ",";
            }
            // The trailing 0 keeps the list non-empty: rows 15 and 16 give "15,16,0", and no rows
            // give "0", so the "in(...)" clauses built from it always have at least one value.
            return classIDs + "0";
        }

        /// <summary>
        /// 绑定菜单
        /// </summary>
        public static void GetCategories(DropDownList lb, int parentid, int ChannelID)
        {

            // The list is filled depth-first: each class is followed immediately by its own
            // subclasses.
            DataTable table = ClassList(parentid, ChannelID); //查询子分类

            for (int i = 0; i < table.Rows.Count; i++)
            {

                // The indent is one ideographic space (char 12288) per "|" in ClassPath, followed
                // by "┗"; "0|3|12" has two separators and so gets two spaces.
                string indent = (new string((char)12288, table.Rows[i]["ClassPath"].ToString().Split('|').Length - 1)) + "┗"; //缩进字符

                lb.Items.Add(new ListItem(indent + table.Rows[i]["ClassName"].ToString(), table.Rows[i]["ClassID"].ToString())); //显示分类

                // Recursion ends at classes with no children and relies on parent links forming a
                // tree; the (int) cast requires ClassID to be an Int32 column.
                GetCategories(lb, (int)table.Rows[i]["ClassID"], ChannelID);//查询此分类的子分类

            }
        }


    }
}
