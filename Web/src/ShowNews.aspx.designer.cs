public partial class Admin_News_ShowNews
{
    protected System.Web.UI.WebControls.Label title;
    protected System.Web.UI.WebControls.Label subtitle;
    protected System.Web.UI.WebControls.Label author;
    protected System.Web.UI.WebControls.Label copyfrom;
    protected System.Web.UI.WebControls.Label addtime;
    protected System.Web.UI.WebControls.Label other;
    protected System.Web.UI.WebControls.Label intro;
    protected System.Web.UI.WebControls.Image newsImage;
    protected System.Web.UI.WebControls.Label content;
    protected System.Web.UI.WebControls.Button Button1;
    protected System.Web.UI.WebControls.Button Button2;
    protected System.Web.UI.WebControls.Button Button3;
}
