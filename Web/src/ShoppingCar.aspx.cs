/*
 * Shopping cart page backed by a DataTable kept in Session["ShoppingCar"]. An Action=Order request
 * first adds the product given by PID. bind() then totals the cart, shows it five rows per page
 * and sets the pager buttons. The edit, update and delete handlers change the session table and
 * call bind() again. Submitting hides the edit columns and shows the order form, and Button6 sends
 * the details and the cart table to Z_BLL.Shop.insertForm, clearing the session on success.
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
using Z_Model;
using Z_BLL;

public partial class ShoppingCar : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {

        if (!IsPostBack)
        {
            //如果是订购进入直接插入到购物车中
            if (Request.QueryString["Action"] == "Order")
            {
                int pId = Z_Common.Inc.Cint32(Request.QueryString["PID"]);
                // If insertShopCar returns false, no message is shown and the cart is bound as it
                // stands.
                if (Z_BLL.Shop.insertShopCar(pId) == true)
                    js.alertUrl("你选择的产品已放入购物车", "ShoppingCar.aspx");
            }
            bind();
        }
    }

    /// <summary>
    /// Every handler ends here, so the total and the button states are recomputed from the session
    /// table after each change.
    /// </summary>
    public void bind()
    {
        // Response.End stops the request, so a missing or empty cart never reaches the cast or the
        // grid and the window-closing alert is all the browser gets.
        if (Session["ShoppingCar"] == null)
        {
            Response.Write("<script language=\"JavaScript\">alert('你还没有订购任何商品，请先订购商品!');window.close()</script>");
            Response.End();
        }
        DataTable dt = (DataTable)Session["ShoppingCar"];
        if (dt.Rows.Count == 0)
        {
            Response.Write("<script language=\"JavaScript\">alert('你还没有订购任何商品，请先订购商品!');window.close()</script>");
            Response.End();
        }
        double TotalPrice = 0;
        for (int i = 0; i < dt.Rows.Count; i++)
        {
            // Total is read through its string form, so each row must hold a parseable number,
            // e.g. rows of 20 and 15.5 show 35.5.
            TotalPrice = TotalPrice + Double.Parse(dt.Rows[i]["Total"].ToString());
        }
        Label1.Text = TotalPrice.ToString();

        GridView1.DataSource = dt;
        GridView1.AllowPaging = true;
        GridView1.PageSize = 5;
        GridView1.DataBind();
        // Button2 and Button3 are disabled on the first page and Button4 and Button5 on the last,
        // so with a single page all four are off.
        if (GridView1.PageIndex == 0)
        {
            Button2.Enabled = false;
            Button3.Enabled = false;
        }
        else
        {
            Button2.Enabled = true;
            Button3.Enabled = true;
        }
        if (GridView1.PageIndex == GridView1.PageCount - 1)
        {
            Button4.Enabled = false;
            Button5.Enabled = false;
        }
        else
        {
            Button4.Enabled = true;
            Button5.Enabled = true;
        }
    }
    #region 点击事件
    /// <summary>
    /// Shared by the pager buttons: the CommandArgument picks the move, and bind() rebinds at the
    /// new index.
    /// </summary>
    protected void Button2_Click(object sender, EventArgs e)
    {
        switch (((Button)sender).CommandArgument)
        {
            case "first": GridView1.PageIndex = 0; break;
            case "pre": GridView1.PageIndex = GridView1.PageIndex - 1; break;
            case "next": GridView1.PageIndex = GridView1.PageIndex + 1; break;
            case "last": GridView1.PageIndex = GridView1.PageCount - 1; break;
        }
        bind();
    }
    protected void GridView1_RowEditing(object sender, GridViewEditEventArgs e)
    {
        //把那一列指定为编辑列
        GridView1.EditIndex = e.NewEditIndex;
        bind();
    }

    //删除
    protected void GridView1_RowDeleting(object sender, GridViewDeleteEventArgs e)
    {
        // e.RowIndex counts within the shown page, so the table row is offset by the earlier
        // pages, e.g. page index 1 with 5 rows per page and row 3 gives table row 8.
        int rowIndex = GridView1.PageIndex * GridView1.PageSize + e.RowIndex;
        DataTable dt = (DataTable)Session["ShoppingCar"];
        dt.Rows[rowIndex].Delete();
        Session["ShoppingCar"] = dt;
        bind();
    }
    //更改订购数量
    protected void GridView1_RowUpdating(object sender, GridViewUpdateEventArgs e)
    {
        //获取选中行的索引值
        int rowIndex = GridView1.PageIndex * GridView1.PageSize + e.RowIndex;
        //获取数据
        DataTable dt = (DataTable)Session["ShoppingCar"];
        //获取编辑框
        TextBox boxNum = (TextBox)GridView1.Rows[e.RowIndex].Cells[3].Controls[0];
        //进行数据类型判断，是否输入非法！
        if (Inc.IsInteger(boxNum.Text) == false || boxNum.Text == "0")
            js.alerthistory("请输入正整数,且订购数量不能为0");
        // The row index uses the same page offset as in deleting, and cell 3 of the edited row
        // holds the quantity box. Total is recomputed from the new quantity and the stored unit
        // price, e.g. 3 at 12.5 gives 37.5, and the casts need PNum stored as int and PPrice as
        // double.
        dt.Rows[rowIndex]["PNum"] = int.Parse(boxNum.Text);  //输入的值修改数据
        dt.Rows[rowIndex]["Total"] = (int)dt.Rows[rowIndex]["PNum"] * (double)dt.Rows[rowIndex]["PPrice"];
        Session["ShoppingCar"] = dt;
        //更新操作
        GridView1.EditIndex = -1;
        bind();
    }
    protected void GridView1_RowCancelingEdit(object sender, GridViewCancelEditEventArgs e)
    {
        //取消编辑
        GridView1.EditIndex = -1;
        // Leaving edit mode and rebinding restores the read-only row.
        bind();
    }
    protected void Button1_Click(object sender, EventArgs e)
    {
        //取消最后两列编辑按钮
        GridView1.Columns[5].Visible = false;
        GridView1.Columns[6].Visible = false;
        // Replaces the submit button with Button6 and shows the form panel. Nothing is saved until
        // Button6 is clicked.
        Button1.Visible = false;
        Label2.Text = "你已选择提交订单，请仔细填写下面表格。";
        Button6.Visible = true;
        Panel1.Visible = true;
    }
    protected void Button6_Click(object sender, EventArgs e)
    {
        Z_Model.Shop sModel = new Z_Model.Shop();
        sModel.Address = address.Text.Trim();
        sModel.AddTime = DateTime.Now;
        sModel.Email = email.Text.Trim();
        sModel.IP = Inc.GetRealIP();
        sModel.Other = other.Text.Trim();
        sModel.Phone = phone.Text.Trim();
        sModel.Tel = tel.Text.Trim();
        // The order total is taken from Label1, the value bind() last computed, not summed again
        // from the table.
        sModel.Total = double.Parse(Label1.Text.Trim());
        sModel.UserName = username.Text.Trim();
        sModel.Way = way.Text.Trim();
        sModel.ZIP = zip.Text.Trim();
        // Only the value returned by Inc.SHA1 for the trimmed input is kept, not the typed text.
        sModel.PassWord = Inc.SHA1(TextBox1.Text.Trim());
        //判断各项是否为空
        bool isErr = false;
        string ErrStr = "";
        // Every check runs, so all blank fields are reported together. Other, Way and the password
        // are not required.
        if (sModel.Address == string.Empty)
        {
            isErr = true;
            ErrStr = ErrStr + "<li>收货地址不能为空</li>";
        }
        if (sModel.Email == string.Empty)
        {
            isErr = true;
            ErrStr = ErrStr + "<li>收货人邮箱不能为空</li>";
        }
        if (sModel.Tel == string.Empty)
        {
            isErr = true;
            ErrStr = ErrStr + "<li>收货人电话不能为空</li>";
        }
        if (sModel.Phone == string.Empty)
        {
            isErr = true;
            ErrStr = ErrStr + "<li>收货人移动电话不能为空</li>";
        }
        if (sModel.ZIP == string.Empty)
        {
            isErr = true;
            ErrStr = ErrStr + "<li>收货地址邮编不能为空</li>";
        }
        if (sModel.UserName == string.Empty)
        {
            isErr = true;
            ErrStr = ErrStr + "<li>收货人姓名不能为空</li>";
        }
        if (isErr == true)
            page.ShowErr("你在提交订单时发生了以下错误", ErrStr);
        else
        {
            // The cart table goes to insertForm together with the order header. Clearing the
            // session afterwards means the next visit shows the empty-cart alert.
            if (Z_BLL.Shop.insertForm(sModel, (DataTable)Session["ShoppingCar"]) == true)
            {

                Session["ShoppingCar"] = null;//清除session

                Response.Write("<script language=\"JavaScript\">alert('你已成功提交该订单，请等待管理员确认!');window.close()</script>");
                Response.End();
            }
            else
                js.alerthistory("订单提交错误，如有疑问请联系管理员");
        }
    }
    #endregion
}
