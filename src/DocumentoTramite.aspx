<%@ Page Language="C#" CodeBehind="DocumentoTramite_Form.aspx.cs" Inherits="DocumentoTramite_Form" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>Buscar documento del STD</title></head>
<body>
    <form id="form1" runat="server">
        Codigo: <asp:TextBox ID="txt_Codigo" runat="server" />
        <asp:Button ID="btn_Nuevo" runat="server" Text="Buscar" OnClick="btn_Nuevo_Click" />
        <anthem:Panel ID="pnl_Grid" runat="server">
            <anthem:GridView ID="gvw_Datos" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="10"
                OnRowCreated="gvw_Datos_RowCreated" OnPageIndexChanged="gvw_Datos_PageIndexChanged">
                <Columns>
                    <asp:BoundField DataField="CodigoBarras" />
                    <asp:BoundField DataField="NumeroRegistro" />
                    <asp:BoundField DataField="IdTramite" HeaderText="Id Tramite" />
                    <asp:BoundField DataField="Asunto" HeaderText="Asunto" />
                    <asp:TemplateField>
                        <ItemTemplate>
                            <asp:CheckBox ID="CheckBox1" runat="server" />
                        </ItemTemplate>
                    </asp:TemplateField>
                </Columns>
            </anthem:GridView>
            <asp:Button ID="btn_Delete" runat="server" Text="Aceptar" OnClick="btn_Delete_Click" />
            <asp:Button ID="btn_Delete1" runat="server" Text="Cerrar" OnClick="btn_Delete1_Click" />
        </anthem:Panel>
        <anthem:Panel ID="pnl_EditGrid" runat="server" Visible="false">
            <asp:HiddenField ID="hdnId" runat="server" />
            <input type="file" id="file2" runat="server" />
            <asp:Button ID="btn_Aceptar" runat="server" Text="Grabar" OnClick="btn_Aceptar_Click" />
            <anthem:Button ID="btn_Eliminar" runat="server" Text="Eliminar" Visible="false" OnClick="btn_Eliminar_Click" />
            <asp:Button ID="btn_cancelar" runat="server" Text="Cancelar" OnClick="btn_cancelar_Click" />
        </anthem:Panel>
    </form>
</body>
</html>
