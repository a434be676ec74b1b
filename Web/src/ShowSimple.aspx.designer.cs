public partial class Admin_Simple_ShowSimple
{
    protected System.Web.UI.WebControls.Label eTitle;
    protected System.Web.UI.WebControls.Label title;
    protected System.Web.UI.WebControls.Label orderid;
    protected System.Web.UI.WebControls.Label content;
    protected System.Web.UI.WebControls.Button Button1;
    protected System.Web.UI.WebControls.Button ImageButton3;
}
