<%@ Control Language="C#" AutoEventWireup="true" Inherits="Admin_ImgUpload" %>
<div class="imgupload">
    <asp:Label ID="eupname" runat="server"></asp:Label>
    <asp:TextBox ID="PicUrl" runat="server" Width="300px"></asp:TextBox>
    <asp:Button ID="Button4" runat="server" OnClick="Button4_Click" CausesValidation="false" />
    <br />
    <asp:FileUpload ID="FileUpload1" runat="server" />
    <asp:Button ID="Button3" runat="server" Text="上传" OnClick="Button3_Click" CausesValidation="false" />
    <asp:Label ID="eUpload" runat="server" ForeColor="Red"></asp:Label>
    <br />
    <asp:Label ID="eintro" runat="server"></asp:Label>
</div>
