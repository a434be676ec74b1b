<%@ Page Language="C#" AutoEventWireup="true" Inherits="Admin_Product_ProductAdd" %>
<%@ Register Src="~/Admin/ImgUpload.ascx" TagName="ImgUpload" TagPrefix="uc1" %>
<%@ Register Assembly="Z_Web" Namespace="FredCK.FCKeditorV2" TagPrefix="FCKeditorV2" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>产品管理</title>
    <link href="../css/admin.css" rel="stylesheet" type="text/css" />
</head>
<body>
    <form id="form1" runat="server">
    <table width="98%" cellspacing="1" align="center">
        <tr><td class="title" colspan="2"><asp:Label ID="eTitle" runat="server"></asp:Label></td></tr>
        <tr><td class="td" width="120">产品名称：</td><td class="td"><asp:TextBox ID="productname" runat="server" Width="300px"></asp:TextBox></td></tr>
        <tr><td class="td">产品编号：</td><td class="td"><asp:TextBox ID="productno" runat="server"></asp:TextBox></td></tr>
        <tr><td class="td">所属分类：</td><td class="td"><asp:DropDownList ID="classid" runat="server"></asp:DropDownList></td></tr>
        <tr><td class="td">关键字：</td><td class="td"><asp:TextBox ID="keywords" runat="server" Width="300px"></asp:TextBox></td></tr>
        <tr><td class="td">价格：</td><td class="td"><asp:TextBox ID="price" runat="server"></asp:TextBox> 元</td></tr>
        <tr><td class="td">单位：</td><td class="td"><asp:TextBox ID="units" runat="server"></asp:TextBox></td></tr>
        <tr><td class="td">备用字段：</td><td class="td"><asp:TextBox ID="db1" runat="server"></asp:TextBox> <asp:TextBox ID="db2" runat="server"></asp:TextBox> <asp:TextBox ID="db3" runat="server"></asp:TextBox></td></tr>
        <tr><td class="td">产品简介：</td><td class="td"><asp:TextBox ID="intro" runat="server" TextMode="MultiLine" Rows="4" Width="400px"></asp:TextBox></td></tr>
        <tr><td class="td">产品图片：</td><td class="td"><uc1:ImgUpload ID="ImgUpload1" runat="server" upname="产品图片：" intro="支持jpg,gif,png,bmp格式，大小200KB以内" upfilePath="Product" InceptMaxFile="200" /></td></tr>
        <tr><td class="td">详细内容：</td><td class="td"><FCKeditorV2:FCKeditor ID="content" runat="server" Height="300px"></FCKeditorV2:FCKeditor></td></tr>
        <tr><td class="td">添加时间：</td><td class="td"><asp:TextBox ID="addtime" runat="server"></asp:TextBox></td></tr>
        <tr><td class="td">属性：</td><td class="td">
            <asp:CheckBox ID="isChecked" runat="server" Text="已审核" />
            <asp:CheckBox ID="elite" runat="server" Text="推荐" />
            <asp:CheckBox ID="isindex" runat="server" Text="首页显示" />
            <asp:CheckBox ID="ontop" runat="server" Text="置顶" /></td></tr>
        <tr><td class="td" colspan="2" align="center">
            <asp:Button ID="Button1" runat="server" Text=" 添　　加 " CommandName="添加" OnClick="Button1_Click" />
            <asp:Button ID="Button2" runat="server" Text=" 返　　回 " OnClick="Button2_Click" /></td></tr>
    </table>
    </form>
</body>
</html>
