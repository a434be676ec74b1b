<%@ Page Language="C#" AutoEventWireup="true" Inherits="Admin_Class_SystemClass" %>
<%@ Register Src="~/Admin/ImgUpload.ascx" TagName="ImgUpload" TagPrefix="uc1" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>分类管理</title>
    <link href="../css/admin.css" rel="stylesheet" type="text/css" />
</head>
<body>
    <form id="form1" runat="server">
    <table width="100%" cellspacing="1">
        <tr><td class="title">分类管理：<a href="?ChannelID=<%= ChannelID %>&TypeID=<%= ChannelType %>" style="color:#fff">分类列表</a> | <a href="?Action=ADD&ChannelID=<%= ChannelID %>&TypeID=<%= ChannelType %>" style="color:#fff">添加一级分类</a></td></tr>
    </table>
    <asp:Panel ID="main" runat="server">
    <table width="100%" cellspacing="1">
        <tr><td class="title" style="width:50px">ID</td><td class="title">分类名称</td><td class="title" style="width:200px;text-align:center">操作</td></tr>
        <% GetClassList(0, ChannelID); %>
    </table>
    </asp:Panel>
    <table id="eTable" runat="server" width="100%" cellspacing="1">
        <tr><td class="title" colspan="2"><asp:Label ID="eTitle" runat="server"></asp:Label><asp:HiddenField ID="ClassID" runat="server" /></td></tr>
        <tr class="td"><td width="120">分类名称：</td><td><asp:TextBox ID="classname" runat="server" Width="200px"></asp:TextBox></td></tr>
        <tr class="td"><td>所属分类：</td><td><asp:ListBox ID="parentid" runat="server" Rows="8" Width="300px"></asp:ListBox></td></tr>
        <tr class="td"><td>排序：</td><td><asp:TextBox ID="classsort" runat="server" Width="60px"></asp:TextBox> 数字越小越靠前</td></tr>
        <tr class="td"><td>META关键字：</td><td><asp:TextBox ID="metakey" runat="server" Width="300px"></asp:TextBox></td></tr>
        <tr class="td"><td>分类图片：</td><td><uc1:ImgUpload ID="ImgUpload1" runat="server" upfilePath="Class" upname="" intro="允许上传jpg,gif,png,bmp类型的图片，大小在500KB以内" InceptMaxFile="500" /></td></tr>
        <tr class="td"><td>分类介绍：</td><td><asp:TextBox ID="classintro" runat="server" TextMode="MultiLine" Rows="5" Width="400px"></asp:TextBox></td></tr>
        <tr class="td"><td></td><td><asp:Button ID="ImageButton3" runat="server" OnClick="ImageButton3_Click" />
            <asp:Button ID="ImageButton4" runat="server" Text=" 取  消 " OnClick="ImageButton4_Click" /></td></tr>
    </table>
    </form>
</body>
</html>
