<%@ Page Language="C#" AutoEventWireup="true" Inherits="Admin_Top" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>网站管理后台</title>
    <link href="css/admin.css" rel="stylesheet" type="text/css" />
</head>
<body>
    <form id="form1" runat="server">
    <table width="100%" class="title">
        <tr>
            <td>网站管理后台</td>
            <td align="right">当前用户：<asp:Label ID="adminusername" runat="server"></asp:Label>
                | <a href="../" target="_blank" style="color:#fff">网站首页</a>
                | <a href="Admin_Edit.aspx" target="right" style="color:#fff">修改密码</a>
                | <a href="LoginOut.aspx" target="_top" style="color:#fff">退出登陆</a></td>
        </tr>
    </table>
    </form>
</body>
</html>
