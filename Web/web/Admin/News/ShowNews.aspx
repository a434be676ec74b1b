<%@ Page Language="C#" AutoEventWireup="true" Inherits="Admin_News_ShowNews" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>查看新闻</title>
    <link href="../css/admin.css" rel="stylesheet" type="text/css" />
    <script type="text/javascript" src="../js/common.js"></script>
</head>
<body>
    <form id="form1" runat="server">
    <table width="100%" cellspacing="1">
        <tr><td colspan="2" class="title">查看新闻</td></tr>
        <tr><td class="td" width="120">标题</td><td class="td"><asp:Label ID="title" runat="server"></asp:Label></td></tr>
        <tr><td class="td">副标题</td><td class="td"><asp:Label ID="subtitle" runat="server"></asp:Label></td></tr>
        <tr><td class="td">作者</td><td class="td"><asp:Label ID="author" runat="server"></asp:Label></td></tr>
        <tr><td class="td">来源</td><td class="td"><asp:Label ID="copyfrom" runat="server"></asp:Label></td></tr>
        <tr><td class="td">添加时间</td><td class="td"><asp:Label ID="addtime" runat="server"></asp:Label></td></tr>
        <tr><td class="td">属性</td><td class="td"><asp:Label ID="other" runat="server"></asp:Label></td></tr>
        <tr><td class="td">简介</td><td class="td"><asp:Label ID="intro" runat="server"></asp:Label></td></tr>
        <tr><td class="td">图片</td><td class="td"><asp:Image ID="newsImage" runat="server" /></td></tr>
        <tr><td class="td">内容</td><td class="td"><asp:Label ID="content" runat="server"></asp:Label></td></tr>
        <tr><td class="td"></td><td class="td">
            <asp:Button ID="Button1" runat="server" OnClick="Button1_Click" />
            <asp:Button ID="Button2" runat="server" Text="编辑" OnClick="Button2_Click" />
            <asp:Button ID="Button3" runat="server" OnClick="Button3_Click" /></td></tr>
    </table>
    </form>
</body>
</html>
