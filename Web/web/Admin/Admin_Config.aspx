<%@ Page Language="C#" AutoEventWireup="true" Inherits="Admin_Admin_Config" %>
<%@ Register Src="~/Admin/ImgUpload.ascx" TagName="ImgUpload" TagPrefix="uc1" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>网站设置</title>
    <link href="css/admin.css" rel="stylesheet" type="text/css" />
</head>
<body>
    <form id="form1" runat="server">
    <table id="eBackup" runat="server" width="100%" cellspacing="1">
        <tr><td class="title" colspan="2">网站设置</td></tr>
        <tr class="td"><td width="120">网站名称：</td><td><asp:TextBox ID="sitetitle" runat="server" Width="300px"></asp:TextBox></td></tr>
        <tr class="td"><td>网站地址：</td><td><asp:TextBox ID="siteurl" runat="server" Width="300px"></asp:TextBox></td></tr>
        <tr class="td"><td>网站简介：</td><td><asp:TextBox ID="siteintro" runat="server" TextMode="MultiLine" Rows="3" Width="300px"></asp:TextBox></td></tr>
        <tr class="td"><td>META关键字：</td><td><asp:TextBox ID="MetaKey" runat="server" Width="300px"></asp:TextBox></td></tr>
        <tr class="td"><td>META描述：</td><td><asp:TextBox ID="MetaDescription" runat="server" TextMode="MultiLine" Rows="3" Width="300px"></asp:TextBox></td></tr>
        <tr class="td"><td>网站LOGO：</td><td><uc1:ImgUpload ID="SiteLogo" runat="server" intro="允许上传jpg,gif,png,bmp类型的图片，大小在500KB以内" InceptMaxFile="500" /></td></tr>
        <tr class="td"><td>网站Banner：</td><td><uc1:ImgUpload ID="SiteBanner" runat="server" intro="允许上传jpg,gif,png,bmp类型的图片，大小在500KB以内" InceptMaxFile="500" /></td></tr>
        <tr class="td"><td>版权信息：</td><td><asp:TextBox ID="sitecopyright" runat="server" TextMode="MultiLine" Rows="3" Width="300px"></asp:TextBox></td></tr>
        <tr class="td"><td>QQ 1：</td><td><asp:TextBox ID="companyqq1" runat="server"></asp:TextBox></td></tr>
        <tr class="td"><td>QQ 2：</td><td><asp:TextBox ID="companyqq2" runat="server"></asp:TextBox></td></tr>
        <tr class="td"><td>电子邮件：</td><td><asp:TextBox ID="companyemail" runat="server" Width="200px"></asp:TextBox></td></tr>
        <tr class="td"><td>电话：</td><td><asp:TextBox ID="companytel" runat="server"></asp:TextBox></td></tr>
        <tr class="td"><td>传真：</td><td><asp:TextBox ID="companyfax" runat="server"></asp:TextBox></td></tr>
        <tr class="td"><td>手机：</td><td><asp:TextBox ID="companyphone" runat="server"></asp:TextBox></td></tr>
        <tr class="td"><td>地址：</td><td><asp:TextBox ID="companyaddr" runat="server" Width="300px"></asp:TextBox></td></tr>
        <tr class="td"><td>生成静态页：</td><td><asp:DropDownList ID="isHtml" runat="server"><asp:ListItem Value="0">否</asp:ListItem><asp:ListItem Value="1">是</asp:ListItem></asp:DropDownList>
            扩展名：<asp:TextBox ID="HtmlName" runat="server" Width="60px"></asp:TextBox></td></tr>
        <tr class="td"><td></td><td><asp:Button ID="Button1" runat="server" Text=" 保  存 " OnClick="Button1_Click" /></td></tr>
    </table>
    </form>
</body>
</html>
