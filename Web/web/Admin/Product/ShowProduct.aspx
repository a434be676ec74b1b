<%@ Page Language="C#" AutoEventWireup="true" Inherits="Admin_Product_ShowProduct" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>查看产品</title>
    <link href="../css/admin.css" rel="stylesheet" type="text/css" />
    <script type="text/javascript" src="../js/common.js"></script>
</head>
<body>
    <form id="form1" runat="server">
    <table width="98%" cellspacing="1" align="center">
        <tr><td class="title" colspan="2">查看产品</td></tr>
        <tr><td class="td" width="120">产品名称：</td><td class="td"><asp:Label ID="productname" runat="server"></asp:Label></td></tr>
        <tr><td class="td">产品编号：</td><td class="td"><asp:Label ID="productno" runat="server"></asp:Label></td></tr>
        <tr><td class="td">价格：</td><td class="td"><asp:Label ID="price" runat="server"></asp:Label> 元 / <asp:Label ID="units" runat="server"></asp:Label></td></tr>
        <tr><td class="td">添加时间：</td><td class="td"><asp:Label ID="addtime" runat="server"></asp:Label></td></tr>
        <tr><td class="td">属性：</td><td class="td"><asp:Label ID="other" runat="server"></asp:Label></td></tr>
        <tr><td class="td">产品图片：</td><td class="td"><asp:Image ID="productImage" runat="server" /></td></tr>
        <tr><td class="td">产品简介：</td><td class="td"><asp:Label ID="intro" runat="server"></asp:Label></td></tr>
        <tr><td class="td">详细内容：</td><td class="td"><asp:Label ID="content" runat="server"></asp:Label></td></tr>
        <tr><td class="td" colspan="2" align="center">
            <asp:Button ID="Button1" runat="server" OnClick="Button1_Click" />
            <asp:Button ID="Button2" runat="server" Text="编辑" OnClick="Button2_Click" />
            <asp:Button ID="Button3" runat="server" OnClick="Button3_Click" /></td></tr>
    </table>
    </form>
</body>
</html>
