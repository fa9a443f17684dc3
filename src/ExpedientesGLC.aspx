<%@ Page Language="C#" MasterPageFile="~/MasterPages/Logon.master" CodeBehind="ExpedientesGLC.aspx.cs" Inherits="ExpedientesGLC_Form" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <table>
        <tr><td>Usuario:</td><td><asp:DropDownList ID="ddlUsuarios" runat="server" /></td></tr>
        <tr><td>Gerencia:</td><td><asp:DropDownList ID="ddlGerencia" runat="server" /></td></tr>
        <tr><td>Tipo de Documento:</td><td><asp:DropDownList ID="ddlTipoDocumento" runat="server" /></td></tr>
        <tr><td>Cartera:</td><td><asp:DropDownList ID="ddlCartera" runat="server" /></td></tr>
        <tr><td>Letra del deudor:</td><td><asp:DropDownList ID="ddlLetra" runat="server" /></td></tr>
        <tr><td>Deudor:</td><td><asp:TextBox ID="txtDeudor" runat="server" /></td></tr>
    </table>
    <asp:Button ID="Button1" runat="server" Text="Buscar" OnClick="Button1_Click" />
    <asp:GridView ID="gvw_Datos" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="10"
        OnRowCreated="gvw_Datos_RowCreated" OnPageIndexChanging="gvw_Datos_PageIndexChanging" OnRowCommand="gvw_Datos_RowCommand">
        <Columns>
            <asp:BoundField DataField="IdDocumento" HeaderText="Id" />
            <asp:BoundField DataField="Descripcion" HeaderText="Descripcion" />
            <asp:BoundField DataField="Anho" HeaderText="Año" />
            <asp:BoundField DataField="Cartera" HeaderText="Cartera" />
            <asp:BoundField DataField="Nombres" HeaderText="Deudor" />
            <asp:BoundField DataField="Estado" HeaderText="Estado" />
            <asp:BoundField DataField="IdTramite" />
            <asp:BoundField DataField="CodigoDocumento" />
            <asp:BoundField DataField="UbicacionFisica" />
            <asp:TemplateField>
                <ItemTemplate>
                    <asp:CheckBox ID="CheckBox1" runat="server" AutoPostBack="true" OnCheckedChanged="Check_Clicked" />
                </ItemTemplate>
            </asp:TemplateField>
        </Columns>
    </asp:GridView>
    <asp:Button ID="btnRegistrar" runat="server" Text="Registrar" OnClick="btnRegistrar_Click" />
</asp:Content>
