/*
 * Admin page for the slide list. Page_Load picks a mode from the Action query value: ADD shows the
 * empty form, Edit loads one slide by PID into it, and anything else binds the list.
 * ImageButton3's CommandName carries the form's mode across the postback. ImageButton3_Click uses
 * it to insert a new slide with a generated PID or to update the slide in the hidden pid field.
 * Text is stored through Common.Inc.Htmls and HTML-decoded when loaded back into the form.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Xml;
using System.Data.SqlClient;
using Z_BLL;
using Common = Z_Common;
using BLL = Z_BLL;
public partial class Admin_PowerPoint_PowerPoint : Page
    {
        
        /// <summary>
        /// Validation in ImageButton3_Click appends to these two fields, so all problems are shown
        /// in one message.
        /// </summary>
        protected bool isErr = false;
        protected string ErrContent = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            Common.Inc.nocache();
            BLL.Admin.islogin(1);
            if (!IsPostBack)
            {
               
                string action = Request.QueryString["Action"];
                string PID = Request.QueryString["PID"];
                switch (action)
                {
                    case "ADD":
                        {
                            add();
                            break;
                        }
                    case "Edit":
                        {
                            Edit(PID);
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
        /// Cuts str to length characters and appends an ellipsis only when it was longer:
        /// LenStr("abcdef", 3) gives "abc...", while a string of exactly length characters is
        /// returned unchanged.
        /// </summary>
        public static string LenStr(string str, int length)
        {
            if (str.Length > length)
                return str.Substring(0, length) + "...";
            else
                return str;
        }
        protected void bind()
        {
            DataTable dt = PPT.PPTlist();
            // A null table is treated as no slides and sends the admin to the add form instead of
            // binding.
            if (dt == null)
                Common.js.alertUrl("没有数据，请先添加", "PowerPoint.aspx?Action=ADD");
            else
            {
                main.DataSource = dt;
                main.DataBind();
            }
        }
        //添加

        protected void add()
        {
            main.Visible = false;
            eTitle.Text = "添加幻灯片";
            ImageButton3.CommandName = "添加";
            eTable.Visible = true;
        }
     
        protected void showmain()
        {
            eTable.Visible = false;
            bind();
            main.Visible = true;
        }
        protected void ImageButton4_Click(object sender, EventArgs e)
        {

            showmain();
        }
        protected void ImageButton3_Click(object sender, EventArgs e)
        {
            if (PTitle.Text.Trim() == string.Empty)
            {
                isErr = true;
                ErrContent += "<li>幻灯片标题不能为空</li>";
            }
            if (Purl.Text.Trim() == string.Empty)
            {
                isErr = true;
                ErrContent += "<li>幻灯片连接地址不能为空</li>";
            }
            // The image path sits in a TextBox named PicUrl inside the ImgUpload1 control, so it
            // is fetched by ID.
            TextBox pimg = (TextBox)ImgUpload1.FindControl("PicUrl");
            if (pimg.Text.Trim() == string.Empty)
            {
                isErr = true;
                ErrContent += "<li>幻灯片图片地址不能为空</li>";
            }
            if (isErr)
                Common.page.ShowErr("你在添加/修改幻灯片时出现了以下错误", ErrContent);

            Z_Model.PPT pt = new Z_Model.PPT();
            pt.pimgurl = Common.Inc.Htmls(pimg.Text);
            pt.purl = Common.Inc.Htmls(Purl.Text);
            pt.title = Common.Inc.Htmls(PTitle.Text );
            if (ImageButton3.CommandName == "添加")
            {
                // A new slide key is a 14-character yyyyMMddHHmmss timestamp followed by the
                // result of Common.Inc.RndNum(6).
                pt.pid = System.DateTime.Now.ToString("yyyyMMddHHmmss") + Common.Inc.RndNum(6);
                PPT.insertPPT(pt);
                Common.page.ShowRight("添加成功", "<li>成功添加幻灯片</li>", "PowerPoint.aspx");
            }
            else
            {
                pt.pid = pid.Value;
                PPT.modifyPPT(pt, pt.pid);
                Common.page.ShowRight("修改成功", "<li>成功修改了幻灯片</li>", "PowerPoint.aspx");
            }
        }
        protected void Edit(string PID)
        {
            main.Visible = false;
            eTitle.Text = "修改幻灯片";
            DataTable dt = PPT.PPTlist();
            // Single quotes in PID are doubled so the value stays inside the filter literal: a'b
            // becomes PID='a''b'. A missing PID becomes an empty string, which only matches an
            // empty PID.
            DataRow[] CList = dt.Select("PID='" + (PID ?? "").Replace("'", "''") + "'");
            if (CList == null || CList.Length == 0)
                Common.page.ShowErr("你在修改的时候出现了错误", "<li>你在修改幻灯片的时候参数错误</li><li>请不要手动修改各项参数</li>");
           else
           {
                // Columns are read by position: 0 is the PID, 1 the title, 2 the image path and 3
                // the link, so any change to PPTlist's column order must be matched here.
                pid.Value = Server.HtmlDecode(CList[0].ItemArray[0].ToString());
                PTitle.Text = Server.HtmlDecode(CList[0].ItemArray[1].ToString());
                Purl.Text = Server.HtmlDecode(CList[0].ItemArray[3].ToString());
                ImgUpload1.oldfilePath = Server.HtmlDecode(CList[0].ItemArray[2].ToString());
            }
           // Setting CommandName to 修改 is what makes the next ImageButton3_Click update the slide
           // instead of inserting one.
           ImageButton3.Text=" 修　　改 ";
           ImageButton3.CommandName = "修改";
           eTable.Visible = true;
        }
        /// <summary>
        /// Each list item's CommandArgument carries its slide PID. Delete acts at once, while edit
        /// goes through the query string so that Page_Load runs the Edit path.
        /// </summary>
        protected void main_ItemCommand(object source, DataListCommandEventArgs e)
        {
            switch (e.CommandName)
            {
                case "删除":
                    {
                        PPT.DelPPT(e.CommandArgument.ToString());
                        Common.js.alertUrl("删除成功", "Powerpoint.aspx");
                        break;
                    }
                case "编辑":
                    {
                        Response.Redirect("PowerPoint.aspx?Action=Edit&PID=" + e.CommandArgument.ToString());
                        Response.End();
                        break;
                    }
                default:
                    Common.page.ShowErr("错误操作", "<li>你执行了错误的操作</li><li>请不要手动修改各项参数</li>");
                    break;
            }
        }
}
