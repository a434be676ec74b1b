public partial class Admin_Class_SystemClass
{
    protected System.Web.UI.HtmlControls.HtmlForm form1;
    protected System.Web.UI.WebControls.Panel main;
    protected System.Web.UI.HtmlControls.HtmlTable eTable;
    protected System.Web.UI.WebControls.Label eTitle;
    protected System.Web.UI.WebControls.HiddenField ClassID;
    protected System.Web.UI.WebControls.TextBox classname;
    protected System.Web.UI.WebControls.ListBox parentid;
    protected System.Web.UI.WebControls.TextBox classsort;
    protected System.Web.UI.WebControls.TextBox metakey;
    protected System.Web.UI.WebControls.TextBox classintro;
    protected Admin_ImgUpload ImgUpload1;
    protected System.Web.UI.WebControls.Button ImageButton3;
    protected System.Web.UI.WebControls.Button ImageButton4;
}
