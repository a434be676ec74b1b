/*
 * Backs the admin form that creates a news article, or edits an existing one, in the channel given
 * by the ChannelID query value. On first load, Page_Load checks the login and the channel. It then
 * fills the form either empty for adding, or from the stored row when Action is Edit. On postback,
 * Button1_Click validates the fields, builds a Z_Model.Article and picks insert or modify by
 * comparing Button1's caption. Edit switches that caption to the modify text, so the caption
 * carries the mode between requests. Button2 returns to the manage list.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using Z_BLL;
using Z_Common;

public partial class Admin_News_NewsAdd : System.Web.UI.Page
{
    /// <summary>
    /// Read from the query string once per request; the form, the category list and every follow-up
    /// URL reuse it.
    /// </summary>
    public int ChannelID = Z_Common.Inc.Cint32(HttpContext.Current.Request.QueryString["ChannelID"]);
    /// <summary>
    /// Button1_Click sets isErr and appends one &lt;li&gt; item to ErrContent per failed check, so
    /// all problems are reported in a single ShowErr call.
    /// </summary>
    protected bool isErr = false;
    protected string ErrContent = "";
    protected void Page_Load(object sender, EventArgs e)
    {
        Admin.islogin(1);
        if (!IsPostBack)
        {
            Inc.nocache();
            // The channel is checked before the form is filled, and an unknown channel id reports
            // an error.
            if (!Channel.CheckChannel(ChannelID, 1))
                page.ShowErr("你在访问新闻系统出现了以下错误", "<li>该频道不存在</li><li>你输入了错误的频道ID</li><li>请不要手动修改各项参数</li>");
            // Any Action other than Edit, including none, opens the empty add form.
            string act = Request.QueryString["Action"];
            switch (act)
            {
                case "Edit":
                    Edit();
                    break;
                default:
                    add();
                    break;
            }
        }
    }
    protected void add()
    {
        this.eTitle.Text = "添加新闻";
        // The placeholder item has an empty value, which the classid check in Button1_Click
        // rejects, so a real category must be picked.
        this.classid.Items.Add(new ListItem("请选者所属分类", ""));
        SystemClass.GetCategories(this.classid, 0, ChannelID);
        // Defaults the time to now in the server's current culture format; Button1_Click parses it
        // back with Convert.ToDateTime under the same culture.
        this.addtime.Text = System.DateTime.Now.ToString();
    }
    protected void Edit()
    {
        // The article id lives only in the URL; Button1_Click reads it from there again on
        // postback, so the edit URL must keep id.
        int id = Z_Common.Inc.Cint32(Request.QueryString["id"]);
        if (id == 0)
            page.ShowErr("你在修改文章的时候出现了以下错误", "<li>参数错误</li><li>请不要手动修改各项参数</li>");
        DataRow dr = Z_BLL.Article.oneNews(id);
        if (dr == null)
            page.ShowErr("你在修改文章的时候出现了以下错误", "<li>该文章可能已被彻底删除</li><li>参数错误,请不要手动修改各项参数</li>");
        eTitle.Text = "修改新闻";
        // Categories are bound before SelectedValue is set, so the stored classid can match an
        // existing item; unlike add, no placeholder item is added here.
        SystemClass.GetCategories(this.classid, 0, ChannelID);
        classid.SelectedValue = dr["classid"].ToString();
        title.Text = Server.HtmlDecode(dr["title"].ToString());
        subtitle.Text = Server.HtmlDecode(dr["subtitle"].ToString());
        intro.Text = Server.HtmlDecode(dr["intro"].ToString());
        copyfrom.Text = Server.HtmlDecode(dr["copyfrom"].ToString());
        username.Text = Server.HtmlDecode(dr["author"].ToString());
        addtime.Text = dr["addtime"].ToString();
        // The flag columns are cast straight to bool, so they must hold non-null boolean values.
        isChecked.Checked = (bool)dr["isChecked"];
        elite.Checked = (bool)dr["elite"];
        isindex.Checked = (bool)dr["isIndex"];
        ontop.Checked = (bool)dr["onTop"];
        metakey.Text = Server.HtmlDecode(dr["ArticleKey"].ToString());
        // The stored picture path goes to the upload control; on save the path is read back from
        // the PicUrl text box inside that control.
        ImgUpload1.oldfilePath = Server.HtmlDecode(dr["defaultpicurl"].ToString());
        // Content is loaded as stored, without HtmlDecode, and on save it is only trimmed.
        content.Value = dr["content"].ToString();
        // Button1_Click compares against this exact caption, including its full-width spaces, to
        // choose modify over insert.
        Button1.Text = " 修　　改 ";
    }
    protected void Button2_Click(object sender, EventArgs e)
    {
        Response.Redirect("NewsManage.aspx?ChannelID=" + ChannelID);
        Response.End();
    }
    protected void Button1_Click(object sender, EventArgs e)
    {
        // Each check appends its message instead of stopping, so one submit lists every missing
        // field.
        if (this.title.Text.Trim() == string.Empty)
        {
            isErr = true;
            ErrContent += "<li>你还没有输入新闻标题</li>";
        }
        if (addtime.Text == string.Empty)
        {
            isErr = true;
            ErrContent += "<li>新闻添加时间不能为空!</li>";
        }
        if (content.Value == string.Empty)
        {
            isErr = true;
            ErrContent += "<li>你没有输入新闻内容，请返回重新输入</li>";
        }
        // For a list control, Text is the selected value, so the empty-valued placeholder counts
        // as no category chosen.
        if (this.classid.Text.Trim() == string.Empty)
        {
            isErr = true;
            ErrContent += "<li>请选者新闻所属分类</li>";
        }
        if (isErr)
            page.ShowErr("你在添加新闻时出现了以下错误", ErrContent);

        Z_Model.Article article = new Z_Model.Article();
        article.addtime = Convert.ToDateTime(this.addtime.Text);
        article.author = Inc.Htmls(username.Text);
        article.classid = Convert.ToInt32(classid.Text.Trim());
        article.content = content.Value.Trim();
        article.copyfrom = Inc.Htmls(copyfrom.Text);
        // The picture path is found by id as the PicUrl text box nested in ImgUpload1.
        TextBox PicUrl = (TextBox)ImgUpload1.FindControl("PicUrl");
        article.defaultpicurl = Inc.Htmls(PicUrl.Text);
        article.elite = elite.Checked;
        article.intro = Inc.Htmls(intro.Text);
        article.ischecked = isChecked.Checked;
        article.isindex = isindex.Checked;
        article.ontop = ontop.Checked;
        article.subtitle = Inc.Htmls(subtitle.Text);
        article.title = Inc.Htmls(title.Text);
        article.channelid = ChannelID;
        article.metakey = Inc.Htmls(metakey.Text);
        // The add caption inserts and the modify caption set by Edit updates; any other caption
        // saves nothing.
        if (Button1.Text == " 添　　加 ")
        {
            if (Z_BLL.Article.insert(article))
            {
                Log.insertLog("成功发布了新闻" + article.title, 1);
                // On success the follow-up page is a fresh add form for the same channel.
                page.ShowRight("新闻发布成功", "<li>你发布的新闻" + article.title + "发布成功</li>", "NewsAdd.aspx?ChannelID=" + ChannelID);
            }
            else
            {
                Log.insertLog("发布了新闻" + article.title + "失败", 2);
                page.ShowErr("你在添加新闻的时候出现了以下错误", "<li>请检查各项内容是否填写完整</li><li>仍有问题请联系管理员</li>");
            }
        }
        else if (Button1.Text == " 修　　改 ")
        {
            // Only an edit records the editor, taken from the logged-in admin's user name.
            article.editor = Inc.LoginAdminUserName();
            // The id is read from the URL again because the form does not carry it.
            int id = Z_Common.Inc.Cint32(Request.QueryString["id"]);
            if (id == 0)
            {
                Log.insertLog("修改新闻参数出错", 2);
                page.ShowErr("你在修改文章的时候出现了以下错误", "<li>参数错误</li><li>请不要手动修改各项参数</li>");
            }
            if (Z_BLL.Article.modify(article, id))
            {
                Log.insertLog("修改新闻 " + article.title + " 成功", 1);
                page.ShowRight("新闻修改成功", "<li>新闻" + article.title + "修改成功</li>", "NewsAdd.aspx?ChannelID=" + ChannelID);
            }
            else
            {
                Log.insertLog("修改新闻失败,未知错误", 2);
                page.ShowErr("你在修改新闻的时候出现了以下错误", "<li>请检查各项内容是否填写完整</li><li>仍有问题请联系管理员</li>");
            }
        }
    }
}
