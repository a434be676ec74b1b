<%@ Page Language="C#" AutoEventWireup="true" Inherits="Admin_Product_ProductRecycle" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>产品回收站</title>
    <link href="../css/admin.css" rel="stylesheet" type="text/css" />
</head>
<body>
    <form id="form1" runat="server">
    <table width="98%" cellspacing="1" align="center">
        <tr><td class="title" colspan="5">产品回收站</td></tr>
    </table>
        <asp:DataList ID="ProductList" runat="server" Width="98%" HorizontalAlign="Center" OnItemDataBound="ProductList_dataBind" OnItemCommand="ProductList_ItemCommand">
            <HeaderTemplate><table width="100%" cellspacing="0"><tr><td class="td" width="5%">选</td><td class="td" width="35%">产品名称</td><td class="td" width="20%">分类</td><td class="td" width="20%">添加时间</td><td class="td" width="20%">操作</td></tr></table></HeaderTemplate>
            <ItemTemplate>
                <table width="100%" cellspacing="0"><tr>
                    <td class="td" width="5%"><input type="checkbox" name="delid" value="<%# Eval("ProductID") %>" /></td>
                    <td class="td" width="35%"><%# Eval("ProductName") %></td>
                    <td class="td" width="20%"><asp:Label ID="eClassName" runat="server"></asp:Label></td>
                    <td class="td" width="20%"><%# Eval("AddTime") %></td>
                    <td class="td" width="20%">
                        <asp:LinkButton ID="LinkButton1" runat="server" CommandName="查看" CommandArgument='<%# Eval("ProductID") %>'>查看</asp:LinkButton>
                        <asp:LinkButton ID="LinkButton2" runat="server" CommandName="编辑" CommandArgument='<%# Eval("ProductID") %>'>编辑</asp:LinkButton>
                        <asp:LinkButton ID="LinkButton3" runat="server" CommandName="彻底删除" CommandArgument='<%# Eval("ProductID") %>'>彻底删除</asp:LinkButton>
                    </td>
                </tr></table>
            </ItemTemplate>
        </asp:DataList>
    <table width="98%" cellspacing="1" align="center">
        <tr><td class="td" colspan="5"><asp:Label ID="pagelist" runat="server"></asp:Label></td></tr>
        <tr><td class="td" colspan="5">
            <asp:Button ID="Button5" runat="server" Text="还原所选" OnClick="Button5_Click" />
            <asp:Button ID="Button4" runat="server" Text="彻底删除所选" OnClick="Button4_Click" OnClientClick="return confirm('确定要彻底删除选中的产品信息吗？一旦删除将不能恢复！');" /></td></tr>
    </table>
    </form>
</body>
</html>
