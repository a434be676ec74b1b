<%@ Page Language="C#" AutoEventWireup="true" Inherits="Admin_Template_TemplateClass" %>
<!DOCTYPE html>
<html>
<head>
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>模板方案</title>
    <link href="../css/admin.css" rel="stylesheet" type="text/css" />
</head>
<body>
    <form id="form1" runat="server">
    <asp:Panel ID="Panel2" runat="server">
    <table width="100%" cellspacing="1">
        <tr><td colspan="6" class="title">模板方案管理　<a href="TemplateClass.aspx?Action=ADD" style="color:#fff">添加模板方案</a></td></tr>
        <tr class="menubg2"><td>ID</td><td>方案名称</td><td>目录</td><td>说明</td><td>默认</td><td>操作</td></tr>
        <asp:Repeater ID="ProjectList" runat="server">
        <ItemTemplate>
        <tr class="td">
            <td><%# Eval("ProjectID") %></td>
            <td><a href="Template.aspx?ProjectID=<%# Eval("ProjectID") %>"><%# Eval("ProjectName") %></a></td>
            <td><%# Eval("ProjectPath") %></td>
            <td><%# Eval("Intro") %></td>
            <td><%# Eval("IsDefault").ToString() == "1" ? "<b>默认</b>" : "" %></td>
            <td><a href="TemplateClass.aspx?Action=Edit&PID=<%# Eval("ProjectID") %>">修改</a>
                <a href="TemplateClass.aspx?Action=Del&PID=<%# Eval("ProjectID") %>&Key=<%# Z_BLL.Admin.LoginKey() %>" onclick="return confirm('确定要删除该模板方案吗？');">删除</a></td>
        </tr>
        </ItemTemplate>
        </asp:Repeater>
    </table>
    </asp:Panel>
    <asp:Panel ID="Panel1" runat="server">
    <table width="100%" cellspacing="1">
        <tr><td colspan="2" class="title">模板方案信息</td></tr>
        <tr><td class="td" width="120">方案名称</td><td class="td"><asp:TextBox ID="ProjectName" runat="server" Width="300px"></asp:TextBox></td></tr>
        <tr><td class="td">方案目录</td><td class="td">Template/<asp:TextBox ID="ProjectPath" runat="server" Width="150px"></asp:TextBox>/ （图片、样式等文件的目录）</td></tr>
        <tr><td class="td">说明</td><td class="td"><asp:TextBox ID="intro" runat="server" TextMode="MultiLine" Rows="3" Width="300px"></asp:TextBox></td></tr>
        <tr><td class="td">默认方案</td><td class="td"><asp:CheckBox ID="isDefault" runat="server" Text="设为默认方案（前台使用该方案的模板）" /></td></tr>
        <tr><td class="td"><asp:HiddenField ID="ProjectID" runat="server" /></td><td class="td">
            <asp:Button ID="ImageButton3" runat="server" Text="添加方案" CommandName="ADD" OnClick="ImageButton3_Click" />
            <asp:Button ID="ImageButton4" runat="server" Text=" 取　　消 " OnClick="ImageButton4_Click" /></td></tr>
    </table>
    </asp:Panel>
    </form>
</body>
</html>
