public partial class Admin_ImgUpload
{
    protected System.Web.UI.WebControls.Label eupname;
    protected System.Web.UI.WebControls.Label eintro;
    protected System.Web.UI.WebControls.TextBox PicUrl;
    protected System.Web.UI.WebControls.Button Button4;
    protected System.Web.UI.WebControls.FileUpload FileUpload1;
    protected System.Web.UI.WebControls.Button Button3;
    protected System.Web.UI.WebControls.Label eUpload;
}
