<%@ Page Language="C#" MasterPageFile="~/MasterPages/Logon.master" CodeBehind="SGCPD/Prestamos/CerrarPrestamo.aspx.cs" Inherits="CerrarPrestamo_Form" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <table>
        <tr><td><asp:Label ID="Label2" runat="server" Text="Gerencia:" /></td>
            <td><anthem:DropDownList ID="ddlGerencia" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlGerencia_SelectedIndexChanged" /></td></tr>
        <tr><td><asp:Label ID="Label3" runat="server" Text="Area:" /></td>
            <td><anthem:DropDownList ID="ddlArea" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlArea_SelectedIndexChanged" /></td></tr>
        <tr><td><asp:Label ID="Label8" runat="server" Text="Usuario:" /></td><td><anthem:DropDownList ID="ddlUsuario" runat="server" /></td></tr>
        <tr><td><asp:Label ID="Label10" runat="server" Text="Archivo:" /></td><td><anthem:DropDownList ID="ddlArchivo" runat="server" /></td></tr>
        <tr><td><asp:Label ID="Label1" runat="server" Text="Codigo Documento:" /></td><td><anthem:TextBox ID="txtCodigoDocumento" runat="server" /></td></tr>
        <tr><td><asp:Label ID="lblEstado" runat="server" Text="Estado:" Visible="false" /></td><td><anthem:DropDownList ID="ddlEstado" runat="server" Visible="false" /></td></tr>
    </table>
    <anthem:Button ID="btnBuscar" runat="server" Text="Buscar" OnClick="btnBuscar_Click" />
    <anthem:Panel ID="divListadoCuotas" runat="server">
        <cw:ExGridView ID="gvw_Datos" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="10"
            OnRowCreated="gvw_Datos_RowCreated" OnPageIndexChanging="gvw_Datos_PageIndexChanging">
            <Columns>
                <asp:BoundField DataField="IdPrestamo" HeaderText="Nro" />
                <asp:BoundField DataField="CodigoDocumento" HeaderText="Codigo Documento" />
                <asp:BoundField DataField="Documento" HeaderText="Documento" />
                <asp:BoundField DataField="Usuario" HeaderText="Usuario" />
                <asp:BoundField DataField="Estado" HeaderText="Estado" />
                <asp:TemplateField>
                    <ItemTemplate>
                        <asp:CheckBox ID="CheckBox1" runat="server" />
                    </ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField DataField="IdDocumento" />
                <asp:BoundField DataField="Fecha" HeaderText="Fecha" />
                <asp:BoundField DataField="Observaciones" HeaderText="Observaciones" />
            </Columns>
        </cw:ExGridView>
    </anthem:Panel>
    <asp:Label ID="Label9" runat="server" Text="Mensaje:" />
    <anthem:TextBox ID="txtMessage" runat="server" TextMode="MultiLine" Rows="3" Columns="50" Visible="false" /><br />
    <anthem:Button ID="btnComentario" runat="server" Text="Comentar" Visible="false" OnClick="btnComentario_Click" />
    <anthem:Button ID="btnConfirmar" runat="server" Text="Confirmar" Visible="false" OnClick="btnConfirmar_Click" />
    <anthem:Button ID="btnAnular" runat="server" Text="Anular" Visible="false" OnClick="btnAnular_Click" />
    <anthem:Button ID="btnCerrar" runat="server" Text="Cerrar" OnClick="btnCerrar_Click" />
</asp:Content>
