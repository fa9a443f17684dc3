<%@ Page Language="C#" MasterPageFile="~/MasterPages/Logon.master" CodeBehind="AceptarAsignacion.aspx.cs" Inherits="AceptarAsignacion_Form" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <table>
        <tr><td>Usuario:</td><td><asp:DropDownList ID="ddlUsuario" runat="server" /></td></tr>
        <tr><td>Documento:</td><td><asp:TextBox ID="txtPalabra" runat="server" /></td></tr>
    </table>
    <asp:Button ID="btnBuscar" runat="server" Text="Buscar" OnClick="btnBuscar_Click" />
    <asp:GridView ID="gvw_Datos" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="10"
        OnRowCreated="gvw_Datos_RowCreated" OnPageIndexChanging="gvw_Datos_PageIndexChanging">
        <Columns>
            <asp:BoundField DataField="IdAsignacion" HeaderText="Nro" />
            <asp:BoundField DataField="IdPrestamo" />
            <asp:BoundField DataField="IdUsuarioOrigen" />
            <asp:BoundField DataField="CodigoDocumento" HeaderText="Codigo Documento" />
            <asp:BoundField DataField="Documento" HeaderText="Documento" />
            <asp:BoundField DataField="UsuarioOrigen" HeaderText="Asignado por" />
            <asp:BoundField DataField="Comentario" HeaderText="Comentario" />
            <asp:BoundField DataField="Fecha" HeaderText="Fecha" />
            <asp:TemplateField>
                <ItemTemplate>
                    <asp:CheckBox ID="CheckBox1" runat="server" AutoPostBack="true" OnCheckedChanged="Check_Clicked" />
                </ItemTemplate>
            </asp:TemplateField>
        </Columns>
    </asp:GridView>
    <asp:Button ID="btnConfirmar" runat="server" Text="Confirmar" OnClick="btnConfirmar_Click" />
    <asp:Button ID="btnCancelar" runat="server" Text="Cancelar" OnClick="btnCancelar_Click" />
</asp:Content>
