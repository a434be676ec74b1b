public partial class Admin_Template_Template
{
    protected System.Web.UI.WebControls.Panel Panel1;
    protected System.Web.UI.WebControls.Panel Panel2;
    protected System.Web.UI.WebControls.Repeater TemplateList;
    protected System.Web.UI.WebControls.DropDownList ChannelID;
    protected System.Web.UI.WebControls.DropDownList ProjectID;
    protected System.Web.UI.WebControls.DropDownList TemplateType;
    protected System.Web.UI.WebControls.HiddenField TemplateID;
    protected System.Web.UI.WebControls.TextBox TemplateName;
    protected FredCK.FCKeditorV2.FCKeditor TemplateContent;
    protected System.Web.UI.WebControls.TextBox intro;
    protected System.Web.UI.WebControls.CheckBox isDefault;
    protected System.Web.UI.WebControls.Button ImageButton3;
    protected System.Web.UI.WebControls.Button ImageButton4;
}
