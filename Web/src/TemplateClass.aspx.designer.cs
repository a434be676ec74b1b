public partial class Admin_Template_TemplateClass
{
    protected System.Web.UI.WebControls.Panel Panel1;
    protected System.Web.UI.WebControls.Panel Panel2;
    protected System.Web.UI.WebControls.Repeater ProjectList;
    protected System.Web.UI.WebControls.HiddenField ProjectID;
    protected System.Web.UI.WebControls.TextBox ProjectName;
    protected System.Web.UI.WebControls.TextBox ProjectPath;
    protected System.Web.UI.WebControls.TextBox intro;
    protected System.Web.UI.WebControls.CheckBox isDefault;
    protected System.Web.UI.WebControls.Button ImageButton3;
    protected System.Web.UI.WebControls.Button ImageButton4;
}
