public partial class Admin_LeftTree
{
    protected System.Web.UI.HtmlControls.HtmlForm form1;
    protected System.Web.UI.WebControls.Repeater lefttree;
}
