<%@ Page Language="C#" AutoEventWireup="true" Inherits="Admin_M_Default" %>
<!DOCTYPE html>
<html>
<head>
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>管理首页</title>
    <link href="css/admin.css" rel="stylesheet" type="text/css" />
</head>
<body>
    <div class="msg"><h3>欢迎使用网站管理系统</h3><ul><li>请从左侧菜单选择要管理的项目。</li></ul></div>
</body>
</html>
