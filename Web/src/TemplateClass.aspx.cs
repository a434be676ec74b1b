/*
 * Admin page for template schemes (Project records), behind Admin.islogin(2) with caching off.
 * Page_Load dispatches on Action to the add form, the edit form, a delete or the scheme list,
 * switching Panel1 for the form and Panel2 for the list. Paths are stored as "Template/" + name +
 * "/"; the edit form shows only the inner name, and ImageButton3_Click rebuilds the full path.
 * Unlike the delete, the update reads its key from the ProjectID hidden field rather than the PID
 * query value.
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


public partial class Admin_Template_TemplateClass : System.Web.UI.Page
{
    /// <summary>
    /// Per-request validation state: ImageButton3_Click appends &lt;li&gt; messages here and shows
    /// them together.
    /// </summary>
    protected bool isErr = false;
    protected string ErrContent = "";

    /// <summary>
    /// PID is read from the query string at construction and is 0 when missing or not a number.
    /// </summary>
    public int PID = Z_Common.Inc.Cint32(System.Web.HttpContext.Current.Request.QueryString["PID"]);
    protected void Page_Load(object sender, EventArgs e)
    {
        Inc.nocache();
        Z_BLL.Admin.islogin(2);
        if (!IsPostBack)
        {
            string action = Request.QueryString["Action"];
            // Matching is case-sensitive, and a null or unrecognised Action shows the list.
            switch (action)
            {
                case "ADD":
                    addProject();
                    break;
                case "Edit":
                    EditProject();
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
		Panel1.Visible=false;
		Panel2.Visible=true;
		ProjectList.DataSource=Z_BLL.Project.AllProject();
		ProjectList.DataBind();
	}

    protected void addProject()
    {
        Panel1.Visible = true;
        Panel2.Visible = false;
    }
    /// <summary>
    /// Loads the scheme for PID into the form, copies its key to the ProjectID hidden field, and
    /// sets CommandName to "Edit" so the next submit updates.
    /// </summary>
    protected void EditProject()
    {
        Panel2.Visible = false;
        Panel1.Visible = true;
        DataRow dr = Z_BLL.Project.OneProject(PID);
        if (dr == null)
            page.ShowErr("修改模板方案出错", "<li>不存在该模板方案</li><li>参数错误，请不要手动修改各项参数</li>");
        ProjectID.Value=dr["ProjectID"].ToString();
        ProjectName.Text = Server.HtmlDecode(dr["ProjectName"].ToString());
        // Strips the 9-character "Template/" prefix and the trailing "/"; "Template/blue/" (length
        // 14) gives Substring(9, 4) = "blue".
        ProjectPath.Text = Server.HtmlDecode(dr["ProjectPath"].ToString().Substring(9,dr["ProjectPath"].ToString().Length-10));
        intro.Text = Server.HtmlDecode(dr["intro"].ToString());
        // Only the string "1" ticks the default box; other values leave it as rendered.
        if(dr["isDefault"].ToString()=="1")
            isDefault.Checked=true;
        ImageButton3.Text = "修改分类";
        ImageButton3.CommandName = "Edit";
    }
    protected void Del()
    {
        // checkKey runs before the PID check and before any deletion; PID 0 means the value was
        // missing, non-numeric or zero.
        Z_BLL.Admin.checkKey();
        if (PID == 0)
            page.ShowErr("删除标签分类出错", "<li>删除标签分类信息出错</li><li>请至少选择一个需要删除的标签分类</li><li>参数错误，请不要手动修改各项参数</li>");
        else
        {
            if (Z_BLL.Project.DelProject(PID.ToString()))
            {
                Z_BLL.Log.insertLog("成功删除ID为" + PID + "的方案", 1);
                page.ShowRight("删除方案成功", "你成功的删除了模板方案", "TemplateClass.aspx");
            }
            else
            {
                Z_BLL.Log.insertLog("删除ID为" + PID + "的模板方案出错", 2);
                page.ShowErr("删除模板方案出错", "<li>删除模板方案时出错，该方案可能不存在或者已经被删除</li>");
            }
        }
    }
    protected void ImageButton3_Click(object sender, EventArgs e)
    {
        Z_Model.Project model = new Z_Model.Project();
        model.Intro = Inc.Htmls(intro.Text);
        // The checkbox maps to 1 or 0 for IsDefault, the same value EditProject compares against
        // "1".
        if(isDefault.Checked)
            model.IsDefault = 1;
        else
            model.IsDefault = 0;
        model.ProjectName = Inc.Htmls(ProjectName.Text);
        // The path is rebuilt as "Template/" + name + "/", which is the form EditProject strips.
        model.ProjectPath = "Template/" + Inc.Htmls(ProjectPath.Text) + "/";
        if (string.IsNullOrEmpty(model.ProjectName))
        {
            isErr = true;
            ErrContent += "<li>模板方案标题不能为空！</li>";
        }
        if (isErr == true)
            page.ShowErr("你在添加模板方案的时候出现了以下错误", ErrContent);
        else
        {
            // Any CommandName other than "ADD", such as the "Edit" set by EditProject, takes the
            // update branch.
            if (ImageButton3.CommandName == "ADD")
            {
                if (Z_BLL.Project.InsertProject(model))
                {
                    Z_BLL.Log.insertLog("成功添加模板方案" + model.ProjectName, 1);
                    page.ShowRight("你已成功的添加模板方案", "<li>添加模板方案" + model.ProjectName + "成功</li>", "TemplateClass.aspx");
                }
                else
                {
                    Z_BLL.Log.insertLog("添加模板方案" + model.ProjectName + "失败！", 2);
                    page.ShowErr("添加模板方案信息出错", "<li>添加模板方案" + model.ProjectName + "出错</li><li>请确保各项信息已填写完整</li>");
                }
            }
            else
            {
                // The key comes from the ProjectID hidden field set by EditProject, and 0 is
                // rejected before updating.
                model.ProjectID=Convert.ToInt32(ProjectID.Value);
                if (model.ProjectID == 0)
                    page.ShowErr("修改模板方案出错", "<li>参数错误</li><li>请不要手动修改各项参数</li>");
                else
                {
                    if (Z_BLL.Project.EditProject(model))
                    {
                        Z_BLL.Log.insertLog("成功修改模板方案" + model.ProjectName, 1);
                        page.ShowRight("你已成功的修改模板方案", "<li>修改模板方案" + model.ProjectName + "成功</li>", "TemplateClass.aspx");
                    }
                    else
                    {
                        Z_BLL.Log.insertLog("修改模板方案" + model.ProjectName + "失败！", 2);
                        page.ShowErr("修改模板方案信息出错", "<li>修改模板方案" + model.ProjectName + "出错</li><li>请确保各项信息已填写完整</li>");
                    }
                }
            }
        }
    }
    /// <summary>
    /// Cancel returns to the scheme list.
    /// </summary>
    protected void ImageButton4_Click(object sender, EventArgs e)
    {
        Response.Redirect("TemplateClass.aspx");
        Response.End();
    }
}
