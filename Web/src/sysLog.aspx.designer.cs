public partial class Admin_sysLog
{
    protected System.Web.UI.HtmlControls.HtmlForm form1;
    protected System.Web.UI.WebControls.Repeater alllog;
    protected System.Web.UI.WebControls.Label pagelist;
    protected System.Web.UI.WebControls.Button delall;
}
