/*
 * Edits site-wide settings kept in the appSettings section of Web.Config. The first request copies
 * each setting into its form field after HTML-decoding it. The save button loads Web.Config as
 * plain XML, writes the value attribute of each matching key from the form after HTML-encoding it,
 * and saves the file back. Encoding on save and decoding on load form a round trip, so characters
 * such as < or & are stored encoded and shown as typed. After saving, the whole browser window is
 * sent to the admin login page.
 */
using System;
using System.Configuration;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml;
using System.Web.UI.HtmlControls;
public class Admin_Admin_Config : System.Web.UI.Page
{
    protected DropDownList isHtml;
    protected TextBox HtmlName;
    protected TextBox sitetitle;
    protected TextBox siteurl;
    protected TextBox siteintro;
    protected TextBox MetaKey;
    protected TextBox MetaDescription;
    /// <summary>
    /// The logo and banner use an image-upload user control. On load its oldfilePath receives the
    /// stored path, and on save the path is read from its inner PicUrl text box.
    /// </summary>
    protected Admin_ImgUpload SiteLogo;
    protected Admin_ImgUpload SiteBanner;
    protected TextBox sitecopyright;
    protected TextBox companyqq1;
    protected TextBox companyqq2;
    protected TextBox companyemail;
    protected TextBox companytel;
    protected TextBox companyfax;
    protected TextBox companyphone;
    protected TextBox companyaddr;
    protected Button Button1;
    protected HtmlTable eBackup;
    protected HtmlForm form1;

    protected void Page_Load(object sender, EventArgs e)
    {
        Z_Common.Inc.nocache();
        Z_BLL.Admin.islogin(2);
        // Only the first request loads from configuration, so values typed before a postback are
        // not overwritten. Every key read here must exist in appSettings, because calling ToString
        // on a missing key's null value throws NullReferenceException.
        if (!IsPostBack)
        {
            sitetitle.Text = 
                Server.HtmlDecode(System.Configuration.ConfigurationManager.AppSettings["SiteTitle"].ToString());
            siteurl.Text =
                Server.HtmlDecode(System.Configuration.ConfigurationManager.AppSettings["SiteUrl"].ToString());
            siteintro.Text =
                Server.HtmlDecode(System.Configuration.ConfigurationManager.AppSettings["SiteIntro"].ToString());
            sitecopyright.Text =
                Server.HtmlDecode(System.Configuration.ConfigurationManager.AppSettings["SiteCopyright"].ToString());
            companyqq1.Text = Server.HtmlDecode(System.Configuration.ConfigurationManager.AppSettings["CompanyQQ1"].ToString());
            companyqq2.Text = Server.HtmlDecode(System.Configuration.ConfigurationManager.AppSettings["CompanyQQ2"].ToString());
            companyemail.Text =
                Server.HtmlDecode(System.Configuration.ConfigurationManager.AppSettings["CompanyEmail"].ToString());
            companytel.Text =
                Server.HtmlDecode(System.Configuration.ConfigurationManager.AppSettings["CompanyTel"].ToString());
            companyfax.Text =
                Server.HtmlDecode(System.Configuration.ConfigurationManager.AppSettings["CompanyFax"].ToString());
            companyphone.Text =
                Server.HtmlDecode(System.Configuration.ConfigurationManager.AppSettings["CompanyPhone"].ToString());
            companyaddr.Text =
                Server.HtmlDecode(System.Configuration.ConfigurationManager.AppSettings["CompanyAddr"].ToString());
            SiteLogo.oldfilePath =
                Server.HtmlDecode(System.Configuration.ConfigurationManager.AppSettings["SiteLogo"].ToString());
            SiteBanner.oldfilePath =
                Server.HtmlDecode(System.Configuration.ConfigurationManager.AppSettings["SiteBanner"].ToString());
            HtmlName.Text =
                Server.HtmlDecode(System.Configuration.ConfigurationManager.AppSettings["HtmlName"].ToString());
            // Assigning SelectedValue needs the stored value to match one of the dropdown's items.
            isHtml.SelectedValue =
                Server.HtmlDecode(System.Configuration.ConfigurationManager.AppSettings["isHtml"].ToString());
            MetaKey.Text =
                Server.HtmlDecode(System.Configuration.ConfigurationManager.AppSettings["MetaKey"].ToString());
            MetaDescription.Text =
                Server.HtmlDecode(System.Configuration.ConfigurationManager.AppSettings["MetaDescription"].ToString());
        }
    }

    /// <summary>
    /// 修改网站配置
    /// </summary>
    protected void Button1_Click(object sender, EventArgs e)
    {

        // Web.Config is edited as an XML document instead of through the configuration API. With
        // no resolver, external DTDs or entities that the file references are not fetched while
        // loading.
        XmlDocument xDoc = new XmlDocument();
        xDoc.XmlResolver = null;
        // The file path is the SitePath setting followed by Web.Config, then mapped to a physical
        // path. For example, a SitePath of / maps the Web.Config in the site root.
        xDoc.Load(Server.MapPath(System.Configuration.ConfigurationManager.AppSettings["SitePath"].ToString() + "Web.Config"));
        // SelectSingleNode returns null when the file has no configuration/appSettings element,
        // and reading ChildNodes on that null then throws.
        XmlNodeList appSetNode = xDoc.SelectSingleNode("configuration/appSettings").ChildNodes;

        foreach (XmlNode subnode in appSetNode)
        {
            // Comments and whitespace among the children are not elements, so they are skipped.
            XmlElement xe = subnode as XmlElement;
            if (xe == null)
                continue;
            string configvar = xe.GetAttribute("key");
            if (configvar != null)
            {
                // Only the listed keys are rewritten. Other keys keep their values, and a listed
                // key that is absent from the file is not added.
                switch (configvar)
                {
                    case "SiteTitle":
                        xe.SetAttribute("value", Server.HtmlEncode(sitetitle.Text));
                        break;
                    case "SiteUrl":
                        xe.SetAttribute("value", Server.HtmlEncode(siteurl.Text));
                        break;
                    case "SiteIntro":
                        xe.SetAttribute("value", Server.HtmlEncode(siteintro.Text));
                        break;
                    case "SiteCopyright":
                        xe.SetAttribute("value", Server.HtmlEncode(sitecopyright.Text));
                        break;
                    case "CompanyQQ1":
                        xe.SetAttribute("value", Server.HtmlEncode(companyqq1.Text));
                        break;
                    case "CompanyQQ2":
                        xe.SetAttribute("value", Server.HtmlEncode(companyqq2.Text));
                        break;
                    case "CompanyEmail":
                        xe.SetAttribute("value", Server.HtmlEncode(companyemail.Text));
                        break;
                    case "CompanyTel":
                        xe.SetAttribute("value", Server.HtmlEncode(companytel.Text));
                        break;
                    case "CompanyFax":
                        xe.SetAttribute("value", Server.HtmlEncode(companyfax.Text));
                        break;
                    case "CompanyPhone":
                        xe.SetAttribute("value", Server.HtmlEncode(companyphone.Text));
                        break;
                    case "CompanyAddr":
                        xe.SetAttribute("value", Server.HtmlEncode(companyaddr.Text));
                        break;
                    case "SiteLogo":
                        // FindControl searches inside the user control's naming container. The
                        // cast throws if PicUrl is not a TextBox.
                        TextBox txLogo = (TextBox)SiteLogo.FindControl("PicUrl");
                        xe.SetAttribute("value",
                                        Server.HtmlEncode(txLogo.Text));
                        break;
                    case "SiteBanner":
                        TextBox txBanner = (TextBox)SiteBanner.FindControl("PicUrl");
                        xe.SetAttribute("value",
                                        Server.HtmlEncode(txBanner.Text));
                        break;
                    case "HtmlName":
                        xe.SetAttribute("value", Server.HtmlEncode(HtmlName.Text));
                        break;
                    case "isHtml":
                        xe.SetAttribute("value", Server.HtmlEncode(isHtml.SelectedValue));
                        break;
                    case "MetaKey":
                        xe.SetAttribute("value", Server.HtmlEncode(MetaKey.Text));
                        break;
                    case "MetaDescription":
                        xe.SetAttribute("value", Server.HtmlEncode(MetaDescription.Text));
                        break;

                }

            }

        }
        // Writing Web.Config makes ASP.NET restart the application, so the new values reach
        // AppSettings on later requests.
        xDoc.Save(Server.MapPath(System.Configuration.ConfigurationManager.AppSettings["SitePath"].ToString() + "Web.Config"));
        Z_BLL.Log.insertLog("成功修改了网站配置信息", 1);
        // SitePath also prefixes the path of the login page.
        Response.Write("<script>alert('配置修改成功\\n\\n请重新登陆系统');top.location.href='" + ConfigurationManager.AppSettings["SitePath"].ToString() + "admin/Login.aspx'</script>");
    }
}
