/*
 * Tests the loan request form: a valid request is stored for the signed-in user, a non-numeric
 * tramite is refused with no row written, and an anonymous visit is sent to the login page.
 */
namespace SGCPD.Tests;

public class SolicitudPrestamoTests
{
    [Fact]
    public void RequesterRegistersARequest()
    {
        string descripcion = "Contrato " + Guid.NewGuid();
        WebForm web = WebForm.SignIn("jperez", "SolicitudPrestamo.aspx");
        web.Post(new() { ["txtDescripcion"] = descripcion, ["txtIdTramite"] = "5003", ["ddlArchivo"] = "2" }, "Button1");

        Assert.Contains("Registro insertado correctamente", web.Alerts());
        // Values in select order are user 1, tramite 5003, estado 1, archivo 2 and gerencia 2; the
        // random description finds the row.
        Assert.Equal("1|5003|1|2|2", WebForm.Scalar(
            $"select concat_ws('|', idusuario, idtramite, estado, idarchivo, idgerencia) from solicitud where descripcion = '{descripcion}'"));
    }

    [Fact]
    public void NonNumericTramiteIsRefused()
    {
        string descripcion = "Oficio " + Guid.NewGuid();
        WebForm web = WebForm.SignIn("jperez", "SolicitudPrestamo.aspx");
        web.Post(new() { ["txtDescripcion"] = descripcion, ["txtIdTramite"] = "12a", ["ddlArchivo"] = "1" }, "Button1");

        Assert.Equal(new[] { "El id tramite debe de ser numerico, revise" }, web.Alerts());
        Assert.Equal(0L, WebForm.Scalar($"select count(*) from solicitud where descripcion = '{descripcion}'"));
    }

    [Fact]
    public void VisitorNotSignedInIsSentToLogin()
    {
        WebForm web = new WebForm().Get("SolicitudPrestamo.aspx");

        // HttpClient follows the redirect, so Url is the login page with the requested page as
        // ReturnUrl.
        Assert.Equal("/Login.aspx", web.Url.AbsolutePath);
        Assert.Equal("?ReturnUrl=SolicitudPrestamo.aspx", web.Url.Query);
    }
}
