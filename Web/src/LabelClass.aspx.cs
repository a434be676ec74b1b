/*
 * Admin page for label categories, behind Admin.islogin(2) with caching off. Page_Load dispatches
 * on Action to the add form, the edit form, a delete or the category list, toggling Panel1 for the
 * form and Panel2 for the list. ImageButton3_Click validates the name, then inserts when
 * CommandName is "ADD" and otherwise updates the category named by the LCID query value.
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

public partial class Admin_Template_LabelClass : System.Web.UI.Page
{
    /// <summary>
    /// isErr and ErrContent collect validation failures as &lt;li&gt; items during one submit so
    /// they are shown together.
    /// </summary>
    protected bool isErr = false;
    protected string ErrContent = "";
    /// <summary>
    /// The field initializer reads LCID while the page object is being constructed. A missing or
    /// non-numeric value gives 0.
    /// </summary>
    public int LabelClassID = Z_Common.Inc.Cint32(System.Web.HttpContext.Current.Request.QueryString["LCID"]);
    protected void Page_Load(object sender, EventArgs e)
    {
        Inc.nocache();
        Z_BLL.Admin.islogin(2);
        if (!IsPostBack)
        {
            string action = Request.QueryString["Action"];
            // Matching is case-sensitive; a null or unknown action shows the list.
            switch (action)
            {
                case "ADD":
                    addClass();
                    break;
                case "Edit":
                    EditClass();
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


    protected void showmain()
    {
        Panel1.Visible = false;
        Panel2.Visible = true;
        LabelClassList.DataSource = Z_BLL.LabelClass.allLabelClass();
        LabelClassList.DataBind();
    }

    protected void addClass()
    {
        Panel1.Visible = true;
        Panel2.Visible = false;
    }
    /// <summary>
    /// Loads the category for LCID into the form and sets CommandName to "Edit", so the next submit
    /// takes the update branch.
    /// </summary>
    protected void EditClass()
    {
        Panel2.Visible = false;
        Panel1.Visible = true;
        DataRow dr = Z_BLL.LabelClass.oneLabelClass(LabelClassID);
        if (dr == null)
            page.ShowErr("修改标签分类出错", "<li>不存在该标签分类信息</li><li>参数错误，请确保该标签分类存在</li>");
        // The key is copied into the ClassID hidden field, though the update branch reads
        // LabelClassID from the query string instead.
        ClassID.Value = dr["LabelClassID"].ToString();
        classname.Text = Server.HtmlDecode(dr["LabelClassName"].ToString());
        classintro.Text = Server.HtmlDecode(dr["intro"].ToString());
        ImageButton3.Text = "修改分类";
        ImageButton3.CommandName = "Edit";
    }
    protected void Del()
    {
        // Admin.checkKey runs before the ID check and before any deletion.
        Z_BLL.Admin.checkKey();
        // LabelClassID 0 means the parameter was absent or zero, so there is no category to delete.
        if (LabelClassID == 0)
            page.ShowErr("删除标签分类出错", "<li>删除标签分类信息出错</li><li>请至少选择一个需要删除的标签分类</li><li>参数错误，请不要手动修改各项参数</li>");
        else
        {
            if (Z_BLL.LabelClass.DelLabelClass(LabelClassID.ToString()))
            {
                Z_BLL.Log.insertLog("成功删除ID为" + LabelClassID + "的标签分类", 1);
                page.ShowRight("删除标签分类成功", "你成功的删除了标签分类信息", "LabelClass.aspx");
            }
            else
            {
                Z_BLL.Log.insertLog("删除ID为" + LabelClassID + "的标签分类出错", 2);
                page.ShowErr("删除标签分类出错", "<li>删除标签分类信息时出错，该分类可能不存在或者已经被删除</li>");
            }
        }
    }
    /// <summary>
    /// Both fields pass through Inc.Htmls before the empty check, so the check applies to the
    /// processed name.
    /// </summary>
    protected void ImageButton3_Click(object sender, EventArgs e)
    {
        Z_Model.LabelClass model = new Z_Model.LabelClass();
        model.ClassIntro = Inc.Htmls(classintro.Text);
        model.ClassName = Inc.Htmls(classname.Text);
        if (string.IsNullOrEmpty(model.ClassName))
        {
            isErr = true;
            ErrContent += "<li>分类标题不能为空！</li>";
        }
        if (isErr == true)
            page.ShowErr("你在添加标签分类的时候出现了以下错误", ErrContent);
        else
        {
            // EditClass sets CommandName to "Edit"; any value other than "ADD" goes to the update
            // path.
            if (ImageButton3.CommandName == "ADD")
            {
                if (Z_BLL.LabelClass.insertLabelClass(model))
                {
                    Z_BLL.Log.insertLog("成功添加标签分类" + model.ClassName, 1);
                    page.ShowRight("你已成功的添加标签分类", "<li>添加标签分类" + model.ClassName + "成功</li>", "LabelClass.aspx");
                }
                else
                {
                    Z_BLL.Log.insertLog("添加标签分类" + model.ClassName + "失败！", 2);
                    page.ShowErr("添加标签分类信息出错", "<li>添加标签分类" + model.ClassName + "出错</li><li>请确保各项信息已填写完整</li>");
                }
            }
            else
            {
                // The update target is the LCID value parsed at construction, where 0 means it was
                // absent, non-numeric or zero.
                if (LabelClassID == 0)
                    page.ShowErr("修改标签分类出错", "<li>参数错误</li><li>请不要手动修改各项参数</li>");
                else
                {
                    if (Z_BLL.LabelClass.EditLabelClass(model, LabelClassID))
                    {
                        Z_BLL.Log.insertLog("成功修改标签分类" + model.ClassName, 1);
                        page.ShowRight("你已成功的修改标签分类", "<li>修改标签分类" + model.ClassName + "成功</li>", "LabelClass.aspx");
                    }
                    else
                    {
                        Z_BLL.Log.insertLog("修改标签分类" + model.ClassName + "失败！", 2);
                        page.ShowErr("修改标签分类信息出错", "<li>修改标签分类" + model.ClassName + "出错</li><li>请确保各项信息已填写完整</li>");
                    }
                }
            }
        }
    }
    /// <summary>
    /// Cancel returns to the category list.
    /// </summary>
    protected void ImageButton4_Click(object sender, EventArgs e)
    {
        Response.Redirect("LabelClass.aspx");
        Response.End();
    }
}
