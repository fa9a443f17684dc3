<%@ Page Language="C#" MasterPageFile="~/MasterPages/Logon.master" CodeBehind="Intranet/SGCPD/SolicitudPrestamo_Form.aspx.cs" Inherits="SolicitudPrestamo_Form" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <table>
        <tr><td>Descripcion:</td><td><asp:TextBox ID="txtDescripcion" runat="server" TextMode="MultiLine" Rows="3" Columns="50" /></td></tr>
        <tr><td>Id Tramite:</td><td><asp:TextBox ID="txtIdTramite" runat="server" />
            <a href="#" onclick="window.open('DocumentoTramite.aspx', 'tramite', 'width=700,height=400,scrollbars=yes'); return false;">Buscar documento</a></td></tr>
        <tr><td>Usuario:</td><td><asp:DropDownList ID="ddlUsuarios" runat="server" /></td></tr>
        <tr><td>Gerencia:</td><td><asp:DropDownList ID="ddlGerencia" runat="server" /></td></tr>
        <tr><td>Archivo:</td><td><asp:DropDownList ID="ddlArchivo" runat="server" /></td></tr>
    </table>
    <asp:Button ID="Button1" runat="server" Text="Registrar" OnClick="Button1_Click" />
</asp:Content>
