public partial class Admin_Template_LabelClass
{
    protected System.Web.UI.WebControls.Panel Panel1;
    protected System.Web.UI.WebControls.Panel Panel2;
    protected System.Web.UI.WebControls.Repeater LabelClassList;
    protected System.Web.UI.WebControls.HiddenField ClassID;
    protected System.Web.UI.WebControls.TextBox classname;
    protected System.Web.UI.WebControls.TextBox classintro;
    protected System.Web.UI.WebControls.Button ImageButton3;
    protected System.Web.UI.WebControls.Button ImageButton4;
}
