<%@ Page Language="C#" CodeBehind="Login.aspx.cs" Inherits="Login_Form" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>SGCPD - Ingreso</title></head>
<body>
    <form id="form1" runat="server">
        <h3>SGCPD - Ingreso</h3>
        Usuario: <asp:TextBox ID="txtUsuario" runat="server" />
        <asp:Button ID="btnIngresar" runat="server" Text="Ingresar" OnClick="btnIngresar_Click" />
    </form>
</body>
</html>
