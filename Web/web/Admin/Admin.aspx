<%@ Page Language="C#" AutoEventWireup="true" Inherits="Admin_M_Admin" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>管理员管理</title>
    <link href="css/admin.css" rel="stylesheet" type="text/css" />
</head>
<body>
    <form id="form1" runat="server">
    <table width="100%" cellspacing="1">
        <tr><td class="title">管理员管理：<a href="admin.aspx" style="color:#fff">管理员列表</a> | <a href="admin.aspx?Action=ADD" style="color:#fff">添加管理员</a></td></tr>
    </table>
    <table id="addT" runat="server" width="100%" cellspacing="1">
        <tr><td class="title" colspan="2">添加管理员</td></tr>
        <tr class="td"><td width="120">用户名：</td><td><asp:TextBox ID="username" runat="server"></asp:TextBox></td></tr>
        <tr class="td"><td>密　码：</td><td><asp:TextBox ID="password1" runat="server" TextMode="Password"></asp:TextBox> 不能少于6位</td></tr>
        <tr class="td"><td>确认密码：</td><td><asp:TextBox ID="password2" runat="server" TextMode="Password"></asp:TextBox></td></tr>
        <tr class="td"><td>权　限：</td><td><asp:DropDownList ID="purview" runat="server"><asp:ListItem Value="1">普通管理员</asp:ListItem></asp:DropDownList></td></tr>
        <tr class="td"><td>多人登陆：</td><td><asp:DropDownList ID="multilogin" runat="server"><asp:ListItem Value="1">允许</asp:ListItem><asp:ListItem Value="0">不允许</asp:ListItem></asp:DropDownList></td></tr>
        <tr class="td"><td></td><td><asp:Button ID="ImageButton1" runat="server" Text="添 加" OnClick="ImageButton1_Click" /></td></tr>
    </table>
    <asp:DataList ID="alladmin" runat="server" Width="100%" CellSpacing="1" HeaderStyle-CssClass="title" ItemStyle-CssClass="td" OnItemCommand="alladmin_ItemCommand">
        <HeaderTemplate>选择</td><td class="title">ID</td><td class="title">用户名</td><td class="title">权限</td><td class="title">多人登陆</td><td class="title">最后登陆时间</td><td class="title">最后登陆IP</td><td class="title">操作</HeaderTemplate>
        <ItemTemplate><input type="checkbox" name="delid" value="<%# Eval("ID") %>" /></td><td class="td"><%# Eval("ID") %></td><td class="td"><%# Eval("UserName") %></td><td class="td"><%# Eval("Purview").ToString() == "2" ? "超级管理员" : "普通管理员" %></td><td class="td"><%# Eval("MultiLogin").ToString() == "0" ? "不允许" : "允许" %></td><td class="td"><%# Eval("LoginTime") %></td><td class="td"><%# Eval("LoginIp") %></td><td class="td">
            <asp:LinkButton ID="Edit" runat="server" CommandName="修改" CommandArgument='<%# Eval("ID") %>'>修改</asp:LinkButton>
            <asp:LinkButton ID="Del" runat="server" CommandName="删除" CommandArgument='<%# Eval("ID") %>' OnClientClick="return confirm('确定要删除该管理员吗？');">删除</asp:LinkButton></ItemTemplate>
    </asp:DataList>
    <asp:Button ID="delall" runat="server" Text="删除选中" OnClick="delall_Click" OnClientClick="return confirm('确定要删除选中的管理员吗？');" />
    <asp:Label ID="pagelist" runat="server"></asp:Label>
    <table id="editT" runat="server" width="100%" cellspacing="1">
        <tr><td class="title" colspan="2">修改管理员：<asp:Label ID="Ename" runat="server"></asp:Label><asp:HiddenField ID="EID" runat="server" /></td></tr>
        <tr class="td"><td width="120">用户名：</td><td><asp:TextBox ID="Eusername" runat="server"></asp:TextBox></td></tr>
        <tr class="td"><td>新密码：</td><td><asp:TextBox ID="Epassword1" runat="server" TextMode="Password"></asp:TextBox> 不修改请留空</td></tr>
        <tr class="td"><td>确认密码：</td><td><asp:TextBox ID="Epassword2" runat="server" TextMode="Password"></asp:TextBox></td></tr>
        <tr class="td"><td>权　限：</td><td><asp:DropDownList ID="Epurview" runat="server"><asp:ListItem Value="1">普通管理员</asp:ListItem><asp:ListItem Value="2">超级管理员</asp:ListItem></asp:DropDownList></td></tr>
        <tr class="td"><td>多人登陆：</td><td><asp:DropDownList ID="Emultilogin" runat="server"><asp:ListItem Value="1">允许</asp:ListItem><asp:ListItem Value="0">不允许</asp:ListItem></asp:DropDownList></td></tr>
        <tr class="td"><td></td><td><asp:Button ID="ImageButton3" runat="server" Text="修 改" OnClick="ImageButton3_Click" />
            <asp:Button ID="ImageButton4" runat="server" Text="取 消" OnClick="ImageButton4_Click" /></td></tr>
    </table>
    </form>
</body>
</html>
