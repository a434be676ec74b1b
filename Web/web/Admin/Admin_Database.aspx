<%@ Page Language="C#" AutoEventWireup="true" Inherits="Admin_Admin_Database" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>数据库管理</title>
    <link href="css/admin.css" rel="stylesheet" type="text/css" />
</head>
<body>
    <form id="form1" runat="server">
    <table width="100%" cellspacing="1">
        <tr><td class="title">数据库管理：<asp:Button ID="Button1" runat="server" Text="备份数据库" OnClick="Button1_Click" />
            <asp:Button ID="Button2" runat="server" Text="还原数据库" OnClick="Button2_Click" />
            <asp:Button ID="Button3" runat="server" Text="压缩数据库" OnClick="Button3_Click" /></td></tr>
    </table>
    <table id="eBackup" runat="server" width="100%" cellspacing="1">
        <tr><td class="title" colspan="2">备份数据库</td></tr>
        <tr class="td"><td width="120">备份目录：</td><td><asp:TextBox ID="backupFile" runat="server" Width="300px"></asp:TextBox> 相对网站根目录，如 /App_Data/Backup/，留空为根目录</td></tr>
        <tr class="td"><td>备份文件名：</td><td><asp:TextBox ID="backupName" runat="server" Width="200px"></asp:TextBox> 如 backup.mdb</td></tr>
        <tr class="td"><td></td><td><asp:Button ID="Button4" runat="server" Text=" 备  份 " OnClick="Button4_Click" /></td></tr>
    </table>
    <table id="eRestore" runat="server" width="100%" cellspacing="1">
        <tr><td class="title" colspan="2">还原数据库</td></tr>
        <tr class="td"><td width="120">备份文件路径：</td><td><asp:TextBox ID="RestoreFile" runat="server" Width="300px"></asp:TextBox> 相对路径，如 /App_Data/Backup/backup.mdb</td></tr>
        <tr class="td"><td></td><td><asp:Button ID="Button5" runat="server" Text=" 还  原 " OnClick="Button5_Click" OnClientClick="return confirm('还原后当前数据将被备份数据覆盖，确定要还原吗？');" /></td></tr>
    </table>
    <table id="eCompression" runat="server" width="100%" cellspacing="1">
        <tr><td class="title">压缩数据库</td></tr>
        <tr class="td"><td>压缩数据库可以减小数据库文件的大小，压缩前请先备份数据库。</td></tr>
        <tr class="td"><td><asp:Button ID="Button6" runat="server" Text=" 压  缩 " OnClick="Button6_Click" /></td></tr>
    </table>
    </form>
</body>
</html>
