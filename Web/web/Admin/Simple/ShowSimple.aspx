<%@ Page Language="C#" AutoEventWireup="true" Inherits="Admin_Simple_ShowSimple" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>查看单页信息</title>
    <link href="../css/admin.css" rel="stylesheet" type="text/css" />
</head>
<body>
    <form id="form1" runat="server">
    <table width="100%" cellspacing="1">
        <tr><td colspan="2" class="title"><asp:Label ID="eTitle" runat="server"></asp:Label></td></tr>
        <tr><td class="td" width="120">名称</td><td class="td"><asp:Label ID="title" runat="server"></asp:Label></td></tr>
        <tr><td class="td">排序</td><td class="td"><asp:Label ID="orderid" runat="server"></asp:Label></td></tr>
        <tr><td class="td">内容</td><td class="td"><asp:Label ID="content" runat="server"></asp:Label></td></tr>
        <tr><td class="td"></td><td class="td">
            <asp:Button ID="Button1" runat="server" Text=" 修　　改 " OnClick="Button1_Click" />
            <asp:Button ID="ImageButton3" runat="server" Text=" 删　　除 " OnClick="ImageButton3_Click" /></td></tr>
    </table>
    </form>
</body>
</html>
