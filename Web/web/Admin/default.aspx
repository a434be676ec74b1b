<%@ Page Language="C#" AutoEventWireup="true" Inherits="Admin_M_Default" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Frameset//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-frameset.dtd">
<html>
<head>
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>网站管理后台</title>
</head>
<frameset rows="50,*" frameborder="0" border="0">
    <frame name="top" src="Top.aspx" scrolling="no" noresize="noresize" />
    <frameset cols="180,*" frameborder="0" border="0">
        <frame name="left" src="LeftTree.aspx" scrolling="auto" />
        <frame name="right" src="M_Default.aspx" scrolling="auto" />
    </frameset>
</frameset>
</html>
