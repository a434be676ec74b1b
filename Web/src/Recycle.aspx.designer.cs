public partial class Admin_News_Recycle
{
    protected System.Web.UI.WebControls.DataList NewsList;
    protected System.Web.UI.WebControls.Button Button5;
    protected System.Web.UI.WebControls.Button Button4;
    protected System.Web.UI.WebControls.Label pagelist;
}
