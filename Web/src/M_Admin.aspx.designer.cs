public partial class Admin_M_Admin
{
    protected System.Web.UI.HtmlControls.HtmlForm form1;
    protected System.Web.UI.HtmlControls.HtmlTable addT;
    protected System.Web.UI.WebControls.TextBox username;
    protected System.Web.UI.WebControls.TextBox password1;
    protected System.Web.UI.WebControls.TextBox password2;
    protected System.Web.UI.WebControls.DropDownList purview;
    protected System.Web.UI.WebControls.DropDownList multilogin;
    protected System.Web.UI.WebControls.Button ImageButton1;
    protected System.Web.UI.WebControls.DataList alladmin;
    protected System.Web.UI.WebControls.Button delall;
    protected System.Web.UI.WebControls.Label pagelist;
    protected System.Web.UI.HtmlControls.HtmlTable editT;
    protected System.Web.UI.WebControls.Label Ename;
    protected System.Web.UI.WebControls.HiddenField EID;
    protected System.Web.UI.WebControls.TextBox Eusername;
    protected System.Web.UI.WebControls.TextBox Epassword1;
    protected System.Web.UI.WebControls.TextBox Epassword2;
    protected System.Web.UI.WebControls.DropDownList Epurview;
    protected System.Web.UI.WebControls.DropDownList Emultilogin;
    protected System.Web.UI.WebControls.Button ImageButton3;
    protected System.Web.UI.WebControls.Button ImageButton4;
}
