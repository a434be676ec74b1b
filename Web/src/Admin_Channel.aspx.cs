/*
 * Admin page for channel records: a paged list, an add form, and an edit form that reuses the add
 * form. On the first request the Action query value picks the view. ADD shows the empty form, and
 * any other value lists channels through Main. The edit command in the list fills the form, stores
 * the channel ID in the hidden CID field and renames Button2's command, so the next Button2_Click
 * updates that channel instead of inserting one. Successful inserts, edits and deletes are logged
 * and then reload the left menu frame.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public class Admin_Admin_Channel : System.Web.UI.Page
{
    /// <summary>
    /// Button2_Click sets this when any required field is empty. A new page object is built for
    /// each request, so it starts false on every postback.
    /// </summary>
    protected bool isErr;
    /// <summary>
    /// Collects one list item per failed check so ShowErr can show every problem at once.
    /// </summary>
    protected string ErrContent = "";

    protected Label eLabel;
    protected TextBox channelname;
    protected HiddenField CID;
    protected TextBox itemname;
    protected DropDownList type;
    protected TextBox MetaKey;
    protected TextBox ChannelUrl;
    protected DropDownList Target;
    protected TextBox intro;
    protected DropDownList display;
    protected DropDownList showclass;
    protected TextBox orderid;
    protected Button Button2;
    protected HtmlTable addT;
    protected DataList allchannel;
    protected Label pagelist;
    protected HtmlForm form1;
    
    protected void Page_Load(object sender, EventArgs e)
    {
        Z_Common.Inc.nocache();
        Z_BLL.Admin.islogin(2);
        // Views are chosen only on the first request. On postbacks the event handlers below decide
        // what is shown.
        if (!IsPostBack)
        {
            addT.Visible = false;
            allchannel.Visible = false;
            string Action = Request.QueryString["Action"];
            switch (Action)
            {
                case "ADD":
                    addT.Visible = true;
                    eLabel.Text = "新增系统频道";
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

    /// <summary>
    /// 主页面
    /// </summary>
    protected void Main()
    {
        // Binds all channels through a PagedDataSource with nine rows per page. The page query
        // value is 1-based: page=2 gives index 1, which is rows 10 to 18. A missing or non-numeric
        // value falls back to page 1.
        allchannel.Visible = true;
        DataTable dt = Z_BLL.Channel.allchannel();
        PagedDataSource objPds = new PagedDataSource();
        objPds.DataSource = dt.DefaultView;
        objPds.AllowPaging = true;
        objPds.PageSize = 9;
        int currentPage;
        if (!int.TryParse(Request.QueryString["page"], out currentPage))
        { currentPage = 1; }
        objPds.CurrentPageIndex = currentPage - 1;
        allchannel.DataSource = objPds;
        allchannel.DataBind();
        pagelist.Text = Z_Common.page.showpagelist("admin_Channel.aspx", objPds.PageCount, currentPage, 3);
    }

    /// <summary>
    /// 添加或修改系统频道
    /// </summary>
    protected void Button2_Click(object sender, EventArgs e)
    {
        if (this.channelname.Text.Trim() == String.Empty)
        {
            isErr = true;
            ErrContent += "<li>请输入频道标题</li>";
        }
        if (this.itemname.Text.Trim() == String.Empty)
        {
            isErr = true;
            ErrContent += "<li>请输入项目名称</li>";
        }
        // DropDownList.Text returns the selected value, so this check fails only when the selected
        // item has an empty value.
        if (this.type.Text.Trim() == String.Empty)
        {
            isErr = true;
            ErrContent += "<li>请选者频道类别</li>";
        }
        if (isErr)
            Z_Common.page.ShowErr("你在添加频道的时候出现了以下错误", ErrContent);
        else
        {
            // Copies the form into a model. The free-text fields pass through Z_Common.Inc.Htmls,
            // and the edit form undoes this with Server.HtmlDecode when it loads a row.
            Z_Model.Channel channel = new Z_Model.Channel();
            channel.channelname = Z_Common.Inc.Htmls(this.channelname.Text);
            // Convert.ToBoolean needs the dropdown value to read True or False in any letter case,
            // and any other value throws FormatException. The same holds for showclass below.
            channel.display = Convert.ToBoolean(display.Text);
            channel.intro = Z_Common.Inc.Htmls(this.intro.Text);
            channel.itemname = Z_Common.Inc.Htmls(this.itemname.Text);
            channel.channelurl = Z_Common.Inc.Htmls(this.ChannelUrl.Text);
            // An empty sort order becomes 0, and any other non-numeric text makes Convert.ToInt32
            // throw.
            if (this.orderid.Text == String.Empty) channel.orderid = 0;
            else channel.orderid = Convert.ToInt32(this.orderid.Text);
            channel.showclass = Convert.ToBoolean(showclass.Text);
            channel.type = Convert.ToInt32(this.type.Text);
            channel.target = Target.SelectedValue;
            channel.metakey = Z_Common.Inc.Htmls(MetaKey.Text);
            // The command name decides between insert and update. "添加" inserts, and any other name
            // is treated as an edit of the channel held in CID. allchannel_ItemCommand switches it
            // to "修改".
            if (Button2.CommandName == "添加")
            {
                if (Z_BLL.Channel.insert(channel))
                {
                    Z_BLL.Log.insertLog("添加了频道" + channel.channelname, 1);
                    //成功后刷新左侧菜单
                    Response.Write("<script>top.parent.left.location.reload()</script>");
                    Z_Common.page.ShowRight("添加成功", "<li>成功添加了频道" + channel.channelname, "Admin_Channel.aspx");
                }
                else
                {
                    Z_BLL.Log.insertLog("添加频道失败" + channel.channelname, 2);
                    Z_Common.page.ShowErr("你在添加频道出现了以下错误", "<li>请确认你各项填写完整</li>");
                }
            }
            else
            {
                // An edit without a channel ID in the hidden field is refused before any update is
                // tried.
                if (this.CID.Value == String.Empty)
                    Z_Common.page.ShowErr("你在修改频道时出现了以下错误", "<li> 参数错误</li><li>请不要手动修改各项参数</li>");
                else
                {
                    if (Z_BLL.Channel.edit(channel, Convert.ToInt32(this.CID.Value)))
                    {
                        Z_BLL.Log.insertLog("修改频道" + channel.channelname + "信息", 1);
                        //成功后刷新左侧菜单
                        Response.Write("<script>top.parent.left.location.reload()</script>");
                        Z_Common.page.ShowRight("修改成功", "<li>成功修改了频道" + channel.channelname, "Admin_Channel.aspx");
                    }
                    else
                    {
                        Z_BLL.Log.insertLog("修改频道内容失败" + channel.channelname, 2);
                        Z_Common.page.ShowErr("你在修改频道出现了以下错误", "<li>请确认你各项填写完整</li>");
                    }
                }
            }
        }
    }

    /// <summary>
    /// 删除或是编辑系统频道
    /// </summary>
    protected void allchannel_ItemCommand(object source, DataListCommandEventArgs e)
    {
        // CommandArgument carries the channel ID and must convert to an integer, or
        // Convert.ToInt32 throws.
        if (e.CommandName == "删除")
        {
            if (Z_BLL.Channel.isDel(System.Convert.ToInt32(e.CommandArgument)))
            {
                Z_BLL.Log.insertLog("成功删除ID为" + e.CommandArgument + "的频道", 1);
                //成功后刷新左侧菜单
                Response.Write("<script>top.parent.left.location.reload()</script>");
                Z_Common.page.ShowRight("成功删除该频道", "<li>你已成功删除所选频道</li>", "admin_Channel.aspx");
            }
            else
            {
                Z_BLL.Log.insertLog("删除频道失败", 2);
                Z_Common.page.ShowErr("删除频道失败", "<li>你在删除频道时发生了错误</li>");
            }
        }
        if (e.CommandName == "修改")
        {

            // Hides the list and pager, shows the shared form and turns Button2 into an update
            // button, so its next click takes the edit branch of Button2_Click.
            allchannel.Visible = false;
            pagelist.Visible = false;
            addT.Visible = true;
            eLabel.Text = "修改频道信息";
            Button2.Text = " 修  改 ";
            Button2.CommandName = "修改";
            // Text fields are HTML-decoded for editing to match the Htmls pass applied on save.
            // Each SelectedValue assignment needs the stored value to exist among that dropdown's
            // items.
            DataRow drc = Z_BLL.Channel.oneChannel(Convert.ToInt32(e.CommandArgument));
            CID.Value = drc["channelid"].ToString();
            channelname.Text = Server.HtmlDecode(drc["channelname"].ToString());
            itemname.Text = Server.HtmlDecode(drc["itemname"].ToString());
            type.SelectedValue = drc["type"].ToString();
            ChannelUrl.Text = Server.HtmlDecode(drc["ChannelUrl"].ToString());
            Target.SelectedValue = drc["Target"].ToString();
            // The channel type is shown but cannot be changed while editing.
            type.Enabled = false;     
            intro.Text = Server.HtmlDecode(drc["intro"].ToString());
            orderid.Text = Server.HtmlDecode(drc["orderid"].ToString());
            display.SelectedValue = drc["display"].ToString();
            MetaKey.Text = Server.HtmlDecode(drc["ChannelKey"].ToString());
            showclass.SelectedValue = drc["showclass"].ToString();
        }
    }

    /// <summary>
    /// 频道类型
    /// </summary>
    protected string channelType(int typeid)
    {
        // Maps a stored type number to its display label. The numbers 0 to 4 have fixed labels,
        // and any other number, such as 7, shows as custom.
        switch (typeid)
        {
            case 0:
                return "外部链接";
            case 1:
                return "文章频道";
            case 2:
                return "单页信息";
            case 3:
                return "产品系统";
            case 4:
                return "作品系统";
            default:
                return "自定义";
        }
    }
}
