<%@ Page Language="C#" MasterPageFile="~/MasterPages/Logon.master" CodeBehind="mantenimiento/ReasignarPrestamo/ReasignarPrestamo_Form.aspx.cs" Inherits="ReasignarPrestamo_Form" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <table>
        <tr><td>Usuario:</td><td><asp:DropDownList ID="ddlUsuario" runat="server" /></td></tr>
        <tr><td>Archivo:</td><td><asp:DropDownList ID="ddlArchivo" runat="server" /></td></tr>
        <tr><td>Documento:</td><td><asp:TextBox ID="txtPalabra" runat="server" /></td></tr>
    </table>
    <asp:Button ID="Button2" runat="server" Text="Buscar" OnClick="Button2_Click" />
    <asp:GridView ID="gvw_Datos" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="10"
        OnRowCreated="gvw_Datos_RowCreated" OnPageIndexChanging="gvw_Datos_PageIndexChanging">
        <Columns>
            <asp:BoundField DataField="IdPrestamo" HeaderText="Nro" />
            <asp:BoundField DataField="CodigoDocumento" HeaderText="Codigo Documento" />
            <asp:BoundField DataField="Documento" HeaderText="Documento" />
            <asp:BoundField DataField="Usuario" HeaderText="Usuario" />
            <asp:BoundField DataField="Fecha" HeaderText="Fecha" DataFormatString="{0:dd/MM/yyyy}" />
            <asp:BoundField DataField="Observaciones" HeaderText="Observaciones" />
            <asp:TemplateField>
                <ItemTemplate>
                    <asp:CheckBox ID="CheckBox1" runat="server" AutoPostBack="true" OnCheckedChanged="Check_Clicked" />
                </ItemTemplate>
            </asp:TemplateField>
            <asp:BoundField DataField="Item" />
        </Columns>
    </asp:GridView>
    <table>
        <tr><td>Reasignar a:</td><td><asp:DropDownList ID="ddlUsuario2" runat="server" /></td></tr>
        <tr><td>Comentario:</td><td><asp:TextBox ID="txtComentario" runat="server" TextMode="MultiLine" Rows="3" Columns="50" /></td></tr>
    </table>
    <asp:Button ID="Button1" runat="server" Text="Reasignar" OnClick="Button1_Click" />
</asp:Content>
