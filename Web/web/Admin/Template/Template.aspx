<%@ Page Language="C#" AutoEventWireup="true" Inherits="Admin_Template_Template" ValidateRequest="false" %>
<%@ Register Assembly="Z_Web" Namespace="FredCK.FCKeditorV2" TagPrefix="FCKeditorV2" %>
<!DOCTYPE html>
<html>
<head>
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>模板管理</title>
    <link href="../css/admin.css" rel="stylesheet" type="text/css" />
</head>
<body>
    <form id="form1" runat="server">
    <asp:Panel ID="Panel2" runat="server">
    <table width="100%" cellspacing="1">
        <tr><td colspan="8" class="title">模板管理　<a href="Template.aspx" style="color:#fff">全部模板</a>　<a href="Template.aspx?Action=ADD" style="color:#fff">添加模板</a></td></tr>
        <tr class="menubg2"><td>ID</td><td>模板名称</td><td>类型</td><td>频道</td><td>方案</td><td>默认</td><td>添加时间</td><td>操作</td></tr>
        <asp:Repeater ID="TemplateList" runat="server">
        <ItemTemplate>
        <tr class="td">
            <td><%# Eval("TemplateID") %></td>
            <td><%# Eval("TemplateName") %></td>
            <td><%# Eval("Type") %></td>
            <td><a href="Template.aspx?ChannelID=<%# Eval("ChannelID") %>"><%# Eval("ChannelID").ToString() == "0" ? "全站" : Eval("ChannelID") %></a></td>
            <td><a href="Template.aspx?ProjectID=<%# Eval("ProjectID") %>"><%# Eval("ProjectID") %></a></td>
            <td><%# Eval("IsDefault").ToString() == "1" ? "是" : "否" %></td>
            <td><%# Eval("AddTime") %></td>
            <td><a href="Template.aspx?Action=Edit&TID=<%# Eval("TemplateID") %>">修改</a>
                <a href="Template.aspx?Action=Del&TID=<%# Eval("TemplateID") %>&Key=<%# Z_BLL.Admin.LoginKey() %>" onclick="return confirm('确定要删除该模板吗？');">删除</a></td>
        </tr>
        </ItemTemplate>
        </asp:Repeater>
        <tr><td colspan="8" class="td">类型：1 首页，2 单页，3 文章频道，4 文章列表，5 文章内容，6 产品频道，7 产品列表，8 产品内容，9 友情链接，10 留言本，11 发表留言，12 订单查询，13 查看订单。点频道或方案只看该频道或方案的模板。</td></tr>
    </table>
    </asp:Panel>
    <asp:Panel ID="Panel1" runat="server">
    <table width="100%" cellspacing="1">
        <tr><td colspan="2" class="title">模板信息　<a href="Help.aspx" style="color:#fff">标签说明</a></td></tr>
        <tr><td class="td" width="120">模板名称</td><td class="td"><asp:TextBox ID="TemplateName" runat="server" Width="300px"></asp:TextBox></td></tr>
        <tr><td class="td">所属频道</td><td class="td"><asp:DropDownList ID="ChannelID" runat="server"><asp:ListItem Value="0">全站通用</asp:ListItem></asp:DropDownList></td></tr>
        <tr><td class="td">模板方案</td><td class="td"><asp:DropDownList ID="ProjectID" runat="server"></asp:DropDownList></td></tr>
        <tr><td class="td">模板类型</td><td class="td"><asp:DropDownList ID="TemplateType" runat="server">
            <asp:ListItem Value="1">首页</asp:ListItem><asp:ListItem Value="2">单页</asp:ListItem>
            <asp:ListItem Value="3">文章频道</asp:ListItem><asp:ListItem Value="4">文章列表</asp:ListItem><asp:ListItem Value="5">文章内容</asp:ListItem>
            <asp:ListItem Value="6">产品频道</asp:ListItem><asp:ListItem Value="7">产品列表</asp:ListItem><asp:ListItem Value="8">产品内容</asp:ListItem>
            <asp:ListItem Value="9">友情链接</asp:ListItem><asp:ListItem Value="10">留言本</asp:ListItem><asp:ListItem Value="11">发表留言</asp:ListItem>
            <asp:ListItem Value="12">订单查询</asp:ListItem><asp:ListItem Value="13">查看订单</asp:ListItem></asp:DropDownList></td></tr>
        <tr><td class="td">默认模板</td><td class="td"><asp:CheckBox ID="isDefault" runat="server" Text="设为该类型的默认模板" /></td></tr>
        <tr><td class="td">说明</td><td class="td"><asp:TextBox ID="intro" runat="server" Width="300px"></asp:TextBox></td></tr>
        <tr><td class="td">模板内容</td><td class="td"><FCKeditorV2:FCKeditor ID="TemplateContent" runat="server" Height="400px"></FCKeditorV2:FCKeditor></td></tr>
        <tr><td class="td"><asp:HiddenField ID="TemplateID" runat="server" /></td><td class="td">
            <asp:Button ID="ImageButton3" runat="server" Text="添加模板" CommandName="ADD" OnClick="ImageButton3_Click" />
            <asp:Button ID="ImageButton4" runat="server" Text=" 取　　消 " OnClick="ImageButton4_Click" /></td></tr>
    </table>
    </asp:Panel>
    </form>
</body>
</html>
