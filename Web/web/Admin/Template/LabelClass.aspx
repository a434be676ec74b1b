<%@ Page Language="C#" AutoEventWireup="true" Inherits="Admin_Template_LabelClass" %>
<!DOCTYPE html>
<html>
<head>
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>标签分类</title>
    <link href="../css/admin.css" rel="stylesheet" type="text/css" />
</head>
<body>
    <form id="form1" runat="server">
    <asp:Panel ID="Panel2" runat="server">
    <table width="100%" cellspacing="1">
        <tr><td colspan="4" class="title">标签分类管理　<a href="LabelClass.aspx?Action=ADD" style="color:#fff">添加标签分类</a></td></tr>
        <tr class="menubg2"><td>ID</td><td>分类名称</td><td>说明</td><td>操作</td></tr>
        <asp:Repeater ID="LabelClassList" runat="server">
        <ItemTemplate>
        <tr class="td">
            <td><%# Eval("LabelClassID") %></td>
            <td><%# Eval("LabelClassName") %></td>
            <td><%# Eval("Intro") %></td>
            <td><a href="Label.aspx?Action=ADD&pid=<%# Eval("LabelClassID") %>">添加标签</a>
                <a href="LabelClass.aspx?Action=Edit&LCID=<%# Eval("LabelClassID") %>">修改</a>
                <a href="LabelClass.aspx?Action=Del&LCID=<%# Eval("LabelClassID") %>&Key=<%# Z_BLL.Admin.LoginKey() %>" onclick="return confirm('确定要删除该标签分类吗？');">删除</a></td>
        </tr>
        </ItemTemplate>
        </asp:Repeater>
    </table>
    </asp:Panel>
    <asp:Panel ID="Panel1" runat="server">
    <table width="100%" cellspacing="1">
        <tr><td colspan="2" class="title">标签分类信息</td></tr>
        <tr><td class="td" width="120">分类名称</td><td class="td"><asp:TextBox ID="classname" runat="server" Width="300px"></asp:TextBox></td></tr>
        <tr><td class="td">说明</td><td class="td"><asp:TextBox ID="classintro" runat="server" TextMode="MultiLine" Rows="3" Width="300px"></asp:TextBox></td></tr>
        <tr><td class="td"><asp:HiddenField ID="ClassID" runat="server" /></td><td class="td">
            <asp:Button ID="ImageButton3" runat="server" Text="添加分类" CommandName="ADD" OnClick="ImageButton3_Click" />
            <asp:Button ID="ImageButton4" runat="server" Text=" 取　　消 " OnClick="ImageButton4_Click" /></td></tr>
    </table>
    </asp:Panel>
    </form>
</body>
</html>
