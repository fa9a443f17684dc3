<%@ Page Language="C#" MasterPageFile="~/MasterPages/Logon.master" CodeBehind="Aplicaciones/SGCPD/Presentacion/Vista/ImportarDocumentosSTD.aspx.cs" Inherits="ImportarDocumentosSTD_Form" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h4><asp:Label ID="Label5" runat="server" Text="Importar documentos del STD" /></h4>
    <asp:Label ID="Label2" runat="server" Text="Busqueda en el STD" />
    <table>
        <tr><td><asp:Label ID="Label3" runat="server" Text="Area:" /></td><td><anthem:DropDownList ID="ddlAreaSTD" runat="server" /></td></tr>
        <tr><td><asp:Label ID="Label8" runat="server" Text="Proceso:" /></td>
            <td><anthem:DropDownList ID="ddlProcesoSTD" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlProcesoSTD_SelectedIndexChanged" /></td></tr>
        <tr><td><asp:Label ID="Label4" runat="server" Text="Usuario:" /></td><td><anthem:DropDownList ID="ddlUsuarioSTD" runat="server" /></td></tr>
        <tr><td><asp:Label ID="Label22" runat="server" Text="Prioridad:" /></td><td><anthem:DropDownList ID="ddlPrioridadSTD" runat="server" /></td></tr>
        <tr><td><asp:Label ID="Label9" runat="server" Text="Empresa:" /></td>
            <td><anthem:Label ID="lblEmpresa" runat="server" /> <anthem:ImageButton ID="ImageButton3" runat="server" AlternateText="Buscar empresa" OnClick="ImageButton3_Click" /></td></tr>
    </table>
    <anthem:Panel ID="pnlEmpresa" runat="server" Visible="false">
        <asp:Label ID="Label18" runat="server" Text="Tipo:" />
        <anthem:DropDownList ID="ddltipoEmpresa" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddltipoEmpresa_SelectedIndexChanged" />
        <asp:Label ID="Label19" runat="server" Text="Buscar por:" />
        <anthem:DropDownList ID="ddlTipoBusqueda" runat="server" OnSelectedIndexChanged="ddlTipoBusqueda_SelectedIndexChanged" />
        <asp:Label ID="Label20" runat="server" Text="Texto:" /> <anthem:TextBox ID="txtDescripcionEmpresa" runat="server" />
        <asp:Label ID="Label21" runat="server" Text="Estado:" /> <anthem:DropDownList ID="ddlEstadoEmpresaSTD" runat="server" />
        <anthem:Button ID="btnBuscarEmpresa" runat="server" Text="Buscar" CausesValidation="false" OnClick="btnBuscarEmpresa_Click" />
        <anthem:Button ID="btnCancelar" runat="server" Text="Cerrar" CausesValidation="false" OnClick="btnCancelar_Click" />
        <anthem:GridView ID="gvw_Empresas" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="10" OnPageIndexChanging="gvw_Empresas_PageIndexChanging">
            <Columns>
                <asp:BoundField DataField="IdEmpresa" HeaderText="Codigo" />
                <asp:BoundField DataField="Descripcion" HeaderText="Nombre" />
                <asp:BoundField DataField="Codigo" HeaderText="R.U.C / D.N.I" />
                <asp:TemplateField>
                    <ItemTemplate>
                        <asp:CheckBox ID="CheckBox1" runat="server" AutoPostBack="true" OnCheckedChanged="Check_ClickedEmpresa" />
                    </ItemTemplate>
                </asp:TemplateField>
            </Columns>
        </anthem:GridView>
    </anthem:Panel>
    <table>
        <tr><td><asp:Label ID="Label10" runat="server" Text="Fecha desde:" /></td>
            <td><anthem:TextBox ID="txt_FechaDesde" runat="server" />
                <anthem:ImageButton ID="ImageButton1" runat="server" AlternateText="Calendario" CausesValidation="false" OnClick="ImageButton1_Click" />
                <anthem:RequiredFieldValidator ID="rfv21" runat="server" ControlToValidate="txt_FechaDesde" ErrorMessage="Ingrese la fecha desde" Text="*" Enabled="false" />
                <anthem:RangeValidator ID="rv1" runat="server" ControlToValidate="txt_FechaDesde" Type="Date" MinimumValue="01/01/1900" MaximumValue="31/12/2100" ErrorMessage="Fecha desde no valida" Text="*" EnableClientScript="false" />
                <anthem:Calendar ID="Calendar1" runat="server" Visible="false" OnSelectionChanged="Calendar1_SelectionChanged" /></td></tr>
        <tr><td><asp:Label ID="Label11" runat="server" Text="Fecha hasta:" /></td>
            <td><anthem:TextBox ID="txt_FechaHasta" runat="server" />
                <anthem:ImageButton ID="ImageButton2" runat="server" AlternateText="Calendario" CausesValidation="false" OnClick="ImageButton2_Click" />
                <anthem:RequiredFieldValidator ID="rfv2" runat="server" ControlToValidate="txt_FechaHasta" ErrorMessage="Ingrese la fecha hasta" Text="*" Enabled="false" />
                <anthem:RangeValidator ID="rgv2" runat="server" ControlToValidate="txt_FechaHasta" Type="Date" MinimumValue="01/01/1900" MaximumValue="31/12/2100" ErrorMessage="Fecha hasta no valida" Text="*" EnableClientScript="false" />
                <anthem:Calendar ID="Calendar2" runat="server" Visible="false" OnSelectionChanged="Calendar2_SelectionChanged" /></td></tr>
        <tr><td><asp:Label ID="Label12" runat="server" Text="Nro Registro:" /></td><td><anthem:TextBox ID="txtNroRegistro" runat="server" /></td></tr>
        <tr><td><asp:Label ID="Label14" runat="server" Text="Doc. Interno:" /></td><td><anthem:TextBox ID="txtNroDocInterno" runat="server" /></td></tr>
        <tr><td><asp:Label ID="Label15" runat="server" Text="Doc. Externo:" /></td><td><anthem:TextBox ID="txtNroDocExterno" runat="server" /></td></tr>
        <tr><td><asp:Label ID="Label13" runat="server" Text="Asunto:" /></td><td><anthem:TextBox ID="txtAsuntoSumilla" runat="server" /></td></tr>
        <tr><td><asp:Label ID="Label16" runat="server" Text="Codigo de barras:" /></td><td><anthem:TextBox ID="txtCodigoBarras" runat="server" /></td></tr>
        <tr><td><asp:Label ID="Label17" runat="server" Text="Estado:" /></td><td><anthem:DropDownList ID="ddlEstadoDocumentoSTD" runat="server" /></td></tr>
    </table>
    <anthem:Button ID="btnBuscar" runat="server" Text="Buscar" OnClick="Button1_Click" />
    <anthem:CheckBox ID="chkSelTodosPagina" runat="server" Text="Seleccionar todos" AutoPostBack="true" OnCheckedChanged="chkSelTodosPagina_CheckedChanged" />
    <anthem:GridView ID="gvw_Datos" runat="server" AutoGenerateColumns="false" OnRowCreated="gvw_Datos_RowCreated" OnRowCommand="gvw_Datos_RowCommand">
        <Columns>
            <asp:BoundField DataField="CodigoDocumentoInterno" HeaderText="Id Tramite" />
            <asp:BoundField DataField="FechaIngreso" HeaderText="Fecha Ingreso" />
            <asp:BoundField DataField="NumeroRegistro" HeaderText="Nro Registro" />
            <asp:BoundField DataField="IdArea" />
            <asp:BoundField DataField="IdUsuario" />
            <asp:BoundField DataField="Asunto" HeaderText="Asunto" />
            <asp:BoundField DataField="DocumentoExterno" HeaderText="Doc. Externo" />
            <asp:BoundField DataField="DocumentoInterno" HeaderText="Doc. Interno" />
            <asp:TemplateField>
                <ItemTemplate>
                    <asp:CheckBox ID="CheckBox1" runat="server" AutoPostBack="true" OnCheckedChanged="Check_Clicked" />
                </ItemTemplate>
            </asp:TemplateField>
        </Columns>
    </anthem:GridView>
    <anthem:Button ID="btnPrevio" runat="server" Text="Previo" CommandName="Previous" OnCommand="ChangePage" CausesValidation="false" />
    <anthem:Button ID="btnSiguiente" runat="server" Text="Siguiente" CommandName="Next" OnCommand="ChangePage" CausesValidation="false" />
    <anthem:Label ID="Label23" runat="server" Text="Pagina" /> <anthem:Label ID="lblCurrentPage" runat="server" Text="0" />
    <anthem:Label ID="Label24" runat="server" Text="de" /> <anthem:Label ID="lblTotalPaginas" runat="server" Text="0" />
    <br />
    <anthem:Button ID="btnRegistrar" runat="server" Text="Importar" OnClick="btnRegistrar_Click" />
    <anthem:ValidationSummary ID="ValidationSummary1" runat="server" />
</asp:Content>
