public partial class Admin_Template_Label
{
    protected System.Web.UI.WebControls.Repeater main;
    protected System.Web.UI.WebControls.Label pagelist;
    protected System.Web.UI.HtmlControls.HtmlTable eTable;
    protected System.Web.UI.WebControls.Label eTitle;
    protected System.Web.UI.WebControls.TextBox title;
    protected System.Web.UI.WebControls.DropDownList classid;
    protected System.Web.UI.WebControls.TextBox labelsort;
    protected System.Web.UI.WebControls.TextBox intro;
    protected FredCK.FCKeditorV2.FCKeditor content;
    protected System.Web.UI.WebControls.HiddenField labelid;
    protected System.Web.UI.WebControls.Button ImageButton3;
    protected System.Web.UI.WebControls.Button ImageButton4;
}
