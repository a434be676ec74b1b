public partial class Admin_Order_OrderForm
{
    protected System.Web.UI.HtmlControls.HtmlHead Head1;
    protected System.Web.UI.WebControls.Label eTitle;
    protected System.Web.UI.WebControls.DataList CartList;
    protected System.Web.UI.WebControls.Label pagelist;
    protected System.Web.UI.HtmlControls.HtmlForm form1;
}
