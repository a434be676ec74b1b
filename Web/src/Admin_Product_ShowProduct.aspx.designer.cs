public partial class Admin_Product_ShowProduct
{
    protected System.Web.UI.WebControls.Label productname;
    protected System.Web.UI.WebControls.Label productno;
    protected System.Web.UI.WebControls.Label price;
    protected System.Web.UI.WebControls.Label units;
    protected System.Web.UI.WebControls.Label addtime;
    protected System.Web.UI.WebControls.Label other;
    protected System.Web.UI.WebControls.Image productImage;
    protected System.Web.UI.WebControls.Label intro;
    protected System.Web.UI.WebControls.Label content;
    protected System.Web.UI.WebControls.Button Button1;
    protected System.Web.UI.WebControls.Button Button2;
    protected System.Web.UI.WebControls.Button Button3;
}
