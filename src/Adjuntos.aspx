<%@ Page Language="C#" CodeBehind="Adjuntos.aspx.cs" Inherits="Adjuntos_Form" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>Adjuntos</title></head>
<body>
    <form id="form1" runat="server" enctype="multipart/form-data">
        <h4>Adjuntos del documento</h4>
        <asp:GridView ID="gvw_Datos" runat="server" AutoGenerateColumns="false" OnRowCommand="gvw_Datos_RowCommand" EmptyDataText="No hay archivos adjuntos">
            <Columns>
                <asp:BoundField DataField="IdDocumentoAdjunto" HeaderText="Nro" />
                <asp:TemplateField HeaderText="Archivo">
                    <ItemTemplate>
                        <asp:LinkButton ID="lnkDescargar" runat="server" CommandName="Descargar" CommandArgument='<%# Eval("IdDocumentoAdjunto") %>' Text='<%# Eval("NombreArchivo") %>' />
                    </ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField>
                    <ItemTemplate>
                        <asp:LinkButton ID="lnkEliminar" runat="server" CommandName="Eliminar" CommandArgument='<%# Eval("IdDocumentoAdjunto") %>' Text="Eliminar" />
                    </ItemTemplate>
                </asp:TemplateField>
            </Columns>
        </asp:GridView>
        <asp:Panel ID="pnl_EditGrid" runat="server">
            Archivo: <input type="file" id="file2" runat="server" />
            <asp:Button ID="btn_Aceptar" runat="server" Text="Adjuntar" OnClick="btn_Aceptar_Click" />
        </asp:Panel>
        <asp:Button ID="btn_Delete" runat="server" Text="Cerrar" OnClick="btn_Delete_Click" />
    </form>
</body>
</html>
