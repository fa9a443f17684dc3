<%@ Page Language="C#" MasterPageFile="~/MasterPages/Logon.master" CodeBehind="Presentation/StdArchivos_Distribucion/AtenderSolicitudes_Form.aspx.cs" Inherits="AtenderSolicitudes_Form" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <table>
        <tr><td>Archivo:</td><td><asp:DropDownList ID="ddlArchivo" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlArchivo_SelectedIndexChanged" /></td></tr>
        <tr><td>Area:</td><td><asp:DropDownList ID="ddlArea" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlArea_SelectedIndexChanged" /></td></tr>
        <tr><td>Usuario:</td><td><asp:DropDownList ID="ddUsuario" runat="server" /></td></tr>
    </table>
    <asp:Button ID="Button2" runat="server" Text="Buscar" OnClick="Button2_Click" />
    <asp:Button ID="Button5" runat="server" Text="Reporte" OnClick="Button5_Click" />
    <asp:GridView ID="gvw_Datos" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="10"
        OnRowCommand="GridView1_RowCommand" OnRowCreated="gvw_Datos_RowCreated" OnPageIndexChanging="gvw_Datos_PageIndexChanging"
        OnRowDeleting="GridView1_RowDeleting" OnRowEditing="GridView1_RowEditing" OnSelectedIndexChanged="gvw_Datos_SelectedIndexChanged">
        <Columns>
            <asp:BoundField DataField="IdSolicitud" HeaderText="Nro" />
            <asp:BoundField DataField="Fecha" HeaderText="Fecha" />
            <asp:BoundField DataField="Solicitante" HeaderText="Solicitante" />
            <asp:BoundField DataField="IdTramite" HeaderText="Id Tramite" />
            <asp:BoundField DataField="Descripcion" HeaderText="Descripcion" />
            <asp:BoundField DataField="ArchivoAdjunto" />
            <asp:BoundField DataField="CodigoDocumento" HeaderText="Codigo Documento" />
            <asp:BoundField DataField="UbicacionFisica" HeaderText="Ubicacion" />
            <asp:BoundField DataField="Archivo" HeaderText="Archivo" />
            <asp:BoundField DataField="Gerencia" HeaderText="Gerencia" />
            <asp:ButtonField CommandName="Select" Text="Documentos" />
            <asp:ButtonField CommandName="Edit" Text="Adjuntos" />
            <asp:ButtonField CommandName="Delete" Text="Denegar" />
            <asp:TemplateField>
                <ItemTemplate>
                    <asp:CheckBox ID="CheckBox1" runat="server" AutoPostBack="true" OnCheckedChanged="Check_Clicked" />
                </ItemTemplate>
            </asp:TemplateField>
            <asp:BoundField DataField="IdUsuario" />
        </Columns>
    </asp:GridView>
    <table>
        <tr><td>Codigo Documento:</td><td><anthem:TextBox ID="txtNroDocumento" runat="server" /></td></tr>
        <tr><td>Usuario que recoge:</td><td><anthem:DropDownList ID="ddlUsuario2" runat="server" /></td></tr>
    </table>
    <asp:Button ID="Button1" runat="server" Text="Atender" OnClick="Button1_Click" />
    <asp:HiddenField ID="values" runat="server" />
    <anthem:Panel ID="pnlDenegar" runat="server" Visible="false">
        Denegar la solicitud Nro <anthem:Label ID="lblNroSol" runat="server" /><br />
        Motivo: <anthem:TextBox ID="txtMessage" runat="server" TextMode="MultiLine" Rows="3" Columns="50" /><br />
        <asp:Button ID="Button3" runat="server" Text="Denegar" OnClick="Button3_Click" />
        <asp:Button ID="Button4" runat="server" Text="Cancelar" OnClick="Button4_Click" />
    </anthem:Panel>
</asp:Content>
