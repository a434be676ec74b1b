public partial class Admin_Product_ProductManage
{
    protected System.Web.UI.WebControls.Label eTitle;
    protected System.Web.UI.WebControls.DataList ProductList;
    protected System.Web.UI.WebControls.Label pagelist;
    protected System.Web.UI.WebControls.Button Button3;
    protected System.Web.UI.WebControls.Button Button2;
    protected System.Web.UI.WebControls.Button Button4;
}
