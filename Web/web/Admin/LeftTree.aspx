<%@ Page Language="C#" AutoEventWireup="true" Inherits="Admin_LeftTree" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>管理菜单</title>
    <link href="css/admin.css" rel="stylesheet" type="text/css" />
</head>
<body>
    <form id="form1" runat="server">
    <table width="100%" cellspacing="1">
        <tr><td class="title">系统管理</td></tr>
        <tr><td class="menubg1"><a href="Admin_Config.aspx" target="right">网站设置</a></td></tr>
        <tr><td class="menubg1"><a href="Admin_Channel.aspx" target="right">频道管理</a></td></tr>
        <tr><td class="menubg1"><a href="admin.aspx" target="right">管理员管理</a></td></tr>
        <tr><td class="menubg1"><a href="Admin_Edit.aspx" target="right">修改密码</a></td></tr>
        <tr><td class="menubg1"><a href="Admin_Database.aspx" target="right">数据库管理</a></td></tr>
        <tr><td class="menubg1"><a href="sysLog.aspx" target="right">系统日志</a></td></tr>
        <tr><td class="title">模板管理</td></tr>
        <tr><td class="menubg1"><a href="Template/TemplateClass.aspx" target="right">模板方案</a></td></tr>
        <tr><td class="menubg1"><a href="Template/Template.aspx" target="right">模板管理</a></td></tr>
        <tr><td class="menubg1"><a href="Template/Label.aspx" target="right">标签管理</a></td></tr>
        <tr><td class="menubg1"><a href="Template/LabelClass.aspx" target="right">标签分类</a></td></tr>
        <tr><td class="menubg1"><a href="Template/Help.aspx" target="right">标签帮助</a></td></tr>
        <asp:Repeater ID="lefttree" runat="server" OnItemDataBound="lefttree_ItemDataBound">
            <ItemTemplate>
                <tr><td class="title"><asp:Label ID="channelname" runat="server"></asp:Label></td></tr>
                <asp:Label ID="eContent" runat="server"></asp:Label>
            </ItemTemplate>
        </asp:Repeater>
        <tr><td class="title">其他管理</td></tr>
        <tr><td class="menubg1"><a href="Order/OrderForm.aspx?State=0" target="right">新订单</a></td></tr>
        <tr><td class="menubg1"><a href="Order/OrderForm.aspx?State=1" target="right">已处理订单</a></td></tr>
        <tr><td class="menubg1"><a href="GuestBook/GuestBook.aspx" target="right">留言管理</a></td></tr>
        <tr><td class="menubg1"><a href="FriendLink/FriendLink.aspx" target="right">友情链接</a></td></tr>
        <tr><td class="menubg1"><a href="PowerPoint/PowerPoint.aspx" target="right">幻灯片管理</a></td></tr>
        <tr><td class="menubg1"><a href="LoginOut.aspx" target="_top">退出登陆</a></td></tr>
    </table>
    </form>
</body>
</html>
