public partial class Admin_FriendLink_FriendLink
{
    protected System.Web.UI.WebControls.Label eTitle;
    protected System.Web.UI.WebControls.DataList LinkList;
    protected System.Web.UI.WebControls.Label pagelist;
    protected System.Web.UI.HtmlControls.HtmlTable addlink;
    protected System.Web.UI.WebControls.RadioButtonList type;
    protected System.Web.UI.WebControls.TextBox linkname;
    protected System.Web.UI.WebControls.TextBox linkurl;
    protected Admin_ImgUpload ImgUpload1;
    protected System.Web.UI.WebControls.TextBox intro;
    protected System.Web.UI.WebControls.TextBox orderid;
    protected System.Web.UI.WebControls.RadioButtonList display;
    protected System.Web.UI.WebControls.RadioButtonList isindex;
    protected System.Web.UI.WebControls.HiddenField fid;
    protected System.Web.UI.WebControls.Button Button1;
    protected System.Web.UI.WebControls.Button Button2;
}
