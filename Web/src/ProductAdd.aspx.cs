/*
 * Add and edit form for one product in a channel. Page_Load checks the login and the channel, then
 * fills either an empty form with a generated product number and the current time, or, for
 * Action=Edit, the product loaded by the id query value. Button1_Click validates the fields,
 * builds a Z_Model.Product and inserts or edits it according to Button1's CommandName. The edit
 * branch reads id from the query string again, which the postback URL still carries.
 */
using System;
    using System.Web;
    using System.Web.UI;
    using FredCK.FCKeditorV2;
    using System.Web.UI.WebControls;
    using Z_Common;
public partial class Admin_Product_ProductAdd : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        //检测用户是否登陆
        Z_BLL.Admin.islogin(1);
        if (!this.IsPostBack)
        {
            //移除该文件所有Cache
            Z_Common.Inc.nocache();
            //检测该频道是否存在
            if (!Z_BLL.Channel.CheckChannel(ChannelID,3)) Z_Common.page.ShowErr("你在访问新闻系统出现了以下错误", "<li>该频道不存在</li><li>你输入了错误的频道ID</li><li>请不要手动修改各项参数</li>");
            // Any Action other than exactly "Edit", including none, shows the add form.
            string Action = Request.QueryString["Action"];
            switch (Action)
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
    //出错信息
    protected bool isErr = false;
    protected string ErrContent = "";

    /// <summary>
    /// Although declared after Page_Load, this initializer runs at construction, so ChannelID is
    /// set before Page_Load uses it.
    /// </summary>
    public int ChannelID = Z_Common.Inc.Cint32(HttpContext.Current.Request.QueryString["ChannelID"]);
    //添加产品
    protected void add()
    {
        eTitle.Text = "添加产品";
        // The placeholder's empty value is added before the categories, so if no class is chosen,
        // Button1_Click's empty classid check catches it.
        classid.Items.Add(new ListItem("请选者所属分类", ""));
        Z_BLL.SystemClass.GetCategories(classid,0,ChannelID);
        // The default number is 14 digits running from year to second, so two adds within the same
        // second get the same value.
        productno.Text = DateTime.Now.ToString("yyyyMMddHHmmss");
        // The time is written in the server culture's format, and Button1_Click parses it back
        // with Convert.ToDateTime under the same culture.
        addtime.Text = DateTime.Now.ToString();
    }
    //修改产品
    protected void Edit()
    {
        int id = Z_Common.Inc.Cint32(Request.QueryString["id"]);
        // A missing or zero id gets an error page.
        if (id == 0)
            Z_Common.page.ShowErr("你在修改文章的时候出现了以下错误", "<li>参数错误</li><li>请不要手动修改各项参数</li>");
        System.Data.DataRow SRow=Z_BLL.Product.oneProduct(id);
        if (SRow == null)
            Z_Common.page.ShowErr("你在修改产品的时候出现了以下错误", "<li>该产品可能已被彻底删除</li><li>参数错误,请不要手动修改各项参数</li>");
        eTitle.Text = "修改新闻";
        Z_BLL.SystemClass.GetCategories(classid,0,ChannelID);
        // Unlike add, no placeholder item is added, so the stored classid must match one of the
        // loaded categories.
        classid.SelectedValue = SRow["classid"].ToString();
        productname.Text = Server.HtmlDecode(SRow["productname"].ToString());
        intro.Text = Server.HtmlDecode(SRow["intro"].ToString());
        addtime.Text = SRow["addtime"].ToString();
        // These casts need non-null boolean columns; DBNull throws InvalidCastException.
        isChecked.Checked = (bool)SRow["isChecked"];
        elite.Checked = (bool)SRow["elite"];
        isindex.Checked = (bool)SRow["isIndex"];
        ontop.Checked = (bool)SRow["onTop"];
        productno.Text = Server.HtmlDecode(SRow["productno"].ToString());
        keywords.Text = Server.HtmlDecode(SRow["keywords"].ToString());
        price.Text = SRow["price"].ToString();
        units.Text = Server.HtmlDecode(SRow["units"].ToString());
        db1.Text = Server.HtmlDecode(SRow["db1"].ToString());
        db2.Text = Server.HtmlDecode(SRow["db2"].ToString());
        db3.Text = Server.HtmlDecode(SRow["db3"].ToString());
        ImgUpload1.oldfilePath = Server.HtmlDecode(SRow["defaultpicurl"].ToString());
        // content is put into the editor as stored, without HtmlDecode, and Button1_Click saves it
        // only trimmed, without Htmls.
        content.Value = SRow["content"].ToString();
        Button1.Text = " 修　　改 ";
        // This value selects the edit branch in Button1_Click.
        Button1.CommandName = "修改";
    }

    protected void Button2_Click(object sender, EventArgs e)
    {
        Response.Redirect("ProductManage.aspx?ChannelID="+ChannelID);
        Response.End();
    }
    protected void Button1_Click(object sender, EventArgs e)
    {
        #region 表单验证
        // Each failed check adds a list item, so all problems are reported in one error page.
        if (productname.Text.Trim() == string.Empty)
        {
            isErr = true;
            ErrContent += "<li>你还没有输入产品名称</li>";
        }
        if (addtime.Text == string.Empty)
        {
            isErr = true;
            ErrContent += "<li>产品添加时间不能为空!</li>";
        }

        if (content.Value == string.Empty)
        {
            isErr = true;
            ErrContent += "<li>你没有输入产品详细内容，请返回重新输入</li>";
        }

        if (classid.Text.Trim() == string.Empty)
        {
            isErr = true;
            ErrContent += "<li>请选者产品所属分类</li>";
        }
        int iPrice;
        // Price is optional: empty is stored as 0, "12" passes, and "12.5" or "abc" are rejected.
        if (price.Text != string.Empty && !int.TryParse(price.Text, out iPrice))
        {
            isErr = true;
            ErrContent += "<li>产品价格必须为整数，请输入数字，不要包含小数点等符号</li>";
        }
        
        if (isErr)
            Z_Common.page.ShowErr("你在添加产品时出现了以下错误", ErrContent);
        #endregion
        #region 添加产品
        //添加产品


        Z_Model.Product objProduct = new Z_Model.Product();
        // Only emptiness was checked, so addtime text that is not a valid date makes
        // Convert.ToDateTime throw.
        objProduct.addtime = Convert.ToDateTime(addtime.Text);
        objProduct.channelid = ChannelID;
        // classid.Text is the selected item's value, which the check above required to be
        // non-empty.
        objProduct.classid = Convert.ToInt32(classid.Text);
        objProduct.content = content.Value.Trim();
        objProduct.db1 = Z_Common.Inc.Htmls(db1.Text);
        objProduct.db2 = Z_Common.Inc.Htmls(db2.Text);
        objProduct.db3 = Z_Common.Inc.Htmls(db3.Text);

        TextBox txtPicUrl = (TextBox)ImgUpload1.FindControl("PicUrl");
        objProduct.defaultpicurl = Z_Common.Inc.Htmls(txtPicUrl.Text);
        objProduct.elite = elite.Checked;
        objProduct.intro = Z_Common.Inc.Htmls(intro.Text);
        objProduct.ischecked = isChecked.Checked;
        objProduct.isindex = isindex.Checked;
        objProduct.keywords = Z_Common.Inc.Htmls(keywords.Text);
        objProduct.ontop = ontop.Checked;
        if (price.Text == string.Empty)
        {
            objProduct.price = 0;
        }
        else
        {
            objProduct.price = Convert.ToInt32(price.Text);
        }
        objProduct.productname = Z_Common.Inc.Htmls(productname.Text);
        objProduct.productno = Z_Common.Inc.Htmls(productno.Text);
        objProduct.units = Z_Common.Inc.Htmls(units.Text);
        objProduct.username = Z_Common.Inc.LoginAdminUserName();
        if (Button1.CommandName == "添加")
        {
            if (Z_BLL.Product.insert(objProduct))
            {
                Z_BLL.Log.insertLog("成功添加了产品" + objProduct.productname, 1);
                Z_Common.page.ShowRight("产品添加成功", "<li>你添加的产品" + objProduct.productname + "添加成功</li>", "ProductManage.aspx?ChannelID="+ChannelID);
            } 
            else
            {
                Z_BLL.Log.insertLog("添加产品" + objProduct.productname + "失败", 2);
                Z_Common.page.ShowErr("你在添加产品的时候出现了以下错误", "<li>请检查各项内容是否填写完整</li><li>仍有问题请联系管理员</li>");
            }               
        }
        if (Button1.CommandName == "修改")
        {
            // The id comes from the query string of the edit URL, which the form posts back to,
            // not from a hidden field.
            int id = Z_Common.Inc.Cint32(Request.QueryString["id"]);
            if (id == 0)
            {
                Z_BLL.Log.insertLog("修改产品参数出错", 2);
                Z_Common.page.ShowErr("你在修改产品的时候出现了以下错误", "<li>参数错误</li><li>请不要手动修改各项参数</li>");
            }
            if (Z_BLL.Product.edit(objProduct,id))
            {
                Z_BLL.Log.insertLog("修改产品 "+objProduct.productname +" 成功",1);
                Z_Common.page.ShowRight("产品修改成功", "<li>产品" + objProduct.productname + "修改成功</li>", "ProductManage.aspx?ChannelID="+ChannelID);
            }
            else
            {
                Z_BLL.Log.insertLog("修改产品失败,未知错误", 2);
                Z_Common.page.ShowErr("你在修改产品的时候出现了以下错误", "<li>请检查各项内容是否填写完整</li><li>仍有问题请联系管理员</li>");
            }
        }
        #endregion
    }
}
