/*
 * Admin page for guestbook messages: a paged list whose rows can be approved, unapproved, edited
 * or deleted, batch buttons that act on posted IDs, and a reply form. Without Action=Edit, the
 * first request shows the list. Row commands and batch buttons pass message IDs as strings to
 * isChecked, noChecked or isDel, which call the matching business method and show a success or
 * error page. The edit command redirects back here with Action=Edit, where edit fills the reply
 * form and the hidden gid field that Button6_Click saves against.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

public class Admin_GuestBook_GuestBook : System.Web.UI.Page
{
    /// <summary>
    /// Per-request validation state for Button6_Click. Each failed check sets the flag and appends
    /// one list item.
    /// </summary>
    private bool isErr = false;
    private string ErrContent = "";

    protected Label eTitle;
    protected HiddenField gid;
    protected Label username;
    protected Label sex;
    protected Label addtime;
    protected Label qq;
    protected Label email;
    protected Label tel;
    protected Label phone;
    protected TextBox title;
    protected FredCK.FCKeditorV2.FCKeditor content;
    protected FredCK.FCKeditorV2.FCKeditor replycontent;
    protected Button Button6;
    protected HtmlTable reply;
    protected DataList BookList;
    protected Label pagelist;
    protected HtmlForm form1;

    protected void Page_Load(object sender, EventArgs e)
    {
        Z_Common.Inc.nocache();
        Z_BLL.Admin.islogin(1);
        if(!IsPostBack)
        {
            string Action = Request.QueryString["Action"];
            switch (Action)
            {
                case "Edit":
                    edit();
                    break;
                default:
                    showmain();
                    break;
            }
        }


    }

    /// <summary>
    /// Lists messages ten per page. For example, page=3 gives index 2, which is rows 21 to 30. A
    /// missing or non-numeric page value falls back to 1.
    /// </summary>
    protected void showmain()
    {
        reply.Visible = false;
        BookList.Visible = true;
        eTitle.Text = "留言管理";
        DataTable dt = Z_BLL.GuestBook.BookList();
        PagedDataSource objPds = new PagedDataSource();
        objPds.DataSource = dt.DefaultView;
        objPds.AllowPaging = true;
        objPds.PageSize = 10;
        int currentPage;
        if (!int.TryParse(Request.QueryString["page"], out currentPage))
            currentPage = 1;
            // These lines run whether or not the page value parsed; only the assignment above
            // depends on the if.
            objPds.CurrentPageIndex = currentPage - 1;
            BookList.DataSource = objPds;
            BookList.DataBind();
            pagelist.Text = Z_Common.page.showpagelist("GuestBook.aspx", objPds.PageCount, currentPage, 3);
    }

    /// <summary>
    /// 留言回复
    /// </summary>
    protected void edit()
    {
        BookList.Visible = false;
        // Query string keys are matched regardless of letter case, so the lowercase id from the
        // edit redirect is found here.
        if (Request.QueryString["ID"] == null)
            Z_Common.page.ShowErr("你在编辑留言时出现了以下错误", "<li>参数错误</li><li>请不要手动修改各项参数</li>");
        int GID = Z_Common.Inc.Cint32(Request.QueryString["ID"]);
        DataRow book = Z_BLL.GuestBook.oneBook(GID);
        if(book==null)
            Z_Common.page.ShowErr("你在编辑留言时出现了以下错误", "<li>不存在该留言</li><li>参数错误,请不要手动修改各项参数</li>");
        else
        {
                eTitle.Text = "留言回复/ 删除";
                username.Text = book["UserName"].ToString();
                sex.Text = book["sex"].ToString();
                addtime.Text = book["addtime"].ToString();
                phone.Text = book["phone"].ToString();
                qq.Text = book["qq"].ToString();
                email.Text = book["email"].ToString();
                tel.Text = book["tel"].ToString();
                title.Text = Server.HtmlDecode(book["title"].ToString());
                // The content and reply go into the rich-text editors as stored, while only the
                // title is HTML-decoded.
                content.Value = book["content"].ToString();
                replycontent.Value = book["replyContent"].ToString();
                gid.Value= book["GuestBookID"].ToString();
        }
    }

    /// <summary>
    /// dataList绑定
    /// </summary>
    protected void BookList_dataBind(object sender, DataListItemEventArgs e)
    {
        // Only item and alternating rows carry a DataItem, so header, footer and separator rows
        // are skipped. The ischecked column must hold a boolean, because the cast throws on DBNull
        // or any other type.
        if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
        {
            LinkButton checkButton = (LinkButton)e.Item.FindControl("LinkButton1");
            if ((bool)DataBinder.Eval(e.Item.DataItem, "ischecked") == true)
            {
                // The button gets the command opposite to the current state, so
                // BookList_ItemCommand revokes approved messages and approves unapproved ones.
                checkButton.CommandName = "取消审核";
                checkButton.Text = "取消审核";
            }
            else
            {
                checkButton.CommandName = "审核";
                checkButton.Text = "审核";
            }

        }
    }
    
    /// <summary>
    /// 在DataList中使用按钮执行命令 
    /// </summary>
    protected void BookList_ItemCommand(object source, DataListCommandEventArgs e)
    {
        // CommandArgument is passed on as the message ID string. Editing goes through a redirect,
        // so Page_Load builds the edit view on a fresh GET.
        switch (e.CommandName)
        {
            case "审核":
                isChecked(e.CommandArgument.ToString());
                break;
            case "取消审核":
                noChecked(e.CommandArgument.ToString());
                break;
            case "删除":
                isDel(e.CommandArgument.ToString());
                break;
            case "编辑":
                Response.Redirect("GuestBook.aspx?Action=Edit&id=" + e.CommandArgument);
                Response.End();
                break;

        }

    }


    /// <summary>
    /// 批量审核
    /// </summary>
    protected void Button3_Click(object sender, EventArgs e)
    {
        // delid is read from the raw form post. When several inputs share that name, Request.Form
        // joins their values with commas, such as "3,7,9", and the joined string is passed on as
        // one ID argument.
        if (Request.Form["delid"] == null)
            Z_Common.js.alerthistory("请选者需要审核的留言");
        else isChecked(Request.Form["delid"]);
    }

    /// <summary>
    /// 批量取消审核
    /// </summary>
    protected void Button2_Click(object sender, EventArgs e)
    {
        if (Request.Form["delid"] == null)
            Z_Common.js.alerthistory("请选者需要取消审核的留言");
        else noChecked(Request.Form["delid"]);
    }


    /// <summary>
    /// 批量删除
    /// </summary>
    protected void Button4_Click(object sender, EventArgs e)
    {
        if (Request.Form["delid"] == null)
            Z_Common.js.alerthistory("请选者需要删除的留言");
        else isDel(Request.Form["delid"]);
    }

    /// <summary>
    /// 回复留言
    /// </summary>
    protected void Button6_Click(object sender, EventArgs e)
    {
        Z_Model.guestBook bk = new Z_Model.guestBook();
        // Only the title goes through Htmls, while the editor values are saved as posted. A title,
        // content and a numeric gid are then required.
        bk.title = Z_Common.Inc.Htmls(title.Text);
        bk.content = content.Value;
        bk.replycontent = replycontent.Value;
        if (bk.title == String.Empty)
        {
            isErr = true;
            ErrContent += "<li>请输入留言标题</li>";
        }
        if (bk.content == String.Empty)
        {
            isErr = true;
            ErrContent += "<li>请输入留言内容</li>";
        }
        if (!Z_Common.Inc.isNum(gid.Value))
        {
            isErr = true;
            ErrContent += "<li>请确定该留言存在</li><li>参数错误，请不要手动修改各项参数</li>";
        }

        if (isErr)
            Z_Common.page.ShowErr("你在编辑/回复留言的时候出现了以下错误", ErrContent);
        else
        {
            // Saving a reply stamps the current time and the logged-in admin's name, and marks the
            // message approved.
            bk.replytime = DateTime.Now;
            bk.replyusername = Z_Common.Inc.LoginAdminUserName();
            bk.isChecked = true;
                if (Z_BLL.GuestBook.Edit(bk,Convert.ToInt32(gid.Value)))
                {
                    Z_Common.page.ShowRight("编辑/回复留言成功", "<li>你已成功修改/回复了该留言</li>", "GuestBook.aspx");
                }
                else
                {
                    Z_Common.page.ShowErr("你在编辑/回复出现了以下错误", "<li>请确定该留言存在</li><li>请不要手动修改参数</li>");
                }
        }
    }

    /// <summary>
    /// GID may hold one ID or a comma-joined list from a batch button. The business method's result
    /// chooses between the success page and the error page.
    /// </summary>
    protected void isChecked(string GID)
    {
        if (Z_BLL.GuestBook.isChecked(GID))
        {
            Z_Common.page.ShowRight("成功审核了留言", "<li>你已成功审核所选留言</li>", "GuestBook.aspx");
        }
        else
        {
            Z_Common.page.ShowErr("审核留言出错", "<li>确定你需要审核的留言存在</li><li>请不要手动修改各项参数</li>");
        }
    }

    protected void noChecked(string GID)
    {
        if (Z_BLL.GuestBook.noChecked(GID))
        {
            Z_Common.page.ShowRight("成功取消审核了留言", "<li>你已成功取消审核所选留言</li>", "GuestBook.aspx");
        }
        else
        {
            Z_Common.page.ShowErr("取消审核留言出错", "<li>确定你需要取消审核的留言存在</li><li>请不要手动修改各项参数</li>");
        }
    }

    protected void isDel(string GID)
    {
        if (Z_BLL.GuestBook.isDel(GID))
        {
            Z_Common.page.ShowRight("成功删除了留言", "<li>你已成功删除了所选留言</li>", "GuestBook.aspx");
        }
        else
        {
            Z_Common.page.ShowErr("删除留言出错", "<li>确定你需要删除的留言存在</li><li>请不要手动修改各项参数</li>");
        }
    }

}
