<%@ Page Language="C#" AutoEventWireup="true" Inherits="Admin_Admin_Channel" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>频道管理</title>
    <link href="css/admin.css" rel="stylesheet" type="text/css" />
</head>
<body>
    <form id="form1" runat="server">
    <table width="100%" cellspacing="1">
        <tr><td class="title">频道管理：<a href="Admin_Channel.aspx" style="color:#fff">频道列表</a> | <a href="Admin_Channel.aspx?Action=ADD" style="color:#fff">新增频道</a></td></tr>
    </table>
    <table id="addT" runat="server" width="100%" cellspacing="1">
        <tr><td class="title" colspan="2"><asp:Label ID="eLabel" runat="server"></asp:Label><asp:HiddenField ID="CID" runat="server" /></td></tr>
        <tr class="td"><td width="120">频道标题：</td><td><asp:TextBox ID="channelname" runat="server" Width="200px"></asp:TextBox></td></tr>
        <tr class="td"><td>项目名称：</td><td><asp:TextBox ID="itemname" runat="server" Width="200px"></asp:TextBox> 如：新闻、产品</td></tr>
        <tr class="td"><td>频道类别：</td><td><asp:DropDownList ID="type" runat="server">
            <asp:ListItem Value="1">文章频道</asp:ListItem><asp:ListItem Value="2">单页信息</asp:ListItem>
            <asp:ListItem Value="3">产品系统</asp:ListItem><asp:ListItem Value="0">外部链接</asp:ListItem></asp:DropDownList></td></tr>
        <tr class="td"><td>链接地址：</td><td><asp:TextBox ID="ChannelUrl" runat="server" Width="300px"></asp:TextBox> 外部链接频道填写</td></tr>
        <tr class="td"><td>打开方式：</td><td><asp:DropDownList ID="Target" runat="server">
            <asp:ListItem Value="_self">原窗口</asp:ListItem><asp:ListItem Value="_blank">新窗口</asp:ListItem></asp:DropDownList></td></tr>
        <tr class="td"><td>META关键字：</td><td><asp:TextBox ID="MetaKey" runat="server" Width="300px"></asp:TextBox></td></tr>
        <tr class="td"><td>频道简介：</td><td><asp:TextBox ID="intro" runat="server" TextMode="MultiLine" Rows="4" Width="300px"></asp:TextBox></td></tr>
        <tr class="td"><td>是否显示：</td><td><asp:DropDownList ID="display" runat="server">
            <asp:ListItem Value="True">显示</asp:ListItem><asp:ListItem Value="False">不显示</asp:ListItem></asp:DropDownList></td></tr>
        <tr class="td"><td>使用分类：</td><td><asp:DropDownList ID="showclass" runat="server">
            <asp:ListItem Value="True">是</asp:ListItem><asp:ListItem Value="False">否</asp:ListItem></asp:DropDownList></td></tr>
        <tr class="td"><td>排序：</td><td><asp:TextBox ID="orderid" runat="server" Width="60px"></asp:TextBox> 数字越小越靠前</td></tr>
        <tr class="td"><td></td><td><asp:Button ID="Button2" runat="server" Text=" 添  加 " CommandName="添加" OnClick="Button2_Click" /></td></tr>
    </table>
    <asp:DataList ID="allchannel" runat="server" Width="100%" CellSpacing="1" HeaderStyle-CssClass="title" ItemStyle-CssClass="td" OnItemCommand="allchannel_ItemCommand">
        <HeaderTemplate>ID</td><td class="title">频道标题</td><td class="title">项目名称</td><td class="title">类别</td><td class="title">显示</td><td class="title">排序</td><td class="title">操作</HeaderTemplate>
        <ItemTemplate><%# Eval("ChannelID") %></td><td class="td"><%# Eval("ChannelName") %></td><td class="td"><%# Eval("ItemName") %></td><td class="td"><%# channelType((int)Eval("Type")) %></td><td class="td"><%# (bool)Eval("Display") ? "显示" : "不显示" %></td><td class="td"><%# Eval("OrderID") %></td><td class="td">
            <asp:LinkButton ID="Edit" runat="server" CommandName="修改" CommandArgument='<%# Eval("ChannelID") %>'>修改</asp:LinkButton>
            <asp:LinkButton ID="Del" runat="server" CommandName="删除" CommandArgument='<%# Eval("ChannelID") %>' OnClientClick="return confirm('删除频道将删除该频道下的所有分类和信息，确定要删除吗？');">删除</asp:LinkButton></ItemTemplate>
    </asp:DataList>
    <asp:Label ID="pagelist" runat="server"></asp:Label>
    </form>
</body>
</html>
