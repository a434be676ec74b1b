/*
 * Administers page templates with two views: a list (Panel2), optionally filtered by the ProjectID
 * and ChannelID query values, and a shared add/edit form (Panel1). On first load, the Action query
 * value chooses ADD, Edit or Del (both by TID), or otherwise the list. ImageButton3's CommandName
 * tells the save handler whether to insert or update. EditTemplate sets it to Edit, and the hidden
 * TemplateID field carries the record id into the postback.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using Z_BLL;
using Z_Common;

public partial class Admin_Template_Template : System.Web.UI.Page
{
    protected bool isErr = false;
    protected string ErrContent = "";
    /// <summary>
    /// Template id from the query string, used by EditTemplate and Del.
    /// </summary>
    public int TID = Z_Common.Inc.Cint32(HttpContext.Current.Request.QueryString["TID"]);
    protected void Page_Load(object sender, EventArgs e)
    {
        Inc.nocache();
        // Login level 2 is required here, where the news pages pass 1.
        Admin.islogin(2);
        if (!IsPostBack)
        {
            string act = Request.QueryString["Action"];
            switch (act)
            {
                case "ADD":
                    addTemplate();
                    break;
                case "Edit":
                    EditTemplate();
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
    /// 显示主页面
    /// </summary>
    protected void showmain()
    {
        Panel1.Visible = false;
        Panel2.Visible = true;
        DataTable dt = Template.AllTemplate();
        // Called first with the text "TemplateID desc", then, only when the query values are
        // non-zero, with filter texts such as "ProjectID=3".
        dt = Inc.TableSearch(dt, "", 0, "TemplateID desc");
        int ProjectID = Z_Common.Inc.Cint32(Request.QueryString["ProjectID"]);
        // This local int hides the ChannelID drop-down inside showmain.
        int ChannelID = Z_Common.Inc.Cint32(Request.QueryString["ChannelID"]);
        // Each filter runs on the previous result, so both values together narrow by project and
        // channel.
        if (ProjectID != 0)
            dt = Inc.TableSearch(dt, "ProjectID=" + ProjectID, 0, "");
        if (ChannelID != 0)
            dt = Inc.TableSearch(dt, "ChannelID=" + ChannelID, 0, "");
        TemplateList.DataSource = dt;
        TemplateList.DataBind();

    }

    /// <summary>
    /// 添加模板
    /// </summary>
    protected void addTemplate()
    {
        Panel1.Visible = true;
        Panel2.Visible = false;
        //绑定 栏目
        DataTable dt = Channel.allchannel();
        foreach (DataRow dr in dt.Rows)
        {
            // ChannelID here is the drop-down; each item shows the name and keeps the id as its
            // value, which the save handler converts with Convert.ToInt32.
            ChannelID.Items.Add(new ListItem(dr["ChannelName"].ToString(), dr["ChannelID"].ToString()));
        }
        //绑定 项目列表
        dt = Project.AllProject();
        foreach (DataRow dr in dt.Rows)
        {
            ProjectID.Items.Add(new ListItem(dr["ProjectName"].ToString(), dr["ProjectID"].ToString()));
        }
    }

    /// <summary>
    /// 编辑模板
    /// </summary>
    protected void EditTemplate()
    {
        // Both lists are bound before SelectedValue is assigned, so the stored ids can match
        // existing items.
        Panel2.Visible = false;
        Panel1.Visible = true;
        //绑定 栏目
        DataTable dt = Channel.allchannel();
        foreach (DataRow dr in dt.Rows)
        {
            ChannelID.Items.Add(new ListItem(dr["ChannelName"].ToString(), dr["ChannelID"].ToString()));
        }
        //绑定 项目列表
        dt = Project.AllProject();
        foreach (DataRow dr in dt.Rows)
        {
            ProjectID.Items.Add(new ListItem(dr["ProjectName"].ToString(), dr["ProjectID"].ToString()));
        }
        //取出相应栏目模板信息
        DataRow dr1 = Template.OneTemplate(TID);
        if (dr1 == null)
            page.ShowErr("修改模板出错", "<li>不存在该模板信息</li><li>参数错误，请不要手动修改各项参数</li>");
        // The hidden field carries the id that the save handler uses for the update.
        TemplateID.Value = dr1["TemplateID"].ToString();
        TemplateName.Text = Server.HtmlDecode(dr1["TemplateName"].ToString());
        // The save handler stores content through Server.HtmlEncode, so it is decoded here for
        // editing.
        TemplateContent.Value = Server.HtmlDecode(dr1["TemplateContent"].ToString());
        ChannelID.SelectedValue = dr1["ChannelID"].ToString();
        ProjectID.SelectedValue = dr1["ProjectID"].ToString();
        TemplateType.SelectedValue = dr1["Type"].ToString();
        intro.Text = Server.HtmlDecode(dr1["intro"].ToString());
        // isDefault is stored as an integer; 1 ticks the box, matching the 1 or 0 written on save.
        if (Convert.ToInt32(dr1["isDefault"]) == 1)
            isDefault.Checked = true;
        ImageButton3.Text = "修改模板";
        // Switches the save button to update mode; the save handler treats any CommandName other
        // than ADD as an update.
        ImageButton3.CommandName = "Edit";
    }

    /// <summary>
    /// 删除模板
    /// </summary>
    protected void Del()
    {
        // Admin.checkKey runs before any template is deleted.
        Z_BLL.Admin.checkKey();
        if (TID != 0)
        {
            if (Template.DelTemplate(TID.ToString()))
            {
                Log.insertLog("成功删除ID为" + TID + "的模板", 1);
                page.ShowRight("删除模板成功", "你成功的删除了模板信息", "Template.aspx");
            }
            else
            {
                Log.insertLog("删除ID为" + TID + "的模板出错", 2);
                page.ShowErr("删除模板出错", "<li>删除模板信息时出错，该分类可能不存在或者已经被删除</li>");
            }
        }
        else
            page.ShowErr("删除模板出错", "<li>删除模板信息出错</li><li>请至少选择一个需要删除的模板</li><li>参数错误，请不要手动修改各项参数</li>");
    }

    protected void ImageButton3_Click(object sender, EventArgs e)
    {
        Z_Model.Template entity = new Z_Model.Template();
        entity.AddTime = DateTime.Now;
        entity.ChannelID = Convert.ToInt32(ChannelID.SelectedValue);
        entity.intro = Inc.Htmls(intro.Text);
        if (isDefault.Checked)
            entity.IsDefault = 1;
        else
            entity.IsDefault = 0;
        entity.ProjectID = Convert.ToInt32(ProjectID.SelectedValue);
        entity.TemplateName = Inc.Htmls(TemplateName.Text);
        // Only the content goes through Server.HtmlEncode; the name and intro go through
        // Inc.Htmls.
        entity.TemplateContent = Server.HtmlEncode(TemplateContent.Value);
        entity.Type = Convert.ToInt32(TemplateType.SelectedValue);
        // The name is checked after Inc.Htmls has processed it, and it is the only field
        // validated.
        if (string.IsNullOrEmpty(entity.TemplateName))
        {
            isErr = true;
            ErrContent += "<li>模板标题不能为空！</li>";
        }
        if (isErr)
            page.ShowErr("你在添加模板的时候出现了以下错误", ErrContent);
        else
        {
            // ADD inserts; any other value, such as Edit, updates using the hidden TemplateID.
            if (ImageButton3.CommandName == "ADD")
            {
                if (Template.InsertTemplate(entity))
                {
                    Log.insertLog("成功添加模板" + entity.TemplateName, 1);
                    page.ShowRight("你已成功的添加模板", "<li>添加模板" + entity.TemplateName + "成功</li>", "Template.aspx");
                }
                else
                {
                    Log.insertLog("添加模板" + entity.TemplateName + "失败！", 2);
                    page.ShowErr("添加模板信息出错", "<li>添加模板" + entity.TemplateName + "出错</li><li>请确保各项信息已填写完整</li>");
                }
            }
            else
            {
                entity.TemplateID = Convert.ToInt32(TemplateID.Value);
                // A zero id is rejected before EditTemplate is called.
                if (entity.TemplateID == 0)
                    page.ShowErr("修改模板出错", "<li>参数错误</li><li>请不要手动修改各项参数</li>");
                else
                {
                    if (Template.EditTemplate(entity))
                    {
                        Log.insertLog("成功修改模板" + entity.TemplateName, 1);
                        page.ShowRight("你已成功的修改模板", "<li>修改模板" + entity.TemplateName + "成功</li>", "Template.aspx");
                    }
                    else
                    {
                        Log.insertLog("修改模板" + entity.TemplateName + "失败！", 2);
                        page.ShowErr("修改模板信息出错", "<li>修改模板" + entity.TemplateName + "出错</li><li>请确保各项信息已填写完整</li>");
                    }
                }
            }
        }
    }
    protected void ImageButton4_Click(object sender, EventArgs e)
    {
        // Returns to the template list without saving.
        Response.Redirect("Template.aspx");
        Response.End();
    }
}
