<%@ Page Language="C#" AutoEventWireup="true" Inherits="Admin_News_Recycle" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>新闻回收站</title>
    <link href="../css/admin.css" rel="stylesheet" type="text/css" />
</head>
<body>
    <form id="form1" runat="server">
    <table width="100%" cellspacing="1">
        <tr><td class="title">新闻回收站</td></tr>
    </table>
    <asp:DataList ID="NewsList" runat="server" Width="100%" CellPadding="0" CellSpacing="0" OnItemDataBound="NewsList_dataBind" OnItemCommand="NewsList_ItemCommand">
        <HeaderTemplate><table width="100%" cellspacing="1"><tr><td class="title" width="40">选择</td><td class="title">标题</td><td class="title" width="120">分类</td><td class="title" width="140">添加时间</td><td class="title" width="160">操作</td></tr></table></HeaderTemplate>
        <ItemTemplate><table width="100%" cellspacing="1"><tr>
            <td class="td" width="40"><input type="checkbox" name="delid" value="<%# Eval("ArticleID") %>" /></td>
            <td class="td"><%# Eval("Title") %></td>
            <td class="td" width="120"><asp:Label ID="eClassName" runat="server"></asp:Label></td>
            <td class="td" width="140"><%# Eval("AddTime") %></td>
            <td class="td" width="160">
                <asp:LinkButton ID="LinkButton1" runat="server" CommandName="查看" CommandArgument='<%# Eval("ArticleID") %>'>查看</asp:LinkButton>
                <asp:LinkButton ID="LinkButton2" runat="server" CommandName="编辑" CommandArgument='<%# Eval("ArticleID") %>'>编辑</asp:LinkButton>
                <asp:LinkButton ID="LinkButton3" runat="server" CommandName="彻底删除" CommandArgument='<%# Eval("ArticleID") %>'>彻底删除</asp:LinkButton></td>
        </tr></table></ItemTemplate>
    </asp:DataList>
    <table width="100%" cellspacing="1">
        <tr><td class="td">
            <asp:Button ID="Button5" runat="server" Text="还原" OnClick="Button5_Click" />
            <asp:Button ID="Button4" runat="server" Text="彻底删除" OnClick="Button4_Click" OnClientClick="return confirm('确定要彻底删除选中的新闻信息吗？一旦删除将不能恢复！');" />
        </td></tr>
        <tr><td class="td"><asp:Label ID="pagelist" runat="server"></asp:Label></td></tr>
    </table>
    </form>
</body>
</html>
