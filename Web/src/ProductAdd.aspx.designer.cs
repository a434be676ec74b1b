public partial class Admin_Product_ProductAdd
{
    protected System.Web.UI.WebControls.Label eTitle;
    protected System.Web.UI.WebControls.TextBox productname;
    protected System.Web.UI.WebControls.TextBox productno;
    protected System.Web.UI.WebControls.DropDownList classid;
    protected System.Web.UI.WebControls.TextBox keywords;
    protected System.Web.UI.WebControls.TextBox price;
    protected System.Web.UI.WebControls.TextBox units;
    protected System.Web.UI.WebControls.TextBox db1;
    protected System.Web.UI.WebControls.TextBox db2;
    protected System.Web.UI.WebControls.TextBox db3;
    protected System.Web.UI.WebControls.TextBox intro;
    protected Admin_ImgUpload ImgUpload1;
    protected FredCK.FCKeditorV2.FCKeditor content;
    protected System.Web.UI.WebControls.TextBox addtime;
    protected System.Web.UI.WebControls.CheckBox isChecked;
    protected System.Web.UI.WebControls.CheckBox elite;
    protected System.Web.UI.WebControls.CheckBox isindex;
    protected System.Web.UI.WebControls.CheckBox ontop;
    protected System.Web.UI.WebControls.Button Button1;
    protected System.Web.UI.WebControls.Button Button2;
}
