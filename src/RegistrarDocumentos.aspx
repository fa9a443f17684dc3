<%@ Page Language="C#" MasterPageFile="~/MasterPages/Logon.master" CodeBehind="Intranet/SGCPD/RegistrarDocumentos_Form.aspx.cs" Inherits="RegistrarDocumentos_Form" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h4><asp:Label ID="Label5" runat="server" Text="Nuevo Documento" /></h4>
    <asp:HiddenField ID="txt_Codigo" runat="server" />
    <asp:HiddenField ID="hdnIdTemporal" runat="server" />
    <table>
        <tr><td>Gerencia:</td><td><asp:DropDownList ID="ddlGerencia" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlGerencia_SelectedIndexChanged" /></td></tr>
        <tr><td>Area:</td><td><anthem:DropDownList ID="ddlArea" runat="server" /></td></tr>
        <tr><td><anthem:Label ID="lblcartera" runat="server" Text="Cartera:" Visible="false" /></td>
            <td><anthem:DropDownList ID="ddlCartera" runat="server" Visible="false" /></td></tr>
        <tr><td>Tipo de Documento:</td><td><anthem:DropDownList ID="ddlTipoDocumento" runat="server" /></td></tr>
        <tr><td>Tipo de Proceso:</td><td><asp:DropDownList ID="ddlTipoProceso" runat="server" /></td></tr>
        <tr><td>Archivo:</td><td><asp:DropDownList ID="ddlArchivo" runat="server" /></td></tr>
        <tr><td>Id Tramite:</td><td><asp:TextBox ID="txtIdTramite" runat="server" /></td></tr>
        <tr><td>Año:</td><td><asp:TextBox ID="txtAnho" runat="server" MaxLength="4" /></td></tr>
        <tr><td>Numero:</td><td><asp:TextBox ID="txtNumero" runat="server" /></td></tr>
        <tr><td>Codigo Documento:</td><td><asp:TextBox ID="txtCodigoDocumento" runat="server" /></td></tr>
        <tr><td>Descripcion:</td><td><asp:TextBox ID="txtDescripcion" runat="server" TextMode="MultiLine" Rows="3" Columns="50" /></td></tr>
        <tr><td>Ubicacion Fisica:</td><td><asp:TextBox ID="txtUbicacion" runat="server" /></td></tr>
        <tr><td>Fecha:</td><td><anthem:TextBox ID="txt_Fecha" runat="server" />
            <asp:ImageButton ID="ImageButton2" runat="server" AlternateText="Calendario" OnClick="ImageButton2_Click" />
            <asp:Calendar ID="Calendar1" runat="server" Visible="false" OnSelectionChanged="Calendar1_SelectionChanged" /></td></tr>
        <tr><td>Estado:</td><td><asp:DropDownList ID="ddlEstadoDocumento" runat="server" /></td></tr>
        <tr><td>Adjuntos:</td><td><asp:Image ID="imgAdjuntos" runat="server" AlternateText="Adjuntos" style="cursor:pointer" /></td></tr>
    </table>
    <asp:Button ID="Button1" runat="server" Text="Grabar" OnClick="Button1_Click" />
    <asp:Button ID="Button2" runat="server" Text="Volver" Visible="false" OnClick="Button2_Click" />
</asp:Content>
