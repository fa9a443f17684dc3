<%@ Page Language="C#" MasterPageFile="~/MasterPages/Logon.master" CodeBehind="DenegarSolicitud_Form.aspx.cs" Inherits="DenegarSolicitud_Form" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <table>
        <tr><td>Solicitante:</td><td><asp:DropDownList ID="ddlUsuario" runat="server" /></td></tr>
        <tr><td>Motivo:</td><td><asp:TextBox ID="txtMessage" runat="server" TextMode="MultiLine" Rows="3" Columns="50" /></td></tr>
    </table>
    <asp:Button ID="Button1" runat="server" Text="Denegar" OnClick="Button1_Click" />
    <asp:Button ID="Button2" runat="server" Text="Volver" OnClick="Button2_Click" />
</asp:Content>
