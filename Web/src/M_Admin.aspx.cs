/*
 * Manages administrator accounts behind a level-2 login check that runs on every request. On first
 * load the Action query value chooses between the add form and the paged list, which is the
 * default. The list's item commands delete an account or open the edit panel. The add, edit and
 * bulk delete handlers validate input, hash passwords with SHA-1 through FormsAuthentication and
 * call Z_BLL.Admin. They record each outcome with Log.insertLog and report it through js alerts or
 * redirects to admin.aspx.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Z_Common;
using Z_BLL;
using Z_Model;
using Admin = Z_BLL.Admin;
using Log = Z_BLL.Log;
public partial class Admin_M_Admin : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        Admin.islogin(2);
        if (!IsPostBack)
        {
            Inc.nocache();
            // All three panels are hidden first, so only the one chosen below becomes visible.
            addT.Visible = false;
            alladmin.Visible = false;
            editT.Visible = false;
            String Action = Request.QueryString["Action"];
            // Any Action other than "ADD", including a missing one, shows the list.
            switch (Action)
            {
                case "ADD":
                    ADD();
                    break;
                case "Main":
                    Main();
                    break;
                default:
                    Main();
                    break;
            }
        }
    }
    protected void ADD()
    {
        addT.Visible = true;
        // The "2" option is added in code. Selecting "1" requires an item with value "1" to exist
        // already in the list's markup.
        purview.Items.Add(new ListItem("超级管理员", "2"));
        purview.SelectedValue = "1";
    }
    protected void Main()
    {
        alladmin.Visible = true;
        DataTable dt = Admin.allAdmin();
        PagedDataSource pds = new PagedDataSource();
        pds.DataSource = dt.DefaultView;
        pds.AllowPaging = true;
        pds.PageSize = 9;
        int CurPage;
        // A missing or non-numeric page value falls back to 1. Page 3 becomes CurrentPageIndex 2,
        // since PagedDataSource counts from zero.
        if (!int.TryParse(Request.QueryString["page"], out CurPage))
            CurPage = 1;
        pds.CurrentPageIndex = CurPage - 1;
        alladmin.DataSource = pds;
        alladmin.DataBind();
        pagelist.Text = page.showpagelist("admin.aspx", pds.PageCount, CurPage, 3);
    }
    /// <summary>
    /// Fills the edit panel for one account. The HTML-decoded name goes into the editable box, and
    /// the stored form goes into Ename.
    /// </summary>
    protected void Edit(int userid)
    {
        if (userid == 0) js.alerthistory("参数错误!");
        editT.Visible = true;
        DataRow dr = Admin.oneAdmin(userid);
        if (dr == null) js.alerthistory("参数错误!");
        Eusername.Text = Server.HtmlDecode(dr["username"].ToString());
        Ename.Text = dr["username"].ToString();
        EID.Value = dr["ID"].ToString();
        Epurview.SelectedValue = dr["purview"].ToString();
        Emultilogin.SelectedValue = dr["multilogin"].ToString();
        // This overrides the selection made above. A stored purview of 2 shows as "2", and any
        // other level shows as "1".
        if (Convert.ToInt32(dr["purview"]) == 2)
            Epurview.SelectedValue = "2";
        else
            Epurview.SelectedValue = "1";
    }
    protected void alladmin_ItemCommand(object source, DataListCommandEventArgs e)
    {
        if (e.CommandName == "删除")
        {
            // The single-row delete passes one id as text. The bulk delete passes
            // Request.Form["delid"], which for several checked boxes of that name is their values
            // joined by commas.
            if (Admin.isDel(e.CommandArgument.ToString()))
            {
                Log.insertLog("删除会员成功");
                js.alertUrl("删除成功", "admin.aspx");
            }
            else
            {
                Log.insertLog("删除会员失败", 2);
                js.alerthistory("删除失败!");
            }
        }
        if (e.CommandName == "修改")
        {
            Edit(Convert.ToInt32(e.CommandArgument));
        }
    }
    protected void ImageButton1_Click(object sender, EventArgs e)
    {
        Z_Model.Admin admin = new Z_Model.Admin();
        if (username.Text == string.Empty || password1.Text == string.Empty)
        {
            js.alerthistory("用户名和密码不能为空，请返回重新输入");
        }
        if (password1.Text.Length < 6)
        {
            js.alerthistory("密码不能小于6位，请重新输入！");
        }
        if (password1.Text != password2.Text)
        {
            js.alerthistory("两次输入密码不一样，请重新输入");
        }
        admin.username = Inc.Htmls(username.Text);
        // Hashes the trimmed password, so " abc123 " and "abc123" give the same uppercase hex
        // SHA-1 string.
        admin.password1 = System.Web.Security.FormsAuthentication.HashPasswordForStoringInConfigFile(password1.Text.Trim(), "SHA1");
        // For a list control, Text returns the selected value. A non-numeric value makes
        // Convert.ToInt32 throw FormatException.
        admin.purview = Convert.ToInt32(purview.Text);
        admin.multilogin = Convert.ToInt32(multilogin.Text);
        if (Admin.addAdmin(admin))
        {
            Log.insertLog("成功添加管理员" + admin.username);
            js.alertUrl("管理员添加成功！", "admin.aspx");
        }
        else
        {
            Log.insertLog("添加管理员" + admin.username + "失败。可能原因：存在了相同的用户名！");
            js.alerthistory("添加失败：可能存在了相同的用户名");
        }
    }
    protected void ImageButton4_Click(object sender, EventArgs e)
    {
        editT.Visible = false;
    }
    protected void ImageButton3_Click(object sender, EventArgs e)
    {
        if (EID.Value == String.Empty)
        {
            js.alerthistory("参数错误");
        }
        if (Eusername.Text == String.Empty)
        {
            js.alerthistory("用户名不能为空！");
        }
        Z_Model.Admin admin = new Z_Model.Admin();
        // An empty new password sets password1 to "" instead of a hash before the account is
        // passed to Admin.edit.
        if (Epassword1.Text == String.Empty)
            admin.password1 = "";
        else
        {
            if (Epassword1.Text != Epassword2.Text)
            {
                js.alerthistory("两次输入密码不一样，请重新输入");
            }
            else
                admin.password1 = System.Web.Security.FormsAuthentication.HashPasswordForStoringInConfigFile(Epassword1.Text.Trim(), "SHA1");
        }
        admin.username = Inc.Htmls(Eusername.Text);
        admin.purview = Convert.ToInt32(Epurview.Text);
        admin.multilogin = Convert.ToInt32(Emultilogin.Text);
        // The handled results are 0 for failure, 1 for success and 2 for a duplicate user name.
        // Any other value is treated as an unknown error.
        switch (Admin.edit(admin, Convert.ToInt32(EID.Value)))
        {
            case 0:
                Log.insertLog(admin.username + "资料修改失败！", 2);
                js.alerthistory("资料修改失败!");
                break;
            case 1:
                Log.insertLog(admin.username + "资料修改成功！");
                js.alertUrl("资料修改成功!", "admin.aspx");
                break;
            case 2:
                Log.insertLog("修改资料失败。原因：存在了相同的用户名！", 2);
                js.alerthistory("存在了相当用户名，请重新输入");
                break;
            default:
                Log.insertLog("修改资料发现了未知错误", 2);
                js.alerthistory("未知错误");
                break;
        }
    }
    protected void delall_Click(object sender, EventArgs e)
    {
        // delid is absent from the form when no checkbox was ticked.
        if ( Request.Form["delid"] == null)
        {
            Log.insertLog("删除会员失败，没有选者需要删除的对象！", 2);
            js.alerthistory("请至少选者一个需要删除的对象！");
        }
        if (Admin.isDel(Request.Form["delid"]))
        {
            Log.insertLog("成功批量删除会员！");
            js.alertUrl("批量删除成功！", "admin.aspx");
        }
        else
        {
            Log.insertLog("批量删除会员失败！", 2);
            js.alerthistory("删除失败！");
        }
    }
}
