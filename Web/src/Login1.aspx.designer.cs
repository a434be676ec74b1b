public partial class Login1
{
    protected System.Web.UI.HtmlControls.HtmlForm form1;
    protected System.Web.UI.WebControls.TextBox username;
    protected System.Web.UI.WebControls.TextBox password;
    protected System.Web.UI.WebControls.TextBox checkcode;
    protected System.Web.UI.WebControls.ImageButton ImageButton1;
}
