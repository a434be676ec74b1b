<%@ Page Language="C#" AutoEventWireup="true" Inherits="Login1" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>管理员登陆</title>
    <link href="css/admin.css" rel="stylesheet" type="text/css" />
</head>
<body>
    <form id="form1" runat="server">
    <table class="msg" cellpadding="4">
        <tr><td colspan="2" class="title">管理员登陆</td></tr>
        <tr><td>用户名：</td><td><asp:TextBox ID="username" runat="server"></asp:TextBox></td></tr>
        <tr><td>密　码：</td><td><asp:TextBox ID="password" runat="server" TextMode="Password"></asp:TextBox></td></tr>
        <tr><td>验证码：</td><td><asp:TextBox ID="checkcode" runat="server" Width="60px"></asp:TextBox>
            <img src="../A/CheckCode.aspx" alt="验证码" onclick="this.src='../A/CheckCode.aspx?'+Math.random();" /></td></tr>
        <tr><td></td><td><asp:ImageButton ID="ImageButton1" runat="server" AlternateText="登陆" ImageUrl="images/login.gif" OnClick="ImageButton1_Click" /></td></tr>
    </table>
    </form>
</body>
</html>
