<%@ Page Language="C#" AutoEventWireup="true" Inherits="Admin_GuestBook_GuestBook" ValidateRequest="false" %>
<%@ Register Assembly="Z_Web" Namespace="FredCK.FCKeditorV2" TagPrefix="FCKeditorV2" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>留言管理</title>
    <link href="../css/admin.css" rel="stylesheet" type="text/css" />
</head>
<body>
    <form id="form1" runat="server">
    <table width="100%" cellspacing="1">
        <tr><td class="title"><asp:Label ID="eTitle" runat="server"></asp:Label></td></tr>
    </table>
    <asp:DataList ID="BookList" runat="server" Width="100%" OnItemDataBound="BookList_dataBind" OnItemCommand="BookList_ItemCommand">
        <ItemTemplate>
            <table width="100%" cellspacing="1">
                <tr><td class="menubg2"><input type="checkbox" name="delid" value="<%# Eval("GuestBookID") %>" />
                    <b><%# Eval("Title") %></b>　<%# Eval("UserName") %>　<%# Eval("AddTime") %>　<%# (bool)Eval("isChecked") ? "已审核" : "未审核" %>
                    　<asp:LinkButton ID="LinkButton1" runat="server" CommandArgument='<%# Eval("GuestBookID") %>'></asp:LinkButton>
                    　<asp:LinkButton ID="LinkButton2" runat="server" CommandName="编辑" CommandArgument='<%# Eval("GuestBookID") %>'>编辑/回复</asp:LinkButton>
                    　<asp:LinkButton ID="LinkButton3" runat="server" CommandName="删除" CommandArgument='<%# Eval("GuestBookID") %>' OnClientClick="return confirm('确定要删除该留言吗？');">删除</asp:LinkButton></td></tr>
                <tr><td class="td"><%# Eval("Content") %></td></tr>
                <tr><td class="td">回复：<%# Eval("ReplyContent") %></td></tr>
            </table>
        </ItemTemplate>
        <FooterTemplate>
            <asp:Button ID="Button3" runat="server" Text="审核所选" OnClick="Button3_Click" />
            <asp:Button ID="Button2" runat="server" Text="取消审核所选" OnClick="Button2_Click" />
            <asp:Button ID="Button4" runat="server" Text="删除所选" OnClick="Button4_Click" OnClientClick="return confirm('确定要删除所选留言吗？');" />
        </FooterTemplate>
    </asp:DataList>
    <div><asp:Label ID="pagelist" runat="server"></asp:Label></div>
    <table id="reply" runat="server" width="100%" cellspacing="1">
        <tr><td class="td" width="120">留言人</td><td class="td"><asp:Label ID="username" runat="server"></asp:Label>（<asp:Label ID="sex" runat="server"></asp:Label>）　<asp:Label ID="addtime" runat="server"></asp:Label></td></tr>
        <tr><td class="td">联系方式</td><td class="td">QQ：<asp:Label ID="qq" runat="server"></asp:Label>　Email：<asp:Label ID="email" runat="server"></asp:Label>　电话：<asp:Label ID="tel" runat="server"></asp:Label>　手机：<asp:Label ID="phone" runat="server"></asp:Label></td></tr>
        <tr><td class="td">标题</td><td class="td"><asp:TextBox ID="title" runat="server" Width="400px"></asp:TextBox></td></tr>
        <tr><td class="td">内容</td><td class="td"><FCKeditorV2:FCKeditor ID="content" runat="server" Height="200px"></FCKeditorV2:FCKeditor></td></tr>
        <tr><td class="td">回复</td><td class="td"><FCKeditorV2:FCKeditor ID="replycontent" runat="server" Height="200px"></FCKeditorV2:FCKeditor></td></tr>
        <tr><td class="td"><asp:HiddenField ID="gid" runat="server" /></td><td class="td"><asp:Button ID="Button6" runat="server" Text=" 回复/修改 " OnClick="Button6_Click" /></td></tr>
    </table>
    </form>
</body>
</html>
