/*
 * Admin page for a channel's single-page entries, which form a tree through a parent ID and a
 * '|'-separated class path. Page_Load checks the channel, then chooses by Action: ADD and Edit
 * fill the shared form, Del deletes, and anything else shows the list. GetSimpleList writes that
 * list depth first straight into the response. Parent choices use option values of the form
 * "path|id", so the selected value is both the new entry's class path and, through its last
 * segment, its parent ID. ImageButton3's CommandName tells ImageButton3_Click whether to insert or
 * update.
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
using Common = Z_Common;
using BLL = Z_BLL;

public partial class Admin_Simple_Simple : Page
{
    public int ChannelID = Z_Common.Inc.Cint32(HttpContext.Current.Request.QueryString["ChannelID"]);
    protected bool isErr;
    protected string ErrContent;
    protected void Page_Load(object sender, EventArgs e)
    {
        Common.Inc.nocache();
        BLL.Admin.islogin(1);
        if (!IsPostBack)
        {
            //判断是否有这个频道
            if (!BLL.Channel.CheckChannel(ChannelID, 2))
                Common.page.ShowErr("你在访问单页图文系统出现了以下错误", "<li>该频道不存在</li><li>你输入了错误的频道ID</li><li>请不要手动修改各项参数</li>");
            string action = Request.QueryString["Action"];
			switch (action)
			{
			    case "ADD":
			    {
			        addSimple();
			        break;
			    }
			    case "Edit":
			    {
			        EditSimple();
			        break;
			    }
			    case "Del":
			    {
			        Del();
			        break;
			    }
			    default:
			    {
			        showmain();
			        break;
			    }
			}
        }

    }

    /// <summary>
    /// 添加分类
    /// </summary>
    protected void addSimple()
    {
        eTitle.Text = "添加单页信息";
        // pid arrives in the "path|id" form written by the add-child links in GetSimpleList, so it
        // matches a parent option value; when missing, the entry goes at the top level.
        string pid = Request.QueryString["pid"];
        if (pid == null)
        {
            pid = "0";
        }
        main.Visible = false;
        parentid.Items.Clear();
        parentid.Items.Add(new ListItem("作为一级分类（不属于任何分类）", "0"));
        GetCategories(parentid, this.ChannelID);
        parentid.SelectedValue = pid;
        classsort.Text = "0";
        ImageButton3.CommandName = "添加";
        ImageButton3.Text = " 添 加 分 类 ";
        simpleid.Value = "";
        eTable.Visible = true;
    }
    //获取所有分类

    protected void GetCategories(DropDownList lb, int parentid)
    {
        DataView dv = Simple.SimpleList(0, this.ChannelID);
        foreach (DataRowView dr in dv)
        {
            string Spath = dr[2].ToString();
            // Indent depth is one character of code 12288 for each '|' in the path: a path of
            // 0|3|7 splits into three parts and gets two such characters before ┗.
            string indent = new string((char)12288, Spath.Split('|').Length - 1) + "┗";
            // The option value appends the row's own ID to its path, so path 0|3 and ID 7 give
            // 0|3|7, which becomes the class path of a child saved under it.
            lb.Items.Add(new ListItem(indent + dr[1].ToString(), dr[2].ToString() + "|" + dr[0].ToString()));
        }
    }



    /// <summary>
    /// 递归显示信息列表
    /// </summary>

    protected void GetSimpleList(int parentid)
    {
        // Each row is written first and then its children are listed by recursing with its ID, so
        // the output is depth first and every child appears right under its parent.
        DataView dv = Simple.SimpleList(parentid, this.ChannelID);
        foreach (DataRowView dr in dv)
        {
            string Spath = dr[2].ToString();
            string indent = new string((char)12288, Spath.Split('|').Length - 1) + "┗";
            Response.Write("<tr  class='td' onMouseOver=this.style.backgroundColor='#e4edf9' onMouseOut=this.style.backgroundColor='#EFF8FE'>");
            Response.Write("<td >" + indent + "<a href=\"ShowSimple.Aspx?ChannelID=" + this.ChannelID + "&ID=" + dr[0].ToString() + " \" title=\"点击查看信息\" >" + dr[1].ToString() + " </a></td>");
            Response.Write("<td style='width:200px;text-align:center'>");
            // The add-child link appears only for rows whose fourth column is "0".
            if (dr[3].ToString() == "0")
            {
                Response.Write("<a href='?Action=ADD&ChannelID=" + this.ChannelID + "&pid=" + dr[2].ToString() + "|" + dr[0].ToString() + "'>添加子分类</a>　");
            }
            // The delete link carries Z_BLL.Admin.LoginKey() as Key, which Del passes through
            // Z_BLL.Admin.checkKey before deleting; cancelling the confirm dialog stops the
            // request.
            Response.Write("<a href='?Action=Edit&ChannelID=" + this.ChannelID + "&SimpleID=" + dr[0].ToString() + "'>修改</a>  <a href='?Action=Del&ChannelID=" + this.ChannelID + "&SimpleID=" + dr[0].ToString() + "&Key=" + Z_BLL.Admin.LoginKey() + "' onclick=\"if(!confirm('确定要彻底删除选中的单页信息吗？一旦删除将不能恢复！')){return false;}\" >删除</a></td></tr>");
            GetSimpleList((int)dr[0]);
        }
    }

    /// <summary>
    /// 修改分类
    /// </summary>
    protected void EditSimple()
    {
        main.Visible = false;
        eTitle.Text = "修改单页信息";
        int SimpleID = Z_Common.Inc.Cint32(Request.QueryString["SimpleID"]);
        DataRow dr = Simple.oneSimple(SimpleID);
        if (dr == null)
        {
            Common.page.ShowErr("你在修改分类的时候发现了以下错误", "<li>没有找到该分类</li><li>请不要手动修改各项参数</li>");
        }
        parentid.Items.Clear();
        // A stored class path of "0" gets a single fixed option, so a top-level entry cannot be
        // moved under another. Otherwise the list is filled and the current path selected.
        if (dr["classpath"].ToString() == "0")
        {
            parentid.Items.Add(new ListItem("一级分类（不可修改）", "0"));
            parentid.SelectedValue = "0";
        }
        else
        {
            parentid.Items.Add(new ListItem("作为一级分类（不属于任何分类）", "0"));
            GetCategories(parentid, 0);
            parentid.SelectedValue = dr["classpath"].ToString();
        }
        title.Text = Server.HtmlDecode(dr["title"].ToString());
        // Content is loaded without HTML decoding, unlike title and keywords, matching how it is
        // saved without encoding below.
        content.Value = dr["Content"].ToString();
        classsort.Text = dr["classSort"].ToString();
        simpleid.Value = dr["Simpleid"].ToString();
        ImageButton3.Text = " 修  改  ";
        ImageButton3.CommandName = "修改";
        metakey.Text = Server.HtmlDecode(dr["SimpleKey"].ToString());
        eTable.Visible = true;
    }

    protected void showmain()
    {
        eTable.Visible = false;
        main.Visible = true;
    }
    protected void ImageButton4_Click(object sender, EventArgs e)
    {
        Response.Redirect("Simple.aspx?ChannelID=" + ChannelID);
        Response.End();
    }
    protected void ImageButton3_Click(object sender, EventArgs e)
    {
        if (title.Text == string.Empty)
        {
            isErr = true;
            // This first check assigns rather than appends, so the message starts fresh on each
            // postback.
            ErrContent = "<li>单页信息的名称不能为空</li>";

        }
        if (parentid.Text == string.Empty)
        {
            isErr = true;
            ErrContent += "<li>请选者单页信息的所属栏目，为父分类，请选者作为一级栏目</li>";
        }
        string classOrder = classsort.Text.Trim();
        int intorder;
        // TryParse only validates here; the value is converted again when the model is filled.
        if (!int.TryParse(classOrder, out intorder))
        {
            isErr = true;
            ErrContent += "<li>分类排序必须为整数，请输入数字，不要包含小数点等符号</li>";
        }
        if (isErr)
            Common.page.ShowErr("你在添加单页信息的时候出现了以下错误", ErrContent);

        Z_Model.Simple sm = new Z_Model.Simple();
        sm.title = Server.HtmlEncode(title.Text);
        // Only the last segment of the selected value is the parent ID: 0|3|7 gives 7, and a plain
        // 0 gives 0 for the top level.
        string[] pid = parentid.Text.Split('|');
        sm.parentid = Convert.ToInt32(pid[pid.Length - 1]);
        sm.content =content.Value;
        sm.classsort = Convert.ToInt32(classsort.Text.Trim());
        // The full selected value is saved as the class path, so an entry's path always ends with
        // its parent's ID.
        sm.classpath =parentid.Text.Trim();
        sm.channelid = ChannelID;
        sm.metakey = Common.Inc.Htmls(metakey.Text);
        if (ImageButton3.CommandName == "添加")
        {
            if (Simple.insertSimple(sm))
            {
                Log.insertLog("成功添加单页信息！" + sm.title, 1);
                Common.page.ShowRight("添加成功", "<li>你已成功添加了单页信息" + sm.title + "</li>", "Simple.aspx?ChannelID=" + ChannelID);
            }
            else
            {
                Log.insertLog("添加单页失败！", 2);
                Common.js.alerthistory("添加失败！");
            }
        }
        // This is checked apart from the add branch; the command name is 添加 or 修改 depending on
        // which method filled the form.
        if (ImageButton3.CommandName == "修改")
        {
            if (simpleid.Value == null)
                Common.js.alerthistory("参数错误，请不要手动修改各项参数");
            if (Simple.editSimple(sm, Convert.ToInt32(simpleid.Value)))
            {
                Log.insertLog("成功修改单页信息！" + sm.title, 1);
                Common.page.ShowRight("修改成功", "<li>你已经成功修改了该单页信息" + sm.title + "</li>", "Simple.aspx?ChannelID=" + ChannelID);
            }
            else
            {
                Log.insertLog("修改单页信息" + sm.title + "失败！", 2);
                Common.js.alerthistory("修改失败！");
            }
        }
    }

    protected void Del()
    {
        Z_BLL.Admin.checkKey();
        int SimpleID = Z_Common.Inc.Cint32(Request.QueryString["SimpleID"]);
        // A SimpleID of 0 is treated as missing.
        if (SimpleID == 0)
            Common.page.ShowErr("你在删除单页信息的时候出现了一下错误", "<li>参数错误</li><li>请不要手动修改各项参数</li>");
        if (Simple.delSimple(SimpleID))
        {
            Log.insertLog("删除单页信息成功", 1);
            Common.page.ShowRight("成功删除", "<li>你已成功删除该单页信息</li>", "Simple.aspx?ChannelID=" + ChannelID);
        }
        else
        {
            Log.insertLog("删除单页信息失败！", 2);
            Common.js.alerthistory("删除单页信息失败");
        }
    }
}
