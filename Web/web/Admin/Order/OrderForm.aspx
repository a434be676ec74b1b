<%@ Page Language="C#" AutoEventWireup="true" Inherits="Admin_Order_OrderForm" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>订单管理</title>
    <link href="../css/admin.css" rel="stylesheet" type="text/css" />
    <script type="text/javascript">function showOrder(id) { var e = document.getElementById('order' + id); e.style.display = e.style.display == 'none' ? '' : 'none'; }</script>
</head>
<body>
    <form id="form1" runat="server">
    <table width="98%" cellspacing="1" align="center">
        <tr><td class="title"><asp:Label ID="eTitle" runat="server"></asp:Label>　<a href="OrderForm.aspx?State=0" style="color:#fff">新订单</a>　<a href="OrderForm.aspx?State=1" style="color:#fff">已处理订单</a></td></tr>
    </table>
    <asp:DataList ID="CartList" runat="server" Width="98%" HorizontalAlign="Center" OnItemCommand="CartList_ItemCommand">
        <HeaderTemplate><table width="100%" cellspacing="0"><tr><td class="td" width="5%">选</td><td class="td" width="10%">订单号</td><td class="td" width="20%">收货人</td><td class="td" width="15%">金额</td><td class="td" width="20%">下单时间</td><td class="td" width="10%">状态</td><td class="td" width="20%">操作</td></tr></table></HeaderTemplate>
        <ItemTemplate>
            <table width="100%" cellspacing="0"><tr>
                <td class="td" width="5%"><input type="checkbox" name="delid" value="<%# Eval("OrderID") %>" /></td>
                <td class="td" width="10%"><%# Eval("OrderID") %></td>
                <td class="td" width="20%"><%# Eval("UserName") %></td>
                <td class="td" width="15%"><%# Eval("Total") %></td>
                <td class="td" width="20%"><%# Eval("AddTime") %></td>
                <td class="td" width="10%"><%# Eval("State").ToString() == "1" ? "已处理" : "未处理" %></td>
                <td class="td" width="20%"><a href="javascript:showOrder(<%# Eval("OrderID") %>)">查看</a>
                    <asp:LinkButton ID="LinkButton1" runat="server" CommandName="删除" CommandArgument='<%# Eval("OrderID") %>' OnClientClick="return confirm('确定要删除该订单吗？');">删除</asp:LinkButton></td>
            </tr>
            <tr id="order<%# Eval("OrderID") %>" style="display:none"><td colspan="7" class="td">
                电话：<%# Eval("Tel") %>　手机：<%# Eval("Phone") %>　邮箱：<%# Eval("Email") %>　邮编：<%# Eval("ZIP") %><br />
                地址：<%# Eval("Address") %>　送货方式：<%# Eval("Way") %>　IP：<%# Eval("IP") %><br />
                说明：<%# Eval("Other") %><br />
                处理人：<%# Eval("StateUserName") %>　处理时间：<%# Eval("StateTime") %>　处理说明：<%# Eval("StateContent") %>
                <table width="100%" cellspacing="1">
                    <tr><td class="menubg2">产品</td><td class="menubg2">单价</td><td class="menubg2">数量</td><td class="menubg2">小计</td></tr>
                    <asp:Repeater ID="ItemList" runat="server" DataSource='<%# Z_BLL.Shop.allCartItem(Convert.ToInt32(Eval("OrderID"))) %>'>
                        <ItemTemplate><tr><td><%# Eval("PName") %></td><td><%# Eval("PPrice") %></td><td><%# Eval("PNumber") %></td><td><%# Eval("Total") %></td></tr></ItemTemplate>
                    </asp:Repeater>
                </table>
            </td></tr></table>
        </ItemTemplate>
    </asp:DataList>
    <table width="98%" cellspacing="1" align="center">
        <tr><td class="td"><asp:Label ID="pagelist" runat="server"></asp:Label></td></tr>
        <tr><td class="td">
            <asp:Button ID="Button2" runat="server" Text="设为已处理" OnClick="Button2_Click" />
            <asp:Button ID="Button3" runat="server" Text="设为未处理" OnClick="Button3_Click" />
            <asp:Button ID="Button4" runat="server" Text="删除所选" OnClick="Button4_Click" OnClientClick="return confirm('确定要删除选中的订单吗？');" /></td></tr>
    </table>
    </form>
</body>
</html>
