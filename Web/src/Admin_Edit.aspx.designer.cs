public partial class Admin_Admin_Edit
{
    protected System.Web.UI.HtmlControls.HtmlForm form1;
    protected System.Web.UI.WebControls.HiddenField EID;
    protected System.Web.UI.WebControls.TextBox username;
    protected System.Web.UI.WebControls.TextBox password1;
    protected System.Web.UI.WebControls.TextBox password2;
    protected System.Web.UI.WebControls.DropDownList purview;
    protected System.Web.UI.WebControls.DropDownList multilogin;
    protected System.Web.UI.WebControls.Button ImageButton3;
}
