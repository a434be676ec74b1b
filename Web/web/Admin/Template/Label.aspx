<%@ Page Language="C#" AutoEventWireup="true" Inherits="Admin_Template_Label" ValidateRequest="false" %>
<%@ Register Assembly="Z_Web" Namespace="FredCK.FCKeditorV2" TagPrefix="FCKeditorV2" %>
<!DOCTYPE html>
<html>
<head>
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>标签管理</title>
    <link href="../css/admin.css" rel="stylesheet" type="text/css" />
</head>
<body>
    <form id="form1" runat="server">
    <asp:Repeater ID="main" runat="server">
    <HeaderTemplate>
    <table width="100%" cellspacing="1">
        <tr><td colspan="6" class="title">标签管理　<a href="Label.aspx?Action=ADD" style="color:#fff">添加标签</a>　<a href="LabelClass.aspx" style="color:#fff">标签分类</a></td></tr>
        <tr class="menubg2"><td>ID</td><td>标签名称</td><td>说明</td><td>排序</td><td>添加时间</td><td>操作</td></tr>
    </HeaderTemplate>
    <ItemTemplate>
        <tr class="td">
            <td><%# Eval("LabelID") %></td>
            <td><%# Eval("LabelName") %></td>
            <td><%# Eval("Intro") %></td>
            <td><%# Eval("Sort") %></td>
            <td><%# Eval("AddTime") %></td>
            <td><a href="Label.aspx?Action=Edit&ID=<%# Eval("LabelID") %>">修改</a>
                <a href="Label.aspx?Action=Del&ID=<%# Eval("LabelID") %>&Key=<%# Z_BLL.Admin.LoginKey() %>" onclick="return confirm('确定要删除该标签吗？');">删除</a></td>
        </tr>
    </ItemTemplate>
    <FooterTemplate></table></FooterTemplate>
    </asp:Repeater>
    <div><asp:Label ID="pagelist" runat="server"></asp:Label></div>
    <table id="eTable" runat="server" width="100%" cellspacing="1">
        <tr><td colspan="2" class="title"><asp:Label ID="eTitle" runat="server"></asp:Label></td></tr>
        <tr><td class="td" width="120">标签名称</td><td class="td">[Z:User_<asp:TextBox ID="title" runat="server" Width="200px"></asp:TextBox>] （在模板中写 [Z:User_名称] 即插入标签内容）</td></tr>
        <tr><td class="td">标签分类</td><td class="td"><asp:DropDownList ID="classid" runat="server"></asp:DropDownList></td></tr>
        <tr><td class="td">排序</td><td class="td"><asp:TextBox ID="labelsort" runat="server" Width="60px"></asp:TextBox></td></tr>
        <tr><td class="td">说明</td><td class="td"><asp:TextBox ID="intro" runat="server" Width="300px"></asp:TextBox></td></tr>
        <tr><td class="td">标签内容</td><td class="td"><FCKeditorV2:FCKeditor ID="content" runat="server" Height="300px"></FCKeditorV2:FCKeditor></td></tr>
        <tr><td class="td"><asp:HiddenField ID="labelid" runat="server" /></td><td class="td">
            <asp:Button ID="ImageButton3" runat="server" OnClick="ImageButton3_Click" />
            <asp:Button ID="ImageButton4" runat="server" Text=" 取　　消 " OnClick="ImageButton4_Click" /></td></tr>
    </table>
    </form>
</body>
</html>
