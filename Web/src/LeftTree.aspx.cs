/*
 * Builds the admin side menu. On first load it reads all channels, keeps those whose type is not
 * 0, and binds them to a repeater. For each bound row, the ItemDataBound handler reads the
 * channel's fields. If the channel is marked for display, it fills the row's labels with the
 * channel name and an HTML block of table rows. The rows link to the pages that add, manage,
 * classify, recycle or template that channel's items. Every link carries the channel id as
 * ChannelID and opens in the target named "right".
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
public partial class Admin_LeftTree : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            // The filter " [type]<>0" keeps only channels with a non-zero type. The remaining
            // TableSearch arguments are passed as shown.
            DataTable dt = Z_BLL.Channel.allchannel();
            dt = Inc.TableSearch(dt, " [type]<>0", 0, "");//获取系统功能频道
            lefttree.DataSource = dt.DefaultView;
            lefttree.DataBind();
        }
    }
    /// <summary>
    /// Header, footer and separator items carry no data item, so only Item and AlternatingItem rows
    /// are processed.
    /// </summary>
    protected void lefttree_ItemDataBound(object source, RepeaterItemEventArgs e)
    {
        if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
        {
            string temp = "";
            // These direct casts need the columns to hold exactly int, string and bool values. A
            // DBNull or a different numeric type throws InvalidCastException.
            int channelid = (int)DataBinder.Eval(e.Item.DataItem, "channelid");
            string channelName = (string)DataBinder.Eval(e.Item.DataItem, "channelname");
            string ItemName = (string)DataBinder.Eval(e.Item.DataItem, "itemname");
            Boolean showclass = (Boolean)DataBinder.Eval(e.Item.DataItem, "showclass");
            Boolean display = (Boolean)DataBinder.Eval(e.Item.DataItem, "display");
            // A channel with display false has its whole repeater item hidden rather than rendered
            // empty.
            if (display)
            {
                // Type 1 gets add, manage, optional class management, recycle bin and template
                // links. Type 2 gets an optional add link, then manage and template links. Type 3
                // mirrors type 1 with product pages. Any other type leaves temp empty, so only the
                // channel name shows.
                switch ((int)DataBinder.Eval(e.Item.DataItem, "type"))
                {
                    case 1://新闻系统
                        temp += "<tr>";
                        temp += "<td class=\"menubg1\" onMouseover=\"this.className='menubg2'\" onMouseout=\"this.className='menubg1'\"><a href=\"news/newsadd.aspx?ChannelID=" + channelid + "\" target=\"right\">" + ItemName + "　　添加</a></td>";
                        temp += "</tr>";

                        temp += "<tr>";
                        temp += "<td class=\"menubg1\" onMouseover=\"this.className='menubg2'\" onMouseout=\"this.className='menubg1'\"><a href=\"news/newsManage.aspx?ChannelID=" + channelid + "\" target=\"right\">" + ItemName + "　　管理</a></td>";
                        temp += "</tr>";
                        if (showclass)
                        {
                            temp += "<tr>";
                            // TypeID repeats the channel type, 1 here, so systemClass.aspx knows
                            // which system the classes belong to.
                            temp += "<td class=\"menubg1\" onMouseover=\"this.className='menubg2'\" onMouseout=\"this.className='menubg1'\"><a href=\"class/systemClass.aspx?ChannelID=" + channelid + "&TypeID=1\" target=\"right\">" + ItemName + "分类管理</a></td>";
                            temp += "</tr>";
                        }
                        temp += "<tr>";
                        temp += "<td class=\"menubg1\" onMouseover=\"this.className='menubg2'\" onMouseout=\"this.className='menubg1'\"><a href=\"news/Recycle.aspx?ChannelID=" + channelid + "\" target=\"right\">" + ItemName + "回 收 站</a></td>";
                        temp += "</tr>";
                        temp += "<tr>";
                        temp += "<td class=\"menubg1\" onMouseover=\"this.className='menubg2'\" onMouseout=\"this.className='menubg1'\"><a href=\"Template/Template.aspx?ChannelID=" + channelid + "\" target=\"right\">" + ItemName + "模板管理</a></td>";
                        temp += "</tr>";
                        break;
                    case 2://单篇词条
                        // For type 2, showclass controls the add link, not a class management link
                        // as it does for types 1 and 3.
                        if (showclass)
                        {
                            temp += "<tr>";
                            temp += "<td class=\"menubg1\" onMouseover=\"this.className='menubg2'\" onMouseout=\"this.className='menubg1'\"><a href=\"Simple/Simple.aspx?Action=ADD&ChannelID=" + channelid + "\" target=\"right\">" + ItemName + "添加</a></td>";
                            temp += "</tr>";
                        }                  

                        temp += "<tr>";
                        temp += "<td class=\"menubg1\" onMouseover=\"this.className='menubg2'\" onMouseout=\"this.className='menubg1'\"><a href=\"Simple/Simple.aspx?ChannelID=" + channelid + "\" target=\"right\">" + ItemName + "管理</a></td>";
                        temp += "</tr>";
                        temp += "<tr>";
                        temp += "<td class=\"menubg1\" onMouseover=\"this.className='menubg2'\" onMouseout=\"this.className='menubg1'\"><a href=\"Template/Template.aspx?ChannelID=" + channelid + "\" target=\"right\">" + ItemName + "模板管理</a></td>";
                        temp += "</tr>";

                        break;
                    case 3://产品系统
                        temp += "<tr>";
                        temp += "<td class=\"menubg1\" onMouseover=\"this.className='menubg2'\" onMouseout=\"this.className='menubg1'\"><a href=\"Product/ProductADD.aspx?ChannelID=" + channelid + "\" target=\"right\">" + ItemName + "　　添加</a></td>";
                        temp += "</tr>";
                        temp += "<tr>";
                        temp += "<td class=\"menubg1\" onMouseover=\"this.className='menubg2'\" onMouseout=\"this.className='menubg1'\"><a href=\"Product/ProductManage.aspx?ChannelID=" + channelid + "\" target=\"right\">" + ItemName + "　　管理</a></td>";
                        temp += "</tr>";
                        if (showclass)
                        {
                            temp += "<tr>";
                            temp += "<td class=\"menubg1\" onMouseover=\"this.className='menubg2'\" onMouseout=\"this.className='menubg1'\"><a href=\"class/systemClass.aspx?ChannelID=" + channelid + "&TypeID=3\" target=\"right\">" + ItemName + "分类管理</a></td>";
                            temp += "</tr>";
                        }
                        temp += "<tr>";
                        temp += "<td class=\"menubg1\" onMouseover=\"this.className='menubg2'\" onMouseout=\"this.className='menubg1'\"><a href=\"Product/ProductRecycle.aspx?ChannelID=" + channelid + "\" target=\"right\">" + ItemName + "回 收 站</a></td>";
                        temp += "</tr>";
                        temp += "<tr>";
                        temp += "<td class=\"menubg1\" onMouseover=\"this.className='menubg2'\" onMouseout=\"this.className='menubg1'\"><a href=\"Template/Template.aspx?ChannelID=" + channelid + "\" target=\"right\">" + ItemName + "模板管理</a></td>";
                        temp += "</tr>";
                        break;
                }

                // The item template must contain Labels with the ids "eContent" and "channelname".
                // A missing one makes FindControl return null, and the assignment below throws.
                System.Web.UI.WebControls.Label eContent = (System.Web.UI.WebControls.Label)e.Item.FindControl("eContent");
                System.Web.UI.WebControls.Label eChannelName = (System.Web.UI.WebControls.Label)e.Item.FindControl("channelname");
                eChannelName.Text = channelName;
                // A Label renders its Text without encoding, so the built string appears as real
                // table rows and links.
                eContent.Text = temp;
            }
            else
            {
                e.Item.Visible = false;
            }

        }
    }
}
