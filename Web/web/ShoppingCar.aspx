<%@ Page Language="C#" AutoEventWireup="true" Inherits="ShoppingCar" %>
<!DOCTYPE html>
<html>
<head>
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>购物车</title>
    <style type="text/css">body,table{font-size:12px}th{background:#d6e4f1}td{padding:3px}</style>
</head>
<body>
    <form id="form1" runat="server">
    <h3>我的购物车</h3>
    <asp:Label ID="Label2" runat="server" ForeColor="Red"></asp:Label>
    <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" Width="600px" OnRowEditing="GridView1_RowEditing" OnRowUpdating="GridView1_RowUpdating" OnRowCancelingEdit="GridView1_RowCancelingEdit" OnRowDeleting="GridView1_RowDeleting">
        <PagerSettings Visible="false" />
        <Columns>
            <asp:BoundField DataField="PID" HeaderText="编号" ReadOnly="true" />
            <asp:BoundField DataField="PName" HeaderText="产品名称" ReadOnly="true" />
            <asp:BoundField DataField="PPrice" HeaderText="单价" ReadOnly="true" />
            <asp:BoundField DataField="PNum" HeaderText="数量" />
            <asp:BoundField DataField="Total" HeaderText="小计" ReadOnly="true" />
            <asp:CommandField ShowEditButton="true" EditText="修改数量" UpdateText="确定" CancelText="取消" />
            <asp:CommandField ShowDeleteButton="true" DeleteText="删除" />
        </Columns>
    </asp:GridView>
    <p>
        <asp:Button ID="Button2" runat="server" Text="首页" CommandArgument="first" OnClick="Button2_Click" />
        <asp:Button ID="Button3" runat="server" Text="上一页" CommandArgument="pre" OnClick="Button2_Click" />
        <asp:Button ID="Button4" runat="server" Text="下一页" CommandArgument="next" OnClick="Button2_Click" />
        <asp:Button ID="Button5" runat="server" Text="尾页" CommandArgument="last" OnClick="Button2_Click" />
    </p>
    <p>总金额：<asp:Label ID="Label1" runat="server"></asp:Label> 元　<asp:Button ID="Button1" runat="server" Text="提交订单" OnClick="Button1_Click" /></p>
    <asp:Panel ID="Panel1" runat="server" Visible="false">
        <table>
            <tr><td>收货人姓名：</td><td><asp:TextBox ID="username" runat="server"></asp:TextBox> *</td></tr>
            <tr><td>订单密码：</td><td><asp:TextBox ID="TextBox1" runat="server" TextMode="Password"></asp:TextBox> 查询订单时使用</td></tr>
            <tr><td>固定电话：</td><td><asp:TextBox ID="tel" runat="server"></asp:TextBox> *</td></tr>
            <tr><td>移动电话：</td><td><asp:TextBox ID="phone" runat="server"></asp:TextBox> *</td></tr>
            <tr><td>电子邮箱：</td><td><asp:TextBox ID="email" runat="server"></asp:TextBox> *</td></tr>
            <tr><td>邮政编码：</td><td><asp:TextBox ID="zip" runat="server"></asp:TextBox> *</td></tr>
            <tr><td>收货地址：</td><td><asp:TextBox ID="address" runat="server" Width="300px"></asp:TextBox> *</td></tr>
            <tr><td>送货方式：</td><td><asp:DropDownList ID="way" runat="server">
                <asp:ListItem>送货上门</asp:ListItem>
                <asp:ListItem>邮政邮寄</asp:ListItem>
                <asp:ListItem>快递</asp:ListItem>
            </asp:DropDownList></td></tr>
            <tr><td>备注：</td><td><asp:TextBox ID="other" runat="server" TextMode="MultiLine" Rows="4" Width="300px"></asp:TextBox></td></tr>
        </table>
    </asp:Panel>
    <asp:Button ID="Button6" runat="server" Text="确认提交" Visible="false" OnClick="Button6_Click" />
    </form>
</body>
</html>
