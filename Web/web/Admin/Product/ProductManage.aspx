<%@ Page Language="C#" AutoEventWireup="true" Inherits="Admin_Product_ProductManage" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>产品管理</title>
    <link href="../css/admin.css" rel="stylesheet" type="text/css" />
</head>
<body>
    <form id="form1" runat="server">
    <table width="98%" cellspacing="1" align="center">
        <tr><td class="title" colspan="7"><asp:Label ID="eTitle" runat="server"></asp:Label>　<a href="ProductAdd.aspx?ChannelID=<%=ChannelID %>" style="color:#fff">添加产品</a></td></tr>
    </table>
        <asp:DataList ID="ProductList" runat="server" Width="98%" HorizontalAlign="Center" OnItemDataBound="ProductList_dataBind" OnItemCommand="ProductList_ItemCommand">
            <HeaderTemplate><table width="100%" cellspacing="0"><tr><td class="td" width="5%">选</td><td class="td" width="30%">产品名称</td><td class="td" width="15%">分类</td><td class="td" width="10%">价格</td><td class="td" width="15%">添加时间</td><td class="td" width="5%">点击</td><td class="td" width="20%">操作</td></tr></table></HeaderTemplate>
            <ItemTemplate>
                <table width="100%" cellspacing="0"><tr>
                    <td class="td" width="5%"><input type="checkbox" name="delid" value="<%# Eval("ProductID") %>" /></td>
                    <td class="td" width="30%"><a href="ShowProduct.aspx?ChannelID=<%# ChannelID %>&ID=<%# Eval("ProductID") %>"><%# Eval("ProductName") %></a></td>
                    <td class="td" width="15%"><asp:Label ID="eClassName" runat="server"></asp:Label></td>
                    <td class="td" width="10%"><%# Eval("Price") %></td>
                    <td class="td" width="15%"><%# Eval("AddTime") %></td>
                    <td class="td" width="5%"><%# Eval("Hits") %></td>
                    <td class="td" width="20%">
                        <asp:LinkButton ID="LinkButton1" runat="server" CommandArgument='<%# Eval("ProductID") %>'></asp:LinkButton>
                        <asp:LinkButton ID="LinkButton2" runat="server" CommandName="编辑" CommandArgument='<%# Eval("ProductID") %>'>编辑</asp:LinkButton>
                        <asp:LinkButton ID="LinkButton3" runat="server" CommandName="删除" CommandArgument='<%# Eval("ProductID") %>'>删除</asp:LinkButton>
                    </td>
                </tr></table>
            </ItemTemplate>
        </asp:DataList>
    <table width="98%" cellspacing="1" align="center">
        <tr><td class="td" colspan="7"><asp:Label ID="pagelist" runat="server"></asp:Label></td></tr>
        <tr><td class="td" colspan="7">
            <asp:Button ID="Button3" runat="server" Text="审核所选" OnClick="Button3_Click" />
            <asp:Button ID="Button2" runat="server" Text="取消审核所选" OnClick="Button2_Click" />
            <asp:Button ID="Button4" runat="server" Text="所选放入回收站" OnClick="Button4_Click" /></td></tr>
    </table>
    </form>
</body>
</html>
