/*
 * Installer step that rewrites the site's Web.Config and is open only to a level-2 login. On first
 * load it prefills the site path, the database path and the cookie box from the request URL. On
 * submit it requires all six fields, updates the known appSettings keys and the DBPath connection
 * string in place, saves the file and sends the user to the site's default page.
 */
using System;
using System.Xml;
using System.Data.OleDb;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Z_Common;

public partial class Install_Step1 : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        Z_BLL.Admin.islogin(2); //安装会改写Web.Config，只有超级管理员可以执行
        if (!IsPostBack)
        {
            // Removing install/step1.aspx from the lower-cased path leaves the application root,
            // e.g. /site/install/step1.aspx becomes /site/, and the prefilled database path is
            // built from it.
            string UrlStr = Request.Url.AbsolutePath.ToLower().Replace("install/step1.aspx", "");
            TextBox3.Text = UrlStr;
            TextBox4.Text = UrlStr + "Data/Torrivio.Cn.Mdb";
            // The cookie box is prefilled with the host name of the request.
            TextBox5.Text = Request.Url.Host;
        }
    }
    #region 按钮事件
    protected void Button1_Click(object sender, EventArgs e)
    {
        string SiteTitle = TextBox1.Text.Trim();
        string SiteUrl = TextBox2.Text.Trim();
        string SitePath = TextBox3.Text.Trim();
        string DBPath = TextBox4.Text.Trim();
        string SiteCookie = TextBox5.Text.Trim();
        string SiteCopyright = TextBox6.Text.Trim();
        // Every field must be non-blank after trimming, or the user is sent back and nothing is
        // written.
        if (SiteTitle == string.Empty || SiteUrl == string.Empty || SitePath == string.Empty || DBPath == string.Empty || SiteCookie == string.Empty || SiteCopyright == string.Empty)
        {
            js.alerthistory("请填写完整！");
            return;
        }
        else
        {
            XmlDocument doc = new XmlDocument();
            string UrlStr = Request.Url.AbsolutePath.ToLower().Replace("install/step1.aspx", "");
            // The config path comes from the request URL again, not from the entered site path,
            // and the file is saved to the same path below.
            doc.Load(Server.MapPath(UrlStr + "Web.Config"));//载入配置文件
            //修改appSettings
            XmlNodeList node1 = doc.SelectSingleNode("configuration/appSettings").ChildNodes;
            foreach (XmlNode n in node1)
            {
                // Each child is cast to XmlElement, so appSettings must contain only element
                // nodes.
                XmlElement xe = (XmlElement)n;
                string AttValue = xe.GetAttribute("key");
                if (AttValue != null)
                {
                    switch (AttValue)
                    {
                        case "SiteTitle"://值修改
                            // Values are HTML-encoded before storing, so characters such as & or <
                            // are saved in their encoded form.
                            xe.SetAttribute("value", Server.HtmlEncode(SiteTitle));
                            break;
                        case "SiteUrl":
                            xe.SetAttribute("value", Server.HtmlEncode(SiteUrl));
                            break;
                        case "SiteCopyright":
                            xe.SetAttribute("value", Server.HtmlEncode(SiteCopyright));
                            break;
                        case "SitePath"://值修改
                            xe.SetAttribute("value", Server.HtmlEncode(SitePath));
                            break;
                        case "SiteCookie":
                            xe.SetAttribute("value", Server.HtmlEncode(SiteCookie));
                            break;
                        case "FCKeditor:UserFilesPath":
                            // The editor paths are derived from the site path, e.g. /site/ gives
                            // /site/UploadFiles/ and /site/FCKeditor/.
                            xe.SetAttribute("value", Server.HtmlEncode(SitePath + "UploadFiles/"));
                            break;
                        case "FCKeditor:BasePath":
                            xe.SetAttribute("value", Server.HtmlEncode(SitePath + "FCKeditor/"));
                            break;
                        default:
                            break;
                    }
                }
            }
            //修改connectionStrings数据库配置
            XmlNodeList node2 = doc.SelectSingleNode("configuration/connectionStrings").ChildNodes;
            foreach (XmlNode n in node2)
            {
                XmlElement xe = (XmlElement)n;
                string AttValue = xe.GetAttribute("name");
                if (AttValue != null)
                {
                    // Only the entry named DBPath changes, and its connectionString becomes the
                    // database path entered.
                    if (AttValue == "DBPath")
                    {
                        xe.SetAttribute("connectionString", Server.HtmlEncode(DBPath));//值修改
                    }
                }
            }
            // Saving Web.Config makes ASP.NET restart the application, so the new settings apply
            // from the next request.
            doc.Save(Server.MapPath(UrlStr + "Web.Config"));//保存配置文件

            // The target is the lower-cased application root plus default.aspx.
            js.alertUrl("恭喜！安装成功，请手动删除Install下所有文件，防止他人恶意利用！！！", UrlStr + "default.aspx");
            
        }
    }
    #endregion
}
