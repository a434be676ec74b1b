<%@ Page Language="C#" AutoEventWireup="true" Inherits="Admin_FriendLink_FriendLink" %>
<%@ Register Src="~/Admin/ImgUpload.ascx" TagName="ImgUpload" TagPrefix="uc1" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>友情链接</title>
    <link href="../css/admin.css" rel="stylesheet" type="text/css" />
</head>
<body>
    <form id="form1" runat="server">
    <table width="100%" cellspacing="1">
        <tr><td class="title"><asp:Label ID="eTitle" runat="server"></asp:Label>　<a href="FriendLink.aspx?Action=ADD" style="color:#fff">添加友情链接</a></td></tr>
    </table>
    <asp:DataList ID="LinkList" runat="server" Width="100%" OnItemCommand="LinkList_ItemCommand">
        <HeaderTemplate><table width="100%" cellspacing="1" style="table-layout:fixed"><tr class="menubg2"><td width="5%">选择</td><td width="15%">名称</td><td width="25%">地址</td><td>类型</td><td>LOGO</td><td>排序</td><td>显示</td><td>首页</td><td>操作</td></tr></table></HeaderTemplate>
        <ItemTemplate>
            <table width="100%" cellspacing="1" style="table-layout:fixed"><tr class="td">
                <td width="5%"><input type="checkbox" name="delid" value="<%# Eval("LinkID") %>" /></td>
                <td width="15%"><%# LenStr(Eval("LinkName").ToString(), 20) %></td>
                <td width="25%"><%# LenStr(Eval("LinkUrl").ToString(), 40) %></td>
                <td><%# Eval("LinkType").ToString() == "1" ? "LOGO链接" : "文字链接" %></td>
                <td><%# Eval("LinkLOGO") %></td>
                <td><%# Eval("OrderID") %></td>
                <td><%# (bool)Eval("Display") ? "是" : "否" %></td>
                <td><%# (bool)Eval("isIndex") ? "是" : "否" %></td>
                <td><asp:LinkButton ID="LinkButton1" runat="server" CommandName="编辑" CommandArgument='<%# Eval("LinkID") %>'>修改</asp:LinkButton>
                    <asp:LinkButton ID="LinkButton2" runat="server" CommandName="删除" CommandArgument='<%# Eval("LinkID") %>' OnClientClick="return confirm('确定要删除该链接吗？');">删除</asp:LinkButton></td>
            </tr></table>
        </ItemTemplate>
        <FooterTemplate>
            <asp:Button ID="Button4" runat="server" Text="删除所选" OnClick="Button4_Click" OnClientClick="return confirm('确定要删除所选链接吗？');" />
        </FooterTemplate>
    </asp:DataList>
    <div><asp:Label ID="pagelist" runat="server"></asp:Label></div>
    <table id="addlink" runat="server" width="100%" cellspacing="1">
        <tr><td class="td" width="120">链接类型</td><td class="td"><asp:RadioButtonList ID="type" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow">
            <asp:ListItem Value="0" Selected="True">文字链接</asp:ListItem><asp:ListItem Value="1">LOGO链接</asp:ListItem></asp:RadioButtonList></td></tr>
        <tr><td class="td">网站名称</td><td class="td"><asp:TextBox ID="linkname" runat="server" Width="300px"></asp:TextBox></td></tr>
        <tr><td class="td">网站地址</td><td class="td"><asp:TextBox ID="linkurl" runat="server" Width="300px" Text="http://"></asp:TextBox></td></tr>
        <tr><td class="td">网站LOGO</td><td class="td"><uc1:ImgUpload ID="ImgUpload1" runat="server" upname="LOGO地址" upfilePath="FriendLink" InceptMaxFile="200" intro="LOGO链接时填写，允许上传jpg,gif,png,bmp格式的图片，大小不超过200KB" /></td></tr>
        <tr><td class="td">网站简介</td><td class="td"><asp:TextBox ID="intro" runat="server" TextMode="MultiLine" Rows="3" Width="300px"></asp:TextBox></td></tr>
        <tr><td class="td">排序</td><td class="td"><asp:TextBox ID="orderid" runat="server" Width="60px" Text="0"></asp:TextBox></td></tr>
        <tr><td class="td">是否显示</td><td class="td"><asp:RadioButtonList ID="display" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow">
            <asp:ListItem Value="True" Selected="True">显示</asp:ListItem><asp:ListItem Value="False">不显示</asp:ListItem></asp:RadioButtonList></td></tr>
        <tr><td class="td">首页显示</td><td class="td"><asp:RadioButtonList ID="isindex" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow">
            <asp:ListItem Value="True" Selected="True">是</asp:ListItem><asp:ListItem Value="False">否</asp:ListItem></asp:RadioButtonList></td></tr>
        <tr><td class="td"><asp:HiddenField ID="fid" runat="server" /></td><td class="td">
            <asp:Button ID="Button1" runat="server" Text=" 添 加 链 接 " OnClick="Button1_Click" />
            <asp:Button ID="Button2" runat="server" Text=" 取　　消 " OnClick="Button2_Click" /></td></tr>
    </table>
    </form>
</body>
</html>
