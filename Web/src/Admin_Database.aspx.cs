/*
 * Gives an administrator three database tasks on one page: backup, restore and compaction, each
 * working on the file whose virtual path is stored under the "DbPath" connection string. Three
 * buttons switch which panel is visible. Button4 copies the live file to a chosen folder and name.
 * Button5 copies a chosen file over the live one. Button6 compacts the live file with JRO into a
 * temporary file, then swaps it into place. Each action checks that the target file exists
 * afterwards, writes a log entry through Z_BLL.Log and shows the result page through
 * Z_Common.page.
 */
using System;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.IO;
using System.Data.OleDb;
public partial class Admin_Admin_Database : System.Web.UI.Page
{
    /// <summary>
    /// islogin(2) sits outside the IsPostBack check, so it runs on every request, including each
    /// button postback, before any click handler. The first load opens on the backup panel.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        Z_BLL.Admin.islogin(2);
        if (!IsPostBack)
        {
            Z_Common.Inc.nocache();
            eBackup.Visible = true;
            eRestore.Visible = false;
            eCompression.Visible = false;
        }
    }
    /// <summary>
    /// This handler and the next two each make one panel visible and hide the other two, so at most
    /// one of eBackup, eRestore and eCompression shows at a time.
    /// </summary>
    protected void Button1_Click(object sender, EventArgs e)
    {
        eBackup.Visible = true;
        eRestore.Visible = false;
        eCompression.Visible = false;
    }
    protected void Button2_Click(object sender, EventArgs e)
    {
        eBackup.Visible = false;
        eRestore.Visible = true;
        eCompression.Visible = false;
    }
    protected void Button3_Click(object sender, EventArgs e)
    {
        eBackup.Visible = false;
        eRestore.Visible = false;
        eCompression.Visible = true;
    }
    protected void Button4_Click(object sender, EventArgs e)
    {
        if (backupName.Text.Trim() == string.Empty)
            Z_Common.page.ShowErr("你在备份数据库的时候出现了一下错误", "<li>你还没有输入数据库备份后的名字</li>");
        else
        {
            string newFilePath;
            // An empty folder means the site root "/". Any other folder is resolved with
            // Server.MapPath and created if it is missing.
            if (backupFile.Text.Trim() == String.Empty)
                newFilePath = "/";
            else
            {
                newFilePath = backupFile.Text.Trim();
                if (!Directory.Exists(Server.MapPath(newFilePath)))
                    Directory.CreateDirectory(Server.MapPath(newFilePath));
            }

            // Adds a trailing slash only when one is missing, so "bak" plus "db1.mdb" gives
            // "bak/db1.mdb", and "bak/" is not doubled.
            if (newFilePath.Substring(newFilePath.Length - 1, 1) != "/")
                newFilePath += "/";
            newFilePath += backupName.Text.Trim();

            // The "DbPath" value is passed through Server.MapPath, so it must hold a virtual file
            // path, not a provider string. The third argument, true, overwrites any existing
            // backup with the same name.
            File.Copy(Server.MapPath(System.Configuration.ConfigurationManager.ConnectionStrings["DbPath"].ToString()), Server.MapPath(newFilePath), true);
            // Success is judged only by the destination file existing after the copy.
            if (File.Exists(Server.MapPath(newFilePath)))
            {
                Z_BLL.Log.insertLog("备份数据库成功,备份地址" + Server.MapPath(newFilePath));
                Z_Common.page.ShowRight("备份成功", "<li>你已成功备份数据库</li><li>备份数据库地址:" + newFilePath + "</li>", "admin_database.aspx");
            }
            else
            {
                Z_BLL.Log.insertLog("备份数据库失败,请求备份地址" + Server.MapPath(newFilePath), 2);
                Z_Common.page.ShowErr("你在备份数据库时出现了以下错误", "<li>备份数据库错处</li><li>源数据库文件不存在</li><li>新文件地址，文件名输入不合符规范</li>");
            }
        }
    }
    protected void Button5_Click(object sender, EventArgs e)
    {
        if (RestoreFile.Text.Trim() == string.Empty)
            Z_Common.page.ShowErr("你在还原数据库时出现了以下错误", "<li>请输入备份数据数据库路径</li>");
        // The restore path is resolved with Server.MapPath, so it has to be a virtual path
        // relative to the site, as the error text also tells the user.
        string restoreFilePath = RestoreFile.Text.Trim();

        if (File.Exists(Server.MapPath(restoreFilePath)))
        {

            // Overwrites the live database file with the chosen backup. Existence of the live file
            // afterwards is the only success test.
            File.Copy(Server.MapPath(restoreFilePath), Server.MapPath(System.Configuration.ConfigurationManager.ConnectionStrings["DbPath"].ToString()), true);
            if (File.Exists(Server.MapPath(System.Configuration.ConfigurationManager.ConnectionStrings["DbPath"].ToString())))
            {
                Z_BLL.Log.insertLog("还原数据库成功，未找到备份数据库的路径");
                Z_Common.page.ShowRight("还原数据库成功", "<li>你已经成功还原了数据库", "admin_database.aspx");
            }
            else
            {
                Z_BLL.Log.insertLog("还原数据库出错，未找到备份数据库的路径", 2);
                Z_Common.page.ShowErr("你在还原数据库时出现了以下错误", "<li>未找到备份数据库的路径</li><li>请确保你的地址输入正确</li><li>请使用相对路径地址</li>");
            }
        }
        else
        {
            Z_BLL.Log.insertLog("还原数据库出错，未找到备份数据库的路径", 2);
            Z_Common.page.ShowErr("你在还原数据库时出现了以下错误", "<li>未找到备份数据库的路径</li><li>请确保你的地址输入正确</li><li>请使用相对路径地址</li>");
        }
    }
    protected void Button6_Click(object sender, EventArgs e)
    {
        // Both strings use the Jet 4.0 OLE DB provider. The source is the live file, and the
        // destination is a fixed temp.mdb under ~/app_data.
        string connStr = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + Server.MapPath(System.Configuration.ConfigurationManager.ConnectionStrings["DbPath"].ToString());
        string destStr = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + Server.MapPath("~/app_data/temp.mdb");
        JRO.JetEngine jroObj = new JRO.JetEngine();
        //压缩临时数据库 
        jroObj.CompactDatabase(connStr, destStr);

        // The original is deleted first because File.Move throws when the target already exists.
        // The compacted temp file then takes the original's path.
        File.Delete(Server.MapPath(System.Configuration.ConfigurationManager.ConnectionStrings["DbPath"].ToString()));
        File.Move(Server.MapPath("~/app_data/temp.mdb"), Server.MapPath(System.Configuration.ConfigurationManager.ConnectionStrings["DbPath"].ToString()));
        File.Delete(Server.MapPath("~/app_data/temp.mdb"));

        // The live path is checked after the swap. If the move failed, the error page tells the
        // user to restore from a backup.
        if (File.Exists(Server.MapPath(System.Configuration.ConfigurationManager.ConnectionStrings["DbPath"].ToString())))
        {
            Z_BLL.Log.insertLog("压缩数据库成功");
            Z_Common.page.ShowRight("压缩数据库成功", "<li>你已成功压缩数据库</li>", "Admin_Database.aspx");
        }
        else 
        {
            Z_BLL.Log.insertLog("压缩数据库失败",2);
            Z_Common.page.ShowErr("压缩数据库出错", "<li>压缩数据库出现了错误</li><li>如果不能正常访问，请还原数据库</li>");
        }
    }
}
