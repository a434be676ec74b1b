public partial class Admin_Admin_Database
{
    protected System.Web.UI.HtmlControls.HtmlForm form1;
    protected System.Web.UI.WebControls.Button Button1;
    protected System.Web.UI.WebControls.Button Button2;
    protected System.Web.UI.WebControls.Button Button3;
    protected System.Web.UI.HtmlControls.HtmlTable eBackup;
    protected System.Web.UI.WebControls.TextBox backupFile;
    protected System.Web.UI.WebControls.TextBox backupName;
    protected System.Web.UI.WebControls.Button Button4;
    protected System.Web.UI.HtmlControls.HtmlTable eRestore;
    protected System.Web.UI.WebControls.TextBox RestoreFile;
    protected System.Web.UI.WebControls.Button Button5;
    protected System.Web.UI.HtmlControls.HtmlTable eCompression;
    protected System.Web.UI.WebControls.Button Button6;
}
