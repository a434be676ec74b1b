public partial class ShoppingCar
{
    protected System.Web.UI.WebControls.Label Label2;
    protected System.Web.UI.WebControls.GridView GridView1;
    protected System.Web.UI.WebControls.Button Button2;
    protected System.Web.UI.WebControls.Button Button3;
    protected System.Web.UI.WebControls.Button Button4;
    protected System.Web.UI.WebControls.Button Button5;
    protected System.Web.UI.WebControls.Label Label1;
    protected System.Web.UI.WebControls.TextBox TextBox1;
    protected System.Web.UI.WebControls.DropDownList way;
    protected System.Web.UI.WebControls.TextBox username;
    protected System.Web.UI.WebControls.TextBox tel;
    protected System.Web.UI.WebControls.TextBox phone;
    protected System.Web.UI.WebControls.TextBox email;
    protected System.Web.UI.WebControls.TextBox zip;
    protected System.Web.UI.WebControls.TextBox address;
    protected System.Web.UI.WebControls.TextBox other;
    protected System.Web.UI.WebControls.Panel Panel1;
    protected System.Web.UI.WebControls.Button Button6;
    protected System.Web.UI.WebControls.Button Button1;
    protected System.Web.UI.HtmlControls.HtmlForm form1;
}
