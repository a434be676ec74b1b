/*
 * Admin page for managing friend links. Page_Load checks the admin login and, on first load, uses
 * the Action query value to pick one of three views: the add form, the edit form filled from one
 * stored link, or a paged list. The add and edit forms share Button1. The CommandName that add or
 * edit sets on it tells Button1_Click whether to insert or update, and the edited link's ID
 * travels in the hidden fid field. Deletes come either from a list row command or from Button4
 * with posted delid values; both go through del, which logs the outcome and shows a result page.
 */
using System;
    using System.Data;
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.SessionState;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.HtmlControls;
public partial class Admin_FriendLink_FriendLink : Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // This runs on every request, postbacks included, so Button1_Click and the delete handlers
        // also run after the login check.
        Z_Common.Inc.nocache();
        Z_BLL.Admin.islogin(1);
        if (!this.IsPostBack)
        {
            string Action = Request.QueryString["Action"];
            // FID is parsed whatever the Action is, but only edit uses it.
            int FID = Z_Common.Inc.Cint32(Request.QueryString["FID"]);
            // Matching is case-sensitive: only exactly "ADD" and "Edit" pick a form. Any other or
            // missing Action, such as "add", falls through to the list.
            switch (Action)
            {
                case "ADD":
                    add();
                    break;
                case "Edit":
                    edit(FID);
                    break;
                default:
                    showmain();
                    break;
            }
        }
    }
    

    /// <summary>
    /// 友情链接截取
    /// </summary>
    /// <param name="str"></param>
    /// <param name="length"></param>
    /// <returns></returns>
    public static string LenStr(string str, int length)
    {
        // With length 5, "abcdefgh" becomes "abcde..." and a 5-character string comes back
        // unchanged. A null str throws on Length.
        if (str.Length > length)
            return str.Substring(0, length) + "...";
        else
            return str;
    }
    

    //添加友情链接
    protected void add()
    {
        LinkList.Visible = false;
        eTitle.Text = "添加友情连接";
        addlink.Visible = true;
        // Button1_Click compares CommandName against this exact literal to take its insert branch.
        Button1.CommandName = "添加";
    }

    //友情链接修改
    protected void edit(int FID)
    {
        LinkList.Visible = false;
        // Clearing pagelist keeps list paging links off the edit form.
        pagelist.Text = "";
        addlink.Visible = true;
        eTitle.Text = "修改友情连接";
        System.Data.DataRow objRow=Z_BLL.FriendLink.oneLink(FID);
        if (objRow == null)
            Z_Common.page.ShowErr("你在修改友情链接时出现了以下错误", "<li>不存在该友情链接</li><li>参数错误,请不要手动修改各项参数</li>");
        // SelectedValue throws if the stored linktype is not among the list's items. The text
        // fields below are passed through HtmlDecode, mirroring the Htmls call each gets in
        // Button1_Click.
        type.SelectedValue = objRow["linktype"].ToString();
        linkname.Text = Server.HtmlDecode(objRow["linkname"].ToString());
        linkurl.Text=Server.HtmlDecode(objRow["linkurl"].ToString());
        orderid.Text = objRow["orderid"].ToString();
        ImgUpload1.oldfilePath = Server.HtmlDecode(objRow["linklogo"].ToString());
        
        intro.Text = Server.HtmlDecode(objRow["linkintro"].ToString());
        display.SelectedValue = objRow["display"].ToString();
        isindex.SelectedValue = objRow["isindex"].ToString();
        // The hidden fid carries LinkID into Button1_Click's edit branch, which checks that it is
        // numeric before updating.
        fid.Value = objRow["LinkID"].ToString();
        Button1.Text=" 修 改 链 接 ";
        Button1.CommandName = "编辑";
    }

    //主页
    protected void showmain()
    {
        //检测用户是否登陆
        Z_BLL.Admin.islogin(1);
        addlink.Visible = false;
        eTitle.Text = "友情连接管理";
        DataTable dt = Z_BLL.FriendLink.LinkList();
        PagedDataSource objPds = new PagedDataSource();
        objPds.DataSource = dt.DefaultView;
        objPds.AllowPaging = true;
        // With 10 rows per page and page=3, CurrentPageIndex is 2, so rows 21 to 30 are shown. A
        // missing or non-numeric page value falls back to page 1.
        objPds.PageSize = 10;
        int CurrentPage;
        if (!int.TryParse(Request.QueryString["page"], out CurrentPage))
            CurrentPage = 1;
        objPds.CurrentPageIndex = CurrentPage - 1;
        LinkList.DataSource = objPds;
        LinkList.DataBind();
        //页面分页
        pagelist.Text = Z_Common.page.showpagelist("FriendLink.aspx", objPds.PageCount, CurrentPage, 3);
        LinkList.Visible = true;
    }
    //命令处理
    protected void LinkList_ItemCommand(object source, DataListCommandEventArgs e)
    {
        // Only the delete and edit command names are handled; any other command does nothing.
        switch (e.CommandName)
        {
            case "删除":
                del(e.CommandArgument.ToString());
                break;
            case "编辑":
                // Redirecting lets the edit form be filled on a fresh GET, where IsPostBack is
                // false and Page_Load dispatches on Action=Edit.
                Response.Redirect("FriendLink.AspX?Action=Edit&FID=" + e.CommandArgument);
                Response.End();
                break;
        }
    }

    //删除友情链接
    protected void del(string FID)
    {
        // When several delid boxes are checked, Request.Form joins their values with commas. FID
        // may therefore hold a list such as "3,7", which is passed whole to isDel and to the log
        // text.
        if (FID == string.Empty)
            Z_Common.page.ShowErr("你在删除友情链接时出现了以下错误", "<li>请选者需要删除的链接</li>");
        if (Z_BLL.FriendLink.isDel(FID))
        {
            Z_BLL.Log.insertLog("删除友情链接" + FID, 1);
            Z_Common.page.ShowRight("成功删除链接", "<li>成功删除所选友情链接</li>", "FriendLink.aspx");
        }
        else
        {
            Z_BLL.Log.insertLog("删除友情链接" + FID + "失败", 2);
            Z_Common.page.ShowErr("删除友情链接出错", "<li>请确定所选链接正确</li>");
        }
    }
    //出错信息
    private bool isErr = false;
    /// <summary>
    /// These are instance fields, so each request starts with no errors.
    /// </summary>
    private string ErrContent = "";

    //添加、修改
    protected void Button1_Click(object sender, EventArgs e)
    {
        //添加处理
        Z_Model.FriendLink objLink = new Z_Model.FriendLink();
        // Htmls runs before the empty checks below, so emptiness is tested on the transformed
        // text.
        objLink.linkname = Z_Common.Inc.Htmls(linkname.Text);
        objLink.linkurl = Z_Common.Inc.Htmls(linkurl.Text);
        
        // type must pass isNum before Convert.ToInt32 is reached.
        if (!Z_Common.Inc.isNum(type.Text))
            Z_Common.js.alerthistory("请选者链接类型");
        else
            objLink.linktype = Convert.ToInt32(Z_Common.Inc.Htmls(type.Text));
        // Errors accumulate as list items, so a missing name and a missing URL are reported
        // together.
        if (objLink.linkname == string.Empty)
        {
            isErr = true;
            ErrContent += "<li>请输入友情链接名称</li>";
        }
        if (objLink.linkurl == string.Empty)
        {
            isErr = true;
            ErrContent += "<li>请输入友情链接地址</li>";
        }
        if (isErr)
            Z_Common.page.ShowErr(" 你在添加友情链接出现了以下错误", ErrContent);
        objLink.addtime = DateTime.Now;
        objLink.addusername = Z_Common.Inc.LoginAdminUserName();
        // Convert.ToBoolean accepts only "True" or "False" (case-insensitive) and throws
        // FormatException on any other selected value.
        objLink.display = Convert.ToBoolean(display.Text);
        objLink.isindex = Convert.ToBoolean(isindex.Text);
        objLink.linkintro = Z_Common.Inc.Htmls(intro.Text);
        // The logo path is read from the PicUrl TextBox inside ImgUpload1. If FindControl returns
        // null, reading Text throws.
        TextBox txtPicUrl = (TextBox)ImgUpload1.FindControl("PicUrl");
        objLink.linkLOGO = Z_Common.Inc.Htmls(txtPicUrl.Text);
        if (!Z_Common.Inc.isNum(orderid.Text))
            Z_Common.js.alerthistory("排序必须为数字");
        else
            objLink.orderid = Convert.ToInt32(orderid.Text);
        // These are two separate ifs; CommandName holds whichever value add or edit last set.
        if (Button1.CommandName == "添加")
        {
           if(Z_BLL.FriendLink.insert(objLink))
           {
               Z_BLL.Log.insertLog("添加友情链接" + objLink.linkname, 1);
               Z_Common.page.ShowRight("成功添加友情链接", "<li>你已成功添加友情链接" + objLink.linkname + "</li>", "FriendLink.Aspx");
           }
           else
           {
               Z_BLL.Log.insertLog("添加友情链接" + objLink.linkname + "失败", 2);
               Z_Common.page.ShowErr("你在添加友情链接发生了以下错误", "<li>请确保你的信息填写完整</li>");
           }
        }
        if (Button1.CommandName == "编辑")
        {
            // fid is a posted hidden field, so it is checked as numeric before Convert.ToInt32.
            if (!Z_Common.Inc.isNum(fid.Value))
                Z_Common.page.ShowErr("你在修改友情链接的时候出现以下错误", "<li>参数错误</li><li请不要手动修改各项参数</li>");
            else
            {
                if (Z_BLL.FriendLink.editLink(objLink, Convert.ToInt32(fid.Value)))
                {
                    Z_BLL.Log.insertLog("修改友情链接" + objLink.linkname, 1);
                    Z_Common.page.ShowRight("成功修改友情链接", "<li>你已成功修改友情链接" + objLink.linkname + "</li>", "FriendLink.Aspx");
                }
                else
                {
                    Z_BLL.Log.insertLog("修改友情链接" + objLink.linkname + "失败", 2);
                    Z_Common.page.ShowErr("你在修改友情链接发生了以下错误", "<li>请确保你的信息填写完整</li>");
                }
            }

        }
    }
    //取消按钮处理
    protected void Button2_Click(object sender, EventArgs e)
    {
        // With no Action in the URL, Page_Load shows the list.
        Response.Redirect("FriendLink.aspx");
        Response.End();
    }

    //删除所选链接
    protected void Button4_Click(object sender, EventArgs e)
    {
        // Request.Form["delid"] is null when no checkbox is ticked.
        if (Request.Form["delid"] == null)
            Z_Common.js.alerthistory("请选者需要放入回收站的文章");
        else
            del(Request.Form["delid"]);
    }
}
