<%@ Page Language="C#" AutoEventWireup="true" Inherits="Install_Default" %>
<!DOCTYPE html>
<html>
<head>
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>网站安装</title>
    <link href="../Admin/css/admin.css" rel="stylesheet" type="text/css" />
</head>
<body>
    <div class="msg">
        <h3>企业网站管理系统安装向导</h3>
        <ul>
            <li>安装前请确认网站目录下的 Web.Config 文件可写。</li>
            <li>请将数据库文件放到安全的目录，并在下一步填写它的路径。</li>
            <li>安装完成后请删除 Install 目录下的所有文件。</li>
        </ul>
        <p><a href="Step1.aspx">下一步：填写网站信息</a></p>
    </div>
</body>
</html>
