public partial class Admin_News_NewsManage1
{
    protected System.Web.UI.WebControls.Label eTitle;
    protected System.Web.UI.WebControls.DropDownList DropDownList3;
    protected System.Web.UI.WebControls.DropDownList DropDownList1;
    protected System.Web.UI.WebControls.DropDownList DropDownList2;
    protected System.Web.UI.WebControls.TextBox Key;
    protected System.Web.UI.WebControls.Button Button1;
    protected System.Web.UI.WebControls.DataList NewsList;
    protected System.Web.UI.WebControls.Button Button3;
    protected System.Web.UI.WebControls.Button Button2;
    protected System.Web.UI.WebControls.Button Button4;
    protected System.Web.UI.WebControls.Label pagelist;
}
