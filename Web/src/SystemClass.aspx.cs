/*
 * Manages a channel's product classes for a logged-in admin, all through one page driven by the
 * Action query value. On the first request, Page_Load checks the channel and either shows the add
 * or edit form, deletes a class, or shows the main view. GetClassList writes the class tree as
 * table rows with add-child, edit and delete links, and GetCategories fills the parent list with
 * the same tree. Each class stores its parent's list value as its classpath. ImageButton3_Click
 * validates the form and inserts or edits depending on the CommandName set when the form was
 * shown.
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


public partial class Admin_Class_SystemClass : System.Web.UI.Page
{
    /// <summary>
    /// Collects validation problems within one ImageButton3_Click. Each failed check appends an li
    /// item, and all of them are shown together.
    /// </summary>
    private bool isErr = false;
    private string ErrContent = "";
    public int ChannelID = Z_Common.Inc.Cint32(HttpContext.Current.Request.QueryString["ChannelID"]);
    /// <summary>
    /// This is read from TypeID and passed to CheckChannel. It is also carried in every link and
    /// redirect so that the channel type survives navigation.
    /// </summary>
    public int ChannelType = Z_Common.Inc.Cint32(HttpContext.Current.Request.QueryString["TypeID"]);
    protected void Page_Load(object sender, EventArgs e)
    {
        Z_BLL.Admin.islogin(1);
        if (!IsPostBack)
        {
            Inc.nocache();
            if (!Channel.CheckChannel(ChannelID, ChannelType))
                page.ShowErr("你在访问分类信息出现了以下错误", "<li>该频道不存在</li><li>你输入了错误的频道ID</li><li>请不要手动修改各项参数</li>");
            string Act = Request.QueryString["Action"];
            // The switch is case-sensitive: only ADD, Edit and Del are recognised, and anything
            // else, including a missing Action, shows the main view.
            switch (Act)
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
    protected void addClass()
    {
        eTitle.Text = "添加分类";
        string pid = Request.QueryString["pid"];
        // Without pid, the new class defaults to top level.
        if (pid == null)
            pid = "0";
        main.Visible = false;
        parentid.Items.Clear();
        // Each list value is a full path: top level is 0, and every other item is its classpath,
        // then |, then its classid.
        parentid.Items.Add(new ListItem("作为一级分类（不属于任何分类）", "0"));
        GetCategories(parentid, 0);
        // SelectedValue must equal an existing item value; a pid not in the list makes ListControl
        // throw ArgumentOutOfRangeException. The add-child links from GetClassList build pid in
        // exactly the list's value format.
        parentid.SelectedValue = pid;
        classsort.Text = "0";
        ImageButton3.CommandName = "添加";
        ImageButton3.Text = " 添 加 分 类 ";
        // An empty ClassID and the 添加 CommandName put ImageButton3_Click into insert mode.
        ClassID.Value = "";
        eTable.Visible = true;
    }
    protected void EditClass()
    {
        main.Visible = false;
        eTitle.Text = "修改分类";
        int classid = Z_Common.Inc.Cint32(Request.QueryString["ClassID"]);
        DataRow dr = SystemClass.oneClass(classid);
        if (dr == null)
            page.ShowErr("你在修改分类的时候发现了以下错误", "<li>没有找到该分类</li><li>请不要手动修改各项参数</li>");
        parentid.Items.Clear();
        parentid.Items.Add(new ListItem("作为一级分类（不属于任何分类）", "0"));
        GetCategories(parentid, 0);
        // A class's classpath equals its parent's list value. For example, class 9 under top-level
        // class 5 has classpath 0|5, which selects class 5.
        parentid.SelectedValue = dr["classpath"].ToString();
        // Stored text is HTML-decoded before it is put into the text boxes.
        classname.Text = Server.HtmlDecode(dr["ClassName"].ToString());
        classintro.Text = Server.HtmlDecode(dr["classContent"].ToString());
        classsort.Text = dr["classSort"].ToString();
        metakey.Text = Server.HtmlDecode(dr["ClassKey"].ToString());
        ImgUpload1.oldfilePath = Server.HtmlDecode(dr["classimg"].ToString());
        ClassID.Value = dr["classid"].ToString();
        ImageButton3.Text = " 修  改  ";
        // The CommandName, kept in view state, tells ImageButton3_Click to call editClass with the
        // ID held in ClassID.
        ImageButton3.CommandName = "修改";
        eTable.Visible = true;
    }
    protected void showmain()
    {
        eTable.Visible = false;
        main.Visible = true;
    }
    protected void ImageButton4_Click(object sender, EventArgs e)
    {
        eTable.Visible = false;
        main.Visible = true;
    }

    protected void ImageButton3_Click(object sender, EventArgs e)
    {
        if (classname.Text == string.Empty)
        {
            isErr = true;
            ErrContent = "<li>分类的名称不能为空</li>";
        }
        if (parentid.Text == string.Empty)
        {
            isErr = true;
            ErrContent += "<li>请选者分类的所属栏目，为父分类，请选者作为一级栏目</li>";
        }
        string csort = classsort.Text.Trim();
        int csortId;
        // The sort text is checked with TryParse; below, the same trimmed text is converted again
        // with Convert.ToInt32.
        if (!int.TryParse(csort, out csortId))
        {
            isErr = true;
            ErrContent += "<li>分类排序必须为整数，请输入数字，不要包含小数点等符号</li>";
        }
        if (isErr)
            page.ShowErr("你在添加分类的时候出现了以下错误", ErrContent);
        Z_Model.SystemClass objClass = new Z_Model.SystemClass();
        objClass.classname = Inc.Htmls(classname.Text);
        objClass.classcontent = Inc.Htmls(classintro.Text);
        objClass.classsort = Convert.ToInt32(classsort.Text.Trim());
        // The last path segment is the parent ID. For example, the value 0|5|9 gives parentid 9
        // and classpath 0|5|9, and the value 0 gives parentid 0.
        string[] fclass = parentid.Text.Split('|');
        objClass.parentid = Convert.ToInt32(fclass[fclass.Length - 1]);
        objClass.classpath = parentid.Text.Trim();
        // The picture path is read from the PicUrl text box inside the ImgUpload1 control.
        TextBox PicUrl = (TextBox)ImgUpload1.FindControl("PicUrl");
        objClass.classimg = Inc.Htmls(PicUrl.Text);
        objClass.channelid = ChannelID;
        objClass.metaKey = Inc.Htmls(metakey.Text);
        // Add and edit are two separate ifs keyed on the exact CommandName strings set by addClass
        // and EditClass.
        if (ImageButton3.CommandName == "添加")
        {
            if (SystemClass.insertClass(objClass))
            {
                Log.insertLog("成功添加分类！" + objClass.classname, 1);
                js.alertUrl("添加成功！", "SystemClass.aspx?ChannelID=" + ChannelID+"&TypeID="+ChannelType);
            }
            else
            {
                Log.insertLog("添加分类失败！", 2);
                js.alerthistory("添加失败！");
            }
        }
        if (ImageButton3.CommandName == "修改")
        {
            if (ClassID.Value == null)
                js.alerthistory("参数错误，请不要手动修改各项参数");
            if (SystemClass.editClass(objClass, Convert.ToInt32(ClassID.Value)))
            {
                Log.insertLog("成功修改分类！" + objClass.classname, 1);
                js.alertUrl("修改成功", "SystemClass.aspx?ChannelID=" + ChannelID + "&TypeID=" + ChannelType);
            }
            else
            {
                Log.insertLog("修改分类" + objClass.classname + "失败！", 2);
                js.alerthistory("修改失败！");
            }
        }
    }
    protected void Del()
    {
        // checkKey runs before anything is deleted; the delete links built in GetClassList carry
        // Key set from Admin.LoginKey().
        Z_BLL.Admin.checkKey();
        int classid = Z_Common.Inc.Cint32(Request.QueryString["ClassID"]);
        if (classid == 0)
            page.ShowErr("你在删除分类的时候出现了一下错误", "<li>参数错误</li><li>请不要手动修改各项参数</li>");
        if (SystemClass.delClass(classid))
        {
            Log.insertLog("删除分类成功", 1);
            js.alertUrl("成功删除分类", "SystemClass.aspx?ChannelID=" + ChannelID + "&TypeID=" + ChannelType);
        }
        else
        {
            Log.insertLog("删除分类失败！",2);
            js.alerthistory("删除分类失败");
        }

    }
    /// <summary>
    /// Fills the list depth-first: each class is followed directly by its own subtree, so children
    /// appear under their parent. The recursion goes one level deeper for each level of the class
    /// tree.
    /// </summary>
    protected void GetCategories(ListBox lb, int parentid)
    {
        DataTable dtResult = SystemClass.ClassList(parentid, ChannelID);
        for (int i = 0; i < dtResult.Rows.Count; i++)
        {
            string classPath = dtResult.Rows[i]["ClassPath"].ToString();
            // The indent is one character 12288 per | in the classpath, then ┗. For example, 0
            // gives no indent character, 0|5 gives one and 0|5|9 gives two.
            string indent = new string((char)12288,classPath.Split('|').Length - 1) + "┗";
            lb.Items.Add(new ListItem(indent + dtResult.Rows[i]["ClassName"].ToString(), dtResult.Rows[i]["ClassPath"].ToString() + "|" + dtResult.Rows[i]["ClassID"].ToString()));
            GetCategories(lb, (int)dtResult.Rows[i]["ClassID"]);
        }
    }
    /// <summary>
    /// Writes the same depth-first tree as GetCategories, but as table rows straight into the
    /// response output, with the same indentation.
    /// </summary>
    protected void GetClassList(int parentid,int channelid)
    {
        DataTable dtResult = SystemClass.ClassList(parentid, channelid);
        for (int i = 0; i < dtResult.Rows.Count; i++)
        {
            string classPath = dtResult.Rows[i]["ClassPath"].ToString();
            string indent = new string((char)12288, classPath.Split('|').Length - 1)+"┗";
            Response.Write("<tr  class='td' onMouseOver=this.style.backgroundColor='#e4edf9' onMouseOut=this.style.backgroundColor='#EFF8FE'>");
            Response.Write("<td style=‘width:50px’>" + dtResult.Rows[i]["ClassID"].ToString() + "</td><td >" + indent + dtResult.Rows[i]["ClassName"].ToString() + " </td>");
            // The add-child link's pid is the row's classpath, then |, then its classid, which is
            // exactly that class's value in the parent list, so addClass can preselect it. The
            // delete link asks for confirmation on the client and carries the login key that Del
            // checks.
            Response.Write("<td style='width:200px;text-align:center'><a href='?Action=ADD&TypeID=" + ChannelType + "&ChannelID=" + ChannelID + "&pid=" + dtResult.Rows[i]["classpath"] + "|" + dtResult.Rows[i]["classid"] + "'>添加子分类 <a href='?Action=Edit&TypeID=" + ChannelType + "&ChannelID=" + ChannelID + "&ClassID=" + dtResult.Rows[i]["ClassID"].ToString() + "'>修改</a>  <a href='?Action=Del&TypeID=" + ChannelType + "&ChannelID=" + ChannelID + "&ClassID=" + dtResult.Rows[i]["ClassID"].ToString() + "&Key=" + Z_BLL.Admin.LoginKey() + "' onclick=\"if(!confirm('确定要彻底删除选中的分类信息吗？删除分类信息，将删除该分类下的所有子类，以及相关的文章。一旦删除将不能恢复！')){return false;}\">删除</a></td></tr>");
            GetClassList((int)dtResult.Rows[i]["ClassID"], channelid);
        }
    }
}
