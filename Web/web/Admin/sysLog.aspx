<%@ Page Language="C#" AutoEventWireup="true" Inherits="Admin_sysLog" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>系统日志</title>
    <link href="css/admin.css" rel="stylesheet" type="text/css" />
</head>
<body>
    <form id="form1" runat="server">
    <table width="100%" cellspacing="1">
        <tr><td class="title">选择</td><td class="title">ID</td><td class="title">用户名</td><td class="title">时间</td><td class="title">类型</td><td class="title">IP</td><td class="title">内容</td></tr>
        <asp:Repeater ID="alllog" runat="server">
            <ItemTemplate>
        <tr class="td"><td><input type="checkbox" name="delid" value="<%# Eval("LogID") %>" /></td><td><%# Eval("LogID") %></td><td><%# Eval("UserName") %></td><td><%# Eval("LogTime") %></td>
            <td><%# Eval("LogType").ToString() == "1" ? "成功" : Eval("LogType").ToString() == "2" ? "<font color='red'>失败</font>" : "上传" %></td><td><%# Eval("LogIP") %></td><td><%# Eval("LogContent") %></td></tr>
            </ItemTemplate>
        </asp:Repeater>
        <tr class="td"><td colspan="7"><asp:Button ID="delall" runat="server" Text="删除选中" OnClick="delall_Click" /> 系统自动保存最近三天的日志。 <asp:Label ID="pagelist" runat="server"></asp:Label></td></tr>
    </table>
    </form>
</body>
</html>
