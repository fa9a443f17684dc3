<%@ Page Language="C#" CodeBehind="Documentos/DocumentoSTD/DocumentoSTD_Form.aspx.cs" Inherits="DocumentoSTD_Form" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>Archivos del documento del STD</title></head>
<body>
    <form id="form1" runat="server">
        <anthem:Panel ID="pnl_Grid" runat="server">
            <anthem:GridView ID="gvw_Datos" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="10"
                OnRowCreated="gvw_Datos_RowCreated" OnPageIndexChanged="gvw_Datos_PageIndexChanged" EmptyDataText="El documento no tiene archivos">
                <Columns>
                    <asp:BoundField DataField="IdDescarga" />
                    <asp:BoundField DataField="IdTramite" />
                    <asp:HyperLinkField DataTextField="NombreArchivo" DataNavigateUrlFields="Ruta" HeaderText="Archivo" Target="_blank" />
                </Columns>
            </anthem:GridView>
            <asp:Button ID="btn_Delete" runat="server" Text="Cerrar" OnClick="btn_Delete_Click" />
        </anthem:Panel>
        <anthem:Panel ID="pnl_EditGrid" runat="server" Visible="false">
            <asp:TextBox ID="txt_Codigo" runat="server" />
            <asp:Button ID="btn_Eliminar" runat="server" Text="Eliminar" OnClick="btn_Eliminar_Click" />
            <asp:Button ID="btn_cancelar" runat="server" Text="Cancelar" OnClick="btn_cancelar_Click" />
        </anthem:Panel>
    </form>
</body>
</html>
