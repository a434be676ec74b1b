/*
 * Lists the system log 30 rows per page for the higher admin level and lets it delete checked
 * entries in bulk. bind pages the whole log table in memory with PagedDataSource. Page links are
 * rendered with Common.page.showpagelist.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using Z_BLL;
using Common = Z_Common;
using BLL = Z_BLL;
public partial class Admin_sysLog : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        Common.Inc.nocache();
        //该页只有超级管理员能看
        BLL.Admin.islogin(2);
        if (!IsPostBack)
        {
            bind();
        }
    }

     protected void bind()
    {
        DataTable dt =BLL.Log.allLog();
        PagedDataSource ps = new PagedDataSource();
        ps.DataSource = dt.DefaultView;
        ps.AllowPaging = true;
        ps.PageSize = 30;
        int curpage;
        // 读取传入的当前页参数
        if (!int.TryParse(Request.QueryString["page"], out curpage))
        {
            // A missing or non-numeric page value falls back to page 1. URL pages start at 1 while
            // CurrentPageIndex starts at 0, so page=3 selects index 2, which holds rows 61 to 90.
            curpage = 1;
        }
        // 为分页控件赋值
        ps.CurrentPageIndex = curpage - 1;
        alllog.DataSource = ps;
        alllog.DataBind();
        pagelist.Text = Common.page.showpagelist("sysLog.aspx", ps.PageCount, curpage, 3);
    }
    protected void delall_Click(object sender, EventArgs e)
    {
        // When several checkboxes named delid are checked, ASP.NET posts their values as one
        // comma-separated string, and that string is passed whole to Log.isDel.
        if (Request.Form["delid"] == null)
        {
            Common.js.alerthistory("请至少选者一个需要删除的对象！");
        }
        if (BLL.Log.isDel(Request.Form["delid"]))
        {
            Z_BLL.Log.insertLog("批量删除系统日志", 1);
            Common.js.alertUrl("批量删除成功！\\n\\n系统自动保存最近三天日志。", "sysLog.aspx");
        }
        else
        {
            Z_BLL.Log.insertLog("删除系统日志失败！", 2);
            Common.js.alerthistory("删除失败！\\n\\n系统会自动保存最近三天日志！");
        }
    }
}
