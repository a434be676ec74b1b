<%@ Page Language="C#" AutoEventWireup="true" Inherits="Admin_Admin_Edit" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>修改资料</title>
    <link href="css/admin.css" rel="stylesheet" type="text/css" />
</head>
<body>
    <form id="form1" runat="server">
    <table width="100%" cellspacing="1">
        <tr><td class="title" colspan="2">修改我的资料<asp:HiddenField ID="EID" runat="server" /></td></tr>
        <tr class="td"><td width="120">用户名：</td><td><asp:TextBox ID="username" runat="server"></asp:TextBox></td></tr>
        <tr class="td"><td>新密码：</td><td><asp:TextBox ID="password1" runat="server" TextMode="Password"></asp:TextBox> 不修改请留空，不能少于6位</td></tr>
        <tr class="td"><td>确认密码：</td><td><asp:TextBox ID="password2" runat="server" TextMode="Password"></asp:TextBox></td></tr>
        <tr class="td"><td>权　限：</td><td><asp:DropDownList ID="purview" runat="server" Enabled="false"></asp:DropDownList></td></tr>
        <tr class="td"><td>多人登陆：</td><td><asp:DropDownList ID="multilogin" runat="server"><asp:ListItem Value="1">允许</asp:ListItem><asp:ListItem Value="0">不允许</asp:ListItem></asp:DropDownList></td></tr>
        <tr class="td"><td></td><td><asp:Button ID="ImageButton3" runat="server" Text="修 改" OnClick="ImageButton3_Click" /></td></tr>
    </table>
    </form>
</body>
</html>
