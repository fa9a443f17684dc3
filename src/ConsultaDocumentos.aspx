<%@ Page Language="C#" MasterPageFile="~/MasterPages/Logon.master" CodeBehind="ConsultaDocumentos.aspx.cs" Inherits="ConsultaDocumentos_Form" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <table>
        <tr><td>Gerencia:</td><td><asp:DropDownList ID="ddlGerencia" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlGerencia_SelectedIndexChanged" /></td></tr>
        <tr><td>Area:</td><td><anthem:DropDownList ID="ddlArea" runat="server" /></td></tr>
        <tr><td>Tipo de Documento:</td><td><anthem:DropDownList ID="ddlTipoDocumento" runat="server" /></td></tr>
        <tr><td>Estado:</td><td><asp:DropDownList ID="ddlEstado" runat="server" /></td></tr>
        <tr><td>Archivo:</td><td><asp:DropDownList ID="ddlArchivo" runat="server" /></td></tr>
        <tr><td>Tipo de Proceso:</td><td><asp:DropDownList ID="ddlTipoProceso" runat="server" /></td></tr>
        <tr><td>Descripcion:</td><td><asp:TextBox ID="txtdescripcion" runat="server" /></td></tr>
        <tr><td>Codigo Documento:</td><td><asp:TextBox ID="txtcoddocumento" runat="server" /></td></tr>
    </table>
    <asp:Button ID="btnBuscar" runat="server" Text="Buscar" OnClick="btnBuscar_Click2" />
    <asp:Button ID="btnNuevo" runat="server" Text="Nuevo" OnClick="btnNuevo_Click" />
    <asp:GridView ID="gvw_Datos" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="10" DataKeyNames="IdDocumento"
        OnSelectedIndexChanged="gvw_Datos_SelectedIndexChanged" OnRowCreated="gvw_Datos_RowCreated" OnPageIndexChanging="gvw_Datos_PageIndexChanging">
        <Columns>
            <asp:BoundField DataField="IdDocumento" HeaderText="Id" />
            <asp:BoundField DataField="CodigoDocumento" HeaderText="Codigo Documento" />
            <asp:BoundField DataField="Descripcion" HeaderText="Descripcion" />
            <asp:BoundField DataField="Numero" HeaderText="Numero" />
            <asp:BoundField DataField="Anho" HeaderText="Año" />
            <asp:BoundField DataField="Fecha" HeaderText="Fecha" DataFormatString="{0:dd/MM/yyyy}" />
            <asp:BoundField DataField="IdTramite" HeaderText="Id Tramite" />
            <asp:BoundField DataField="UbicacionFisica" HeaderText="Ubicacion" />
            <asp:BoundField DataField="Estado" HeaderText="Estado" />
            <asp:ButtonField CommandName="Select" Text="Ver" />
            <asp:BoundField DataField="IdDocumento_Temp" />
        </Columns>
    </asp:GridView>
</asp:Content>
