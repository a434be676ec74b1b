/*
 * Single-page content view that picks the page to show from ID, or takes the first one in
 * ChannelID when ID is 0, then writes the output of Template.SimpleContent.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Z_Common;
using Z_BLL;
using Z_Model;
using Z_Publish;

public partial class Simple1 : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            // A missing, non-numeric or zero ID means the first single page of the channel is shown instead.
            int SimpleID = Z_Common.Inc.Cint32(Request.QueryString["ID"]);

            if (SimpleID == 0)
            {
                int ChannelID = Z_Common.Inc.Cint32(Request.QueryString["ChannelID"]);
                // ChannelID also becomes 0 through Cint32 when missing or invalid; a null row
                // shows an error and leaves SimpleID at 0.
                DataRow dr = Z_BLL.Simple.firstSimple(ChannelID);
                if (dr == null)
                    page.ShowErr("浏览单页图文信息出错", "<li>不存在该单页图文信息</li><li>请不要手动修改单页图文参数</li>");
                else
                    SimpleID = Convert.ToInt32(dr["SimpleID"]);
            }


            Z_Publish.Template template = new Z_Publish.Template();
            Response.Write(template.SimpleContent(SimpleID));
        }

    }
}
