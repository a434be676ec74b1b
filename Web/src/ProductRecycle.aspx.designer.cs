public partial class Admin_Product_ProductRecycle
{
    protected System.Web.UI.WebControls.DataList ProductList;
    protected System.Web.UI.WebControls.Label pagelist;
    protected System.Web.UI.WebControls.Button Button5;
    protected System.Web.UI.WebControls.Button Button4;
}
