<%@ Page Language="C#" AutoEventWireup="true" Inherits="Admin_PowerPoint_PowerPoint" %>
<%@ Register Src="~/Admin/ImgUpload.ascx" TagName="ImgUpload" TagPrefix="uc1" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>幻灯片管理</title>
    <link href="../css/admin.css" rel="stylesheet" type="text/css" />
</head>
<body>
    <form id="form1" runat="server">
    <table width="100%" cellspacing="1">
        <tr><td class="title"><asp:Label ID="eTitle" runat="server" Text="幻灯片管理"></asp:Label>　<a href="PowerPoint.aspx?Action=ADD" style="color:#fff">添加幻灯片</a></td></tr>
    </table>
    <asp:DataList ID="main" runat="server" Width="100%" RepeatColumns="4" OnItemCommand="main_ItemCommand">
        <ItemTemplate>
            <div class="td" style="text-align:center">
                <a href="<%# Eval("url") %>" target="_blank"><img src="<%# Eval("img") %>" alt="" width="150" height="110" /></a><br />
                <%# LenStr(Eval("title").ToString(), 20) %><br />
                <asp:LinkButton ID="LinkButton1" runat="server" CommandName="编辑" CommandArgument='<%# Eval("PID") %>'>修改</asp:LinkButton>
                <asp:LinkButton ID="LinkButton2" runat="server" CommandName="删除" CommandArgument='<%# Eval("PID") %>' OnClientClick="return confirm('确定要删除该幻灯片吗？');">删除</asp:LinkButton>
            </div>
        </ItemTemplate>
    </asp:DataList>
    <table id="eTable" runat="server" width="100%" cellspacing="1">
        <tr><td class="td" width="120">标题</td><td class="td"><asp:TextBox ID="PTitle" runat="server" Width="300px"></asp:TextBox></td></tr>
        <tr><td class="td">链接地址</td><td class="td"><asp:TextBox ID="Purl" runat="server" Width="300px"></asp:TextBox></td></tr>
        <tr><td class="td">图片</td><td class="td"><uc1:ImgUpload ID="ImgUpload1" runat="server" upname="图片地址" upfilePath="PowerPoint" InceptMaxFile="500" intro="允许上传jpg,gif,png,bmp格式的图片，大小不超过500KB" /></td></tr>
        <tr><td class="td"><asp:HiddenField ID="pid" runat="server" /></td><td class="td">
            <asp:Button ID="ImageButton3" runat="server" Text=" 添　　加 " OnClick="ImageButton3_Click" />
            <asp:Button ID="ImageButton4" runat="server" Text=" 返　　回 " OnClick="ImageButton4_Click" /></td></tr>
    </table>
    </form>
</body>
</html>
