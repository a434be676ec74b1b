/*
 * Guest book write page that both shows the form and saves a post. With Action=WriteSave it reads
 * the posted fields through Inc.Htmls, requires a title and content, and inserts an unapproved
 * entry via Z_BLL.GuestBook.insert. Every outcome is rendered by Template.WriteBook with a mode of
 * Err, Success or empty plus an error list, which isErr and ErrContent build up.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Z_Publish;
using Z_Common;

using Z_BLL;

public partial class Write : System.Web.UI.Page
{
    /// <summary>
    /// These fields start fresh for each request, so errors never carry over between posts.
    /// </summary>
    protected bool isErr = false; //是否输出错误信息
    protected string ErrContent = "";//储存错误信息
    protected void Page_Load(object sender, EventArgs e)
    {

        Z_Publish.Template T = new Z_Publish.Template();
        int CurrentPageIndex;
        if (!int.TryParse(Request.QueryString["Page"], out CurrentPageIndex)) CurrentPageIndex = 1;

        string Action = Request.QueryString["Action"];
        if (Action == "WriteSave") //发表留言处理
        {
            //接受留言表单
            Z_Model.guestBook model = new Z_Model.guestBook();
            model.title = Inc.Htmls(Request.Form["Title"]);
            model.addtime = DateTime.Now;
            // Request[...] also looks at the query string and cookies, while every other field
            // here is read from the posted form only.
            model.content = Inc.Htmls(Request["content"]);
            model.email = Inc.Htmls(Request.Form["email"]);
            model.isChecked = false; //是否审核
            model.phone = Inc.Htmls(Request.Form["phone"]);
            model.qq = Inc.Htmls(Request.Form["qq"]);
            model.sex = Inc.Htmls(Request.Form["sex"]);
            model.tel = Inc.Htmls(Request.Form["tel"]);
            model.username = Inc.Htmls(Request.Form["username"]);
            //判断接受是否为空
            if (string.IsNullOrEmpty(model.title))
            {
                isErr = true;
                // Messages are appended, so a post missing both title and content reports both.
                ErrContent = ErrContent + "<li>留言标题不能为空";
            }
            if (string.IsNullOrEmpty(model.content))
            {
                isErr = true;
                ErrContent = ErrContent + "<li>留言内容不能为空";
            }

            if (isErr)
            {
                Response.Write(T.WriteBook(CurrentPageIndex, "Err", ErrContent));
                return;
            }
            // A failed insert renders the same Err mode with a fixed message in place of the field
            // errors.
            if (Z_BLL.GuestBook.insert(model) == true)
            {
                Response.Write(T.WriteBook(CurrentPageIndex, "Success", ""));
            }
            else
            {
                Response.Write(T.WriteBook(CurrentPageIndex, "Err", "<li>请填写完整各项信息</li><li>如有问题请联系管理员</li>"));
            } 
        }
        else
        {
            // Without WriteSave the template gets an empty mode and no message, so it renders the
            // plain form.
            Response.Write(T.WriteBook(CurrentPageIndex, "", ""));
        }



    }
}
