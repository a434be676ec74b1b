<%@ Page Language="C#" AutoEventWireup="true" Inherits="Install_Step1" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>网站安装 - 填写网站信息</title>
    <link href="../Admin/css/admin.css" rel="stylesheet" type="text/css" />
</head>
<body>
    <form id="form1" runat="server">
    <table class="msg" cellspacing="1">
        <tr><td class="title" colspan="2">填写网站信息</td></tr>
        <tr class="td"><td width="120">网站名称：</td><td><asp:TextBox ID="TextBox1" runat="server" Width="250px"></asp:TextBox></td></tr>
        <tr class="td"><td>网站地址：</td><td><asp:TextBox ID="TextBox2" runat="server" Width="250px"></asp:TextBox> 如 http://www.abc.com/</td></tr>
        <tr class="td"><td>安装目录：</td><td><asp:TextBox ID="TextBox3" runat="server" Width="250px"></asp:TextBox> 以 / 结尾</td></tr>
        <tr class="td"><td>数据库路径：</td><td><asp:TextBox ID="TextBox4" runat="server" Width="250px"></asp:TextBox></td></tr>
        <tr class="td"><td>Cookie名称：</td><td><asp:TextBox ID="TextBox5" runat="server" Width="250px"></asp:TextBox></td></tr>
        <tr class="td"><td>版权信息：</td><td><asp:TextBox ID="TextBox6" runat="server" Width="250px"></asp:TextBox></td></tr>
        <tr class="td"><td></td><td><asp:Button ID="Button1" runat="server" Text=" 安  装 " OnClick="Button1_Click" /></td></tr>
    </table>
    </form>
</body>
</html>
