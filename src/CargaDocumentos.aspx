<%@ Page Language="C#" MasterPageFile="~/MasterPages/Logon.master" CodeBehind="Documentos/CargaDocumentos/CargaDocumentos.aspx.cs" Inherits="Prestamos_CargaDocumentos" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <table>
        <tr><td>Excel (.xls, hoja1):</td><td><asp:FileUpload ID="fupExcel" runat="server" /> <asp:Button ID="btnCargar" runat="server" Text="Cargar" OnClick="btnCargar_Click" /></td></tr>
        <tr><td>Archivo cargado:</td><td><asp:TextBox ID="txtExcel" runat="server" ReadOnly="true" Columns="60" /></td></tr>
        <tr><td>Carpeta de documentos:</td><td><asp:TextBox ID="txtFolder" runat="server" Columns="60" /></td></tr>
        <tr><td>Carpeta destino:</td><td><asp:TextBox ID="txtRuta" runat="server" Columns="60" /></td></tr>
    </table>
    <asp:Button ID="btnMigrar" runat="server" Text="Migrar" Enabled="false" OnClick="btnMigrar_Click" />
    <asp:Button ID="btnCompletar" runat="server" Text="Completar" Visible="false" OnClick="btnCompletar_Click" />
</asp:Content>
