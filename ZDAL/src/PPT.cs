/*
 * Keeps the slideshow items in an XML file under the site root. The file has a root viewer element
 * whose item children carry PID, title, img, url and target attributes. PPTlist reads the file
 * into a DataTable; insert, modifyPPT and delPPT each load the whole file, change the DOM and save
 * it back. Synchronized makes the four static methods share one lock on the type, so one call's
 * load-and-save pair never interleaves with another's.
 */
using System.Data;
using System.Configuration;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Xml;
using Z_Model;
using System.Web;

namespace Z_DAL
{
    public class PPT
    {
        protected static string SitePath = ConfigurationManager.AppSettings["SitePath"].ToString();     //站点根目录
        /// <summary>
        /// Both paths are resolved once, when the type is first used. At that point MapPath needs
        /// an active request, and SitePath must end with a slash for the concatenation to form a
        /// valid path.
        /// </summary>
        protected static string xmlPath = HttpContext.Current.Server.MapPath(SitePath + "XML/viewerData.xml");
        protected static XmlDocument xmlDoc;
        //查询幻灯列表（读写文件的方法一次只运行一个，同时的修改不会互相覆盖）
        [MethodImpl(MethodImplOptions.Synchronized)]
        public static DataTable PPTlist()
        {
            DataSet ds = new DataSet();
            XmlReaderSettings settings = new XmlReaderSettings();
            // While reading, the DTD is ignored and no external resources are resolved.
            settings.DtdProcessing = DtdProcessing.Ignore;
            settings.XmlResolver = null;
            using (XmlReader reader = XmlReader.Create(xmlPath, settings))
            {
                ds.ReadXml(reader);
            }
            if (ds.Tables.Count > 0)
                return ds.Tables["Item"];
            else return null;
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        public static void insert(Z_Model.PPT p)
        {
            xmlDoc = new XmlDocument();
            xmlDoc.XmlResolver = null;
            xmlDoc.Load(xmlPath);//加载根文件
            XmlNode node = xmlDoc.SelectSingleNode("viewer");//选中节点 
            XmlElement newitem = xmlDoc.CreateElement("item");//创建子节点
            //为创建的子节点添加属性 
            newitem.SetAttribute("PID", p.pid);
            newitem.SetAttribute("title", p.title);
            newitem.SetAttribute("img", p.pimgurl);
            newitem.SetAttribute("url", p.purl);
            // target is always written as _blank, whatever the model holds.
            newitem.SetAttribute("target", "_blank");
            node.AppendChild(newitem);//为父节点添加子节点

            xmlDoc.Save(xmlPath);

        }
        //修改
        [MethodImpl(MethodImplOptions.Synchronized)]
        public static void modifyPPT(Z_Model.PPT p, string PID)
        {
            xmlDoc = new XmlDocument();
            xmlDoc.XmlResolver = null;
            xmlDoc.Load(xmlPath);
            //取得所有Item节点列表
            XmlNodeList xmlNodeList = xmlDoc.SelectSingleNode("viewer").ChildNodes;
            // Every item whose PID matches is rewritten, so items with duplicate PIDs all take the
            // new values; with no match, the file is still saved unchanged.
            foreach (XmlNode xn in xmlNodeList)
            {
                XmlElement xe = (XmlElement)xn;
                if (xe.GetAttribute("PID") == PID)
                {
                    xe.SetAttribute("PID", p.pid);
                    xe.SetAttribute("title", p.title);
                    xe.SetAttribute("img", p.pimgurl);
                    xe.SetAttribute("url", p.purl);
                    xe.SetAttribute("target", "_blank");
                }
            }
            xmlDoc.Save(xmlPath);
        }
        //删除
        [MethodImpl(MethodImplOptions.Synchronized)]
        public static void delPPT(string PID)
        {
            xmlDoc = new XmlDocument();
            xmlDoc.XmlResolver = null;
            xmlDoc.Load(xmlPath);
            //取得所有Item节点列表（删除时遍历其副本）
            XmlNodeList xmlNodeList = xmlDoc.SelectSingleNode("viewer").ChildNodes;
            // Removing a node from the live ChildNodes list during enumeration would skip its next
            // sibling, so the loop walks a copied list instead.
            foreach (XmlNode xn in xmlNodeList.Cast<XmlNode>().ToList())
            {
                XmlElement xe = (XmlElement)xn;
                if (xe.GetAttribute("PID") == PID)
                {
                    xe.ParentNode.RemoveChild(xe);
                }
            }
            xmlDoc.Save(xmlPath);
        }
    }
}
