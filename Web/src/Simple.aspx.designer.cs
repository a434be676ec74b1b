public partial class Admin_Simple_Simple
{
    protected System.Web.UI.WebControls.Panel main;
    protected System.Web.UI.HtmlControls.HtmlTable eTable;
    protected System.Web.UI.WebControls.Label eTitle;
    protected System.Web.UI.WebControls.DropDownList parentid;
    protected System.Web.UI.WebControls.TextBox title;
    protected System.Web.UI.WebControls.TextBox classsort;
    protected System.Web.UI.WebControls.TextBox metakey;
    protected FredCK.FCKeditorV2.FCKeditor content;
    protected System.Web.UI.WebControls.HiddenField simpleid;
    protected System.Web.UI.WebControls.Button ImageButton3;
    protected System.Web.UI.WebControls.Button ImageButton4;
}
