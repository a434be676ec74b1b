public partial class Admin_News_NewsAdd
{
    protected System.Web.UI.WebControls.Label eTitle;
    protected System.Web.UI.WebControls.DropDownList classid;
    protected System.Web.UI.WebControls.TextBox title;
    protected System.Web.UI.WebControls.TextBox subtitle;
    protected System.Web.UI.WebControls.TextBox username;
    protected System.Web.UI.WebControls.TextBox copyfrom;
    protected System.Web.UI.WebControls.TextBox addtime;
    protected System.Web.UI.WebControls.TextBox metakey;
    protected System.Web.UI.WebControls.TextBox intro;
    protected Admin_ImgUpload ImgUpload1;
    protected FredCK.FCKeditorV2.FCKeditor content;
    protected System.Web.UI.WebControls.CheckBox isChecked;
    protected System.Web.UI.WebControls.CheckBox ontop;
    protected System.Web.UI.WebControls.CheckBox elite;
    protected System.Web.UI.WebControls.CheckBox isindex;
    protected System.Web.UI.WebControls.Button Button1;
    protected System.Web.UI.WebControls.Button Button2;
}
