<%@ Page Language="C#" AutoEventWireup="true" Inherits="Admin_News_NewsManage1" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>新闻管理</title>
    <link href="../css/admin.css" rel="stylesheet" type="text/css" />
</head>
<body>
    <form id="form1" runat="server">
    <table width="100%" cellspacing="1">
        <tr><td class="title"><asp:Label ID="eTitle" runat="server"></asp:Label></td></tr>
        <tr><td class="td">分类查看：
            <asp:DropDownList ID="DropDownList3" runat="server" AutoPostBack="true" OnSelectedIndexChanged="DropDownList3_SelectedIndexChanged">
                <asp:ListItem Value="0">所有分类</asp:ListItem>
            </asp:DropDownList>
            搜索：
            <asp:DropDownList ID="DropDownList1" runat="server">
                <asp:ListItem Value="">所有分类</asp:ListItem>
            </asp:DropDownList>
            <asp:DropDownList ID="DropDownList2" runat="server">
                <asp:ListItem Value="1">标题</asp:ListItem>
                <asp:ListItem Value="2">简介</asp:ListItem>
                <asp:ListItem Value="3">作者</asp:ListItem>
                <asp:ListItem Value="4">内容</asp:ListItem>
                <asp:ListItem Value="5">来源</asp:ListItem>
            </asp:DropDownList>
            <asp:TextBox ID="Key" runat="server"></asp:TextBox>
            <asp:Button ID="Button1" runat="server" Text="搜索" OnClick="Button1_Click" />
        </td></tr>
    </table>
    <asp:DataList ID="NewsList" runat="server" Width="100%" CellPadding="0" CellSpacing="0" OnItemDataBound="NewsList_dataBind" OnItemCommand="NewsList_ItemCommand">
        <HeaderTemplate><table width="100%" cellspacing="1"><tr><td class="title" width="40">选择</td><td class="title">标题</td><td class="title" width="120">分类</td><td class="title" width="140">添加时间</td><td class="title" width="40">点击</td><td class="title" width="160">操作</td></tr></table></HeaderTemplate>
        <ItemTemplate><table width="100%" cellspacing="1"><tr>
            <td class="td" width="40"><input type="checkbox" name="delid" value="<%# Eval("ArticleID") %>" /></td>
            <td class="td"><a href="ShowNews.aspx?ChannelID=<%# Eval("ChannelID") %>&amp;ID=<%# Eval("ArticleID") %>"><%# Eval("Title") %></a></td>
            <td class="td" width="120"><asp:Label ID="eClassName" runat="server"></asp:Label></td>
            <td class="td" width="140"><%# Eval("AddTime") %></td>
            <td class="td" width="40"><%# Eval("Hits") %></td>
            <td class="td" width="160">
                <asp:LinkButton ID="LinkButton1" runat="server" CommandArgument='<%# Eval("ArticleID") %>'></asp:LinkButton>
                <asp:LinkButton ID="LinkButton2" runat="server" CommandName="编辑" CommandArgument='<%# Eval("ArticleID") %>'>编辑</asp:LinkButton>
                <asp:LinkButton ID="LinkButton3" runat="server" CommandName="删除" CommandArgument='<%# Eval("ArticleID") %>'>删除</asp:LinkButton></td>
        </tr></table></ItemTemplate>
    </asp:DataList>
    <table width="100%" cellspacing="1">
        <tr><td class="td">
            <asp:Button ID="Button3" runat="server" Text="审核" OnClick="Button3_Click" />
            <asp:Button ID="Button2" runat="server" Text="取消审核" OnClick="Button2_Click" />
            <asp:Button ID="Button4" runat="server" Text="放入回收站" OnClick="Button4_Click" />
        </td></tr>
        <tr><td class="td"><asp:Label ID="pagelist" runat="server"></asp:Label></td></tr>
    </table>
    </form>
</body>
</html>
