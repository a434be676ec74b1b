<%@ Page Language="C#" AutoEventWireup="true" Inherits="Admin_Simple_Simple" ValidateRequest="false" %>
<%@ Register Assembly="Z_Web" Namespace="FredCK.FCKeditorV2" TagPrefix="FCKeditorV2" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>单页管理</title>
    <link href="../css/admin.css" rel="stylesheet" type="text/css" />
</head>
<body>
    <form id="form1" runat="server">
    <asp:Panel ID="main" runat="server">
    <table width="100%" cellspacing="1">
        <tr><td colspan="2" class="title">单页信息管理　<a href="?Action=ADD&ChannelID=<%= ChannelID %>" style="color:#fff">添加单页信息</a></td></tr>
        <tr><td class="td"><b>名称</b></td><td class="td" style="text-align:center"><b>操作</b></td></tr>
        <% GetSimpleList(0); %>
    </table>
    </asp:Panel>
    <table id="eTable" runat="server" width="100%" cellspacing="1">
        <tr><td colspan="2" class="title"><asp:Label ID="eTitle" runat="server"></asp:Label></td></tr>
        <tr><td class="td" width="120">所属分类</td><td class="td"><asp:DropDownList ID="parentid" runat="server"></asp:DropDownList></td></tr>
        <tr><td class="td">名称</td><td class="td"><asp:TextBox ID="title" runat="server" Width="400px"></asp:TextBox></td></tr>
        <tr><td class="td">排序</td><td class="td"><asp:TextBox ID="classsort" runat="server" Width="60px"></asp:TextBox></td></tr>
        <tr><td class="td">关键字</td><td class="td"><asp:TextBox ID="metakey" runat="server" Width="400px"></asp:TextBox></td></tr>
        <tr><td class="td">内容</td><td class="td"><FCKeditorV2:FCKeditor ID="content" runat="server" Height="300px"></FCKeditorV2:FCKeditor></td></tr>
        <tr><td class="td"><asp:HiddenField ID="simpleid" runat="server" /></td><td class="td">
            <asp:Button ID="ImageButton3" runat="server" OnClick="ImageButton3_Click" />
            <asp:Button ID="ImageButton4" runat="server" Text=" 取　　消 " OnClick="ImageButton4_Click" /></td></tr>
    </table>
    </form>
</body>
</html>
