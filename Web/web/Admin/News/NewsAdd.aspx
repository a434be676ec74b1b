<%@ Page Language="C#" AutoEventWireup="true" Inherits="Admin_News_NewsAdd" ValidateRequest="false" %>
<%@ Register Assembly="Z_Web" Namespace="FredCK.FCKeditorV2" TagPrefix="FCKeditorV2" %>
<%@ Register Src="~/Admin/ImgUpload.ascx" TagName="ImgUpload" TagPrefix="uc1" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>新闻</title>
    <link href="../css/admin.css" rel="stylesheet" type="text/css" />
</head>
<body>
    <form id="form1" runat="server">
    <table width="100%" cellspacing="1">
        <tr><td colspan="2" class="title"><asp:Label ID="eTitle" runat="server"></asp:Label></td></tr>
        <tr><td class="td" width="120">所属分类</td><td class="td"><asp:DropDownList ID="classid" runat="server"></asp:DropDownList></td></tr>
        <tr><td class="td">新闻标题</td><td class="td"><asp:TextBox ID="title" runat="server" Width="400px"></asp:TextBox></td></tr>
        <tr><td class="td">副标题</td><td class="td"><asp:TextBox ID="subtitle" runat="server" Width="400px"></asp:TextBox></td></tr>
        <tr><td class="td">作者</td><td class="td"><asp:TextBox ID="username" runat="server"></asp:TextBox></td></tr>
        <tr><td class="td">来源</td><td class="td"><asp:TextBox ID="copyfrom" runat="server"></asp:TextBox></td></tr>
        <tr><td class="td">添加时间</td><td class="td"><asp:TextBox ID="addtime" runat="server"></asp:TextBox></td></tr>
        <tr><td class="td">关键字</td><td class="td"><asp:TextBox ID="metakey" runat="server" Width="400px"></asp:TextBox></td></tr>
        <tr><td class="td">简介</td><td class="td"><asp:TextBox ID="intro" runat="server" TextMode="MultiLine" Rows="4" Width="400px"></asp:TextBox></td></tr>
        <tr><td class="td">图片</td><td class="td"><uc1:ImgUpload ID="ImgUpload1" runat="server" upname="新闻图片" upfilePath="News" InceptMaxFile="500" intro="允许上传jpg,gif,png,bmp格式的图片，大小不超过500KB" /></td></tr>
        <tr><td class="td">内容</td><td class="td"><FCKeditorV2:FCKeditor ID="content" runat="server" Height="300px"></FCKeditorV2:FCKeditor></td></tr>
        <tr><td class="td">属性</td><td class="td">
            <asp:CheckBox ID="isChecked" runat="server" Text="审核" />
            <asp:CheckBox ID="ontop" runat="server" Text="置顶" />
            <asp:CheckBox ID="elite" runat="server" Text="推荐" />
            <asp:CheckBox ID="isindex" runat="server" Text="首页显示" /></td></tr>
        <tr><td class="td"></td><td class="td">
            <asp:Button ID="Button1" runat="server" Text=" 添　　加 " OnClick="Button1_Click" />
            <asp:Button ID="Button2" runat="server" Text=" 取　　消 " OnClick="Button2_Click" /></td></tr>
    </table>
    </form>
</body>
</html>
