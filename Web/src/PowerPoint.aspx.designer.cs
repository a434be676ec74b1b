public partial class Admin_PowerPoint_PowerPoint
{
    protected System.Web.UI.WebControls.Label eTitle;
    protected System.Web.UI.WebControls.DataList main;
    protected System.Web.UI.HtmlControls.HtmlTable eTable;
    protected System.Web.UI.WebControls.TextBox PTitle;
    protected System.Web.UI.WebControls.TextBox Purl;
    protected Admin_ImgUpload ImgUpload1;
    protected System.Web.UI.WebControls.HiddenField pid;
    protected System.Web.UI.WebControls.Button ImageButton3;
    protected System.Web.UI.WebControls.Button ImageButton4;
}
