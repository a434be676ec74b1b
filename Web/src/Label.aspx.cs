/*
 * Admin page for template labels, behind Admin.islogin(2) with caching turned off. Page_Load
 * dispatches on the Action query value to an add form, an edit form, a delete, or the paged list.
 * Add and edit share one form and record the mode in ImageButton3.CommandName, which
 * ImageButton3_Click reads on submit to choose insert or update. Label names are stored wrapped as
 * "[Z:User_" + name + "]", and the edit form strips that wrapper off again.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Z_BLL;
using Z_Common;
using Z_Model;

public partial class Admin_Template_Label : System.Web.UI.Page
{
    /// <summary>
    /// The ID comes from the query string at construction and is 0 when missing or not a number.
    /// </summary>
    protected int ID = Z_Common.Inc.Cint32(System.Web.HttpContext.Current.Request.QueryString["ID"]);
    protected void Page_Load(object sender, EventArgs e)
    {
        Inc.nocache();
        Z_BLL.Admin.islogin(2);
        if (!IsPostBack)
        {
            string action = Request.QueryString["Action"];
            // Matching is case-sensitive, and a missing (null) or unrecognised Action falls to the
            // default and shows the list.
            switch (action)
            {
                case "ADD":
                    addLabel();
                    break;
                case "Edit":
                    EditLabel();
                    break;
                case "Del":
                    Del();
                    break;
                default:
                    showmain();
                    break;
            }
        }
    }
    /// <summary>
    /// Prepares the blank form: the category dropdown is rebuilt and preselected from pid, which
    /// becomes "0" when absent, and the sort order starts at 0.
    /// </summary>
    protected void addLabel()
    {
        eTitle.Text = "添加标签信息";
        string pid = Request.QueryString["pid"];
        if (pid == null)
            pid = "0";
        main.Visible = false;
        classid.Items.Clear();
        GetCategories(classid);
        classid.SelectedValue = pid;
        labelsort.Text = "0";
        // The CommandName "添加" is what ImageButton3_Click checks to take the insert branch.
        ImageButton3.CommandName = "添加";
        ImageButton3.Text = " 添 加 标 签 ";
        eTable.Visible = true;
    }

    /// <summary>
    /// Fills the shared form from the label row for ID and stores its key in the labelid hidden
    /// field, which the update branch of ImageButton3_Click reads later.
    /// </summary>
    protected void EditLabel()
    {

        DataRow dr = Z_BLL.Label.oneLabel(ID);
        if (dr == null)
            page.ShowErr("修改标签出现了以下错误", "<li>不存在该标签信息</li><li>参数错误，请确保该标签信息存在</li>");
        eTitle.Text = "修改标签信息";
        string pid = dr["ClassID"].ToString();
        if (pid == null)
            pid = "0";
        main.Visible = false;
        labelid.Value = dr["labelid"].ToString();
        classid.Items.Clear();
        GetCategories(classid);
        classid.SelectedValue = pid;
        labelsort.Text = Server.HtmlDecode(dr["sort"].ToString());
        // Removes the 8-character "[Z:User_" prefix and the closing "]" added on save; for example
        // "[Z:User_Nav]" (length 12) gives Substring(8, 3) = "Nav".
        title.Text = Server.HtmlDecode(dr["LabelName"].ToString().Substring(8, dr["labelname"].ToString().Length - 9));
        content.Value = dr["labelcontent"].ToString();
        intro.Text = Server.HtmlDecode(dr["intro"].ToString());
        ImageButton3.CommandName = "修改";
        ImageButton3.Text = " 修 改 标 签 ";
        eTable.Visible = true;
    }

    /// <summary>
    /// Binds all labels ten per page; the 1-based page query value becomes a 0-based index, so
    /// page=3 gives index 2 (rows 21 to 30), and a missing or non-numeric value gives page 1.
    /// </summary>
    protected void showmain()
    {
        eTable.Visible = false;
        main.Visible = true;
        DataTable dt = Z_BLL.Label.allLabel();
        dt = Z_Common.Inc.TableSearch(dt, "", 0, "labelid desc");
        PagedDataSource pds = new PagedDataSource();
        pds.DataSource = dt.DefaultView;
        pds.AllowPaging = true;
        pds.PageSize = 10;
        int currentPage;
        if (!int.TryParse(Request.QueryString["page"], out currentPage))
            currentPage = 1;
        pds.CurrentPageIndex = currentPage - 1;
        main.DataSource = pds;
        main.DataBind();
        pagelist.Text = Z_Common.page.showpagelist("Label.aspx", pds.PageCount, currentPage, 3);
    }

    /// <summary>
    /// Deletes using the raw ID query string rather than the parsed ID field, then logs with 1 as
    /// the second insertLog argument on success and 2 on failure.
    /// </summary>
    protected void Del()
    {
        Z_BLL.Admin.checkKey();
        string LabelID = Request.QueryString["ID"];
        if (string.IsNullOrEmpty(LabelID))
            page.ShowErr("删除标签信息出错", "<li>请至少选择一个需要删除的标签</li><li>请确保该标签信息存在</li>");
        else
        {
            if (Z_BLL.Label.DelLabel(LabelID))
            {
                Z_BLL.Log.insertLog("成功删除ID为" + LabelID + "标签", 1);
                page.ShowRight("成功删除标签信息", "<li>成功删除了标签</li>", "Label.aspx");
            }

            else
            {
                Z_BLL.Log.insertLog("删除ID为" + LabelID + "标签出错", 2);
                page.ShowErr("删除标签出错", "<li>删除标签信息出错</li><li>请确保该标签信息存在</li>");
            }

        }
    }
    /// <summary>
    /// Appends one item per label category, with text LabelClassName and value labelClassID, in
    /// table order; because it only appends, callers clear the list first.
    /// </summary>
    protected void GetCategories(DropDownList lb)
    {
        DataTable dt = Z_BLL.LabelClass.allLabelClass();
        for (int i = 0; i < dt.Rows.Count; i++)
        {
            lb.Items.Add(new ListItem(dt.Rows[i]["LabelClassName"].ToString(), dt.Rows[i]["labelClassID"].ToString()));
        }
    }
    protected void ImageButton4_Click(object sender, EventArgs e)
    {
        Response.Redirect("Label.aspx");
        Response.End();
    }
    /// <summary>
    /// Builds the label from the form, rejects an empty title or content, then inserts or updates
    /// according to CommandName. The category and sort fields go through Convert.ToInt32, so a
    /// non-numeric entry throws.
    /// </summary>
    protected void ImageButton3_Click(object sender, EventArgs e)
    {
        Z_Model.Label label = new Z_Model.Label();
        label.AddTime = DateTime.Now;
        label.ClassID = Convert.ToInt32(classid.Text);
        label.Intro = Inc.Htmls(intro.Text);
        label.LabelContent = content.Value;
        // This is the same wrapper that EditLabel strips, so title "Nav" is stored as
        // "[Z:User_Nav]", and the duplicate lookups below use this full name.
        label.LabelName = "[Z:User_" + Inc.Htmls(title.Text) + "]";
        label.Sort = Convert.ToInt32(labelsort.Text);
        if (string.IsNullOrEmpty(title.Text) || string.IsNullOrEmpty(label.LabelContent))
            page.ShowErr("你添加标签时出现了以下错误！", "<li>标签名称和标签内容不能为空</li>");
        else
        {
            if (ImageButton3.CommandName == "添加")
            {
                DataRow lbl = Z_BLL.Label.CheckLabel(label.LabelName);
                if (lbl != null)
                    page.ShowErr("你添加标签时出现了以下错误！", "<li>已经存在的标签" + label.LabelName + "</li><li>请换用其他标签名</li>");
                if (Z_BLL.Label.insertLabel(label))
                {
                    Z_BLL.Log.insertLog("成功添加标签" + label.LabelName, 1);
                    page.ShowRight("添加标签成功", "<li>你已成功的添加标签" + label.LabelName + "</li>", "Label.aspx");
                }
                else
                {
                    Z_BLL.Log.insertLog("添加标签" + label.LabelName + "失败", 2);
                    page.ShowErr("添加标签出错", "<li>添加标签出错</li><li>请确保你各项信息填写完整</li><li>如有问题请联系管理员</li>");
                }
            }
            else
            {
                // The key comes from the labelid hidden field filled by EditLabel, not from the
                // query string.
                int LabelID = Convert.ToInt32(labelid.Value);
                DataRow lbl = Z_BLL.Label.CheckLabel(label.LabelName);
                // A name match only counts as a duplicate when it belongs to a different label, so
                // saving a label under its own name passes.
                if (lbl != null && lbl["LabelID"].ToString() != LabelID.ToString())
                    page.ShowErr("你添加标签时出现了以下错误！", "<li>已经存在的标签" + label.LabelName + "</li><li>请换用其他标签名</li>");
                if (LabelID == 0)
                    page.ShowErr("修改标签出错", "<li>修改标签出错</li><li>参数错误，请不要手动修改各项参数</li>");
                if (Z_BLL.Label.EditLabel(label, LabelID))
                {
                    Z_BLL.Log.insertLog("修改标签" + label.LabelName + "成功", 1);
                    page.ShowRight("修改标签信息成功", "<li>你已经成功的修改了标签" + label.LabelName, "Label.aspx");
                }
                else
                {
                    Z_BLL.Log.insertLog("修改标签信息出错", 2);
                    page.ShowErr("修改标签信息出错", "<li>修改标签信息出现了错误</li><li>请确保该标签存在<li>");
                }
            }
        }
    }



}
