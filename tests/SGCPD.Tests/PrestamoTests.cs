/*
 * Tests the loan pages: reassigning a loan, accepting or rejecting the reassignment, closing the
 * loan, and confirming or annulling the close. Loan and Reassignment insert rows straight into the
 * database, so each test starts from a known estado. The assertions read estados back and check
 * the mail files written since the test began. Extra padding rows give the grids a second page so
 * CheckAgainAfterPaging can page them.
 */
namespace SGCPD.Tests;

public class PrestamoTests
{
    /// <summary>A loan (or that many) of a lent document of the central archive, held by that user in that estado; returns its number.</summary>
    private static string Loan(int idUsuario, int estado, int count = 1)
    {
        // All rows reuse one document's iddocumento, and generate_series repeats the insert count
        // times. ExecuteScalar returns only the first returned idprestamo, so callers that pass a
        // count ignore the result.
        string codigo = AtenderSolicitudesTests.Document(2);
        return WebForm.Scalar("insert into prestamo (iddocumento, idusuario, fecha, estado, observaciones) " +
            $"select iddocumento, {idUsuario}, now(), {estado}, '' from documentosarchivo, generate_series(1, {count}) where codigodocumento = '{codigo}' returning idprestamo").ToString();
    }

    /// <summary>Checks the row, pages to page 2 and back (the row shows unchecked again) and checks it once more.</summary>
    private static WebForm CheckAgainAfterPaging(WebForm web, string id)
    {
        // Page$2 and Page$1 are grid pager postbacks; the row must be checked again after them
        // before the caller posts.
        return web.Check("gvw_Datos", id).Post(target: "gvw_Datos", argument: "Page$2").Post(target: "gvw_Datos", argument: "Page$1").Check("gvw_Datos", id);
    }

    /// <summary>A pending reassignment (or that many) of the loan from jperez to lrojas; returns its number.</summary>
    private static string Reassignment(string idPrestamo, int count = 1)
    {
        // The new holder is user 2 and the origin user 1, matching the loans that the tests insert
        // for user 1.
        return WebForm.Scalar("insert into asignacion (idprestamo, idusuario, idusuarioorigen, estado, fecha, comentario) " +
            $"select {idPrestamo}, 2, 1, '1', now(), 'Para revision' from generate_series(1, {count}) returning idasignacion").ToString();
    }

    [Fact]
    public void RequesterReassignsALoan()
    {
        // Mail files written at or after this moment are the only ones inspected.
        DateTime since = DateTime.UtcNow.AddSeconds(-1);
        // Ten padding loans for the same holder fill the grid so that Page$2 exists.
        Loan(1, 1, 10);
        string id = Loan(1, 1);
        WebForm web = WebForm.SignIn("jperez", "ReasignarPrestamo.aspx");

        CheckAgainAfterPaging(web, id).Post(new() { ["ddlUsuario2"] = "2", ["txtComentario"] = "Para revision" }, "Button1");

        Assert.Contains("Reasignacion realizada con exito", web.Alerts());
        Assert.Equal(1L, WebForm.Scalar($"select count(*) from asignacion where idprestamo = {id}"));
        Assert.Equal("2|1|1|Para revision", WebForm.Scalar($"select concat_ws('|', idusuario, idusuarioorigen, estado, comentario) from asignacion where idprestamo = {id}"));
        // Reassigning moves the loan from estado 1 to 2, and a mail to the new holder must be
        // written.
        Assert.Equal(2, WebForm.Scalar($"select estado from prestamo where idprestamo = {id}"));
        Assert.Contains(WebForm.Mails(since), m => m.Contains("To: lrojas@sgcpd.local"));
    }

    [Fact]
    public void ReassignChecksAnswerAsTheCodeSays()
    {
        string id = Loan(1, 3);
        WebForm web = WebForm.SignIn("jperez", "ReasignarPrestamo.aspx");

        // The alerts are asserted in order: nothing checked, same user, blank comment (a single
        // space counts as blank), then a 1001-character comment answered with a generic error.
        web.Post(new() { ["ddlUsuario2"] = "2", ["txtComentario"] = "Sin marcar" }, "Button1");
        Assert.Equal(new[] { "Seleccione un registro" }, web.Alerts());
        web.Check("gvw_Datos", id).Post(new() { ["ddlUsuario2"] = "1", ["txtComentario"] = "A mi mismo" }, "Button1");
        Assert.Equal(new[] { "El usuario a reasignar no puede ser el mismo que el asignado" }, web.Alerts());
        web.Post(new() { ["ddlUsuario2"] = "2", ["txtComentario"] = " " }, "Button1");
        Assert.Equal(new[] { "Ingrese un comentario" }, web.Alerts());
        // Taken here so that only the failing attempt is checked for a missing mail; afterwards no
        // asignacion row may exist and estado must stay 3.
        DateTime since = DateTime.UtcNow;
        web.Post(new() { ["ddlUsuario2"] = "2", ["txtComentario"] = new string('x', 1001) }, "Button1");
        Assert.Equal(new[] { "Error al crear reasignacion, consulte al administrador" }, web.Alerts());
        Assert.DoesNotContain(WebForm.Mails(since), m => m.Contains("To: lrojas@sgcpd.local"));

        Assert.Equal(0L, WebForm.Scalar($"select count(*) from asignacion where idprestamo = {id}"));
        Assert.Equal(3, WebForm.Scalar($"select estado from prestamo where idprestamo = {id}"));
    }

    /// <summary>
    /// Accepting sets the asignacion to 2 and the loan to estado 3 under user 2. Rejecting sets the
    /// asignacion to 3 and returns the loan to estado 1 under user 1.
    /// </summary>
    [Theory]
    [InlineData("btnConfirmar", "2", "3|2", "aceptada")]
    [InlineData("btnCancelar", "3", "1|1", "rechazada")]
    public void NewHolderAcceptsOrRejectsAReassignment(string button, string asignacion, string prestamoEstadoUsuario, string word)
    {
        DateTime since = DateTime.UtcNow.AddSeconds(-1);
        // Ten reassignments of a separate loan pad the grid past one page.
        Reassignment(Loan(1, 2), 10);
        string prestamo = Loan(1, 2);
        string id = Reassignment(prestamo);
        WebForm web = WebForm.SignIn("lrojas", "AceptarAsignacion.aspx");

        CheckAgainAfterPaging(web, id).Post(null, button);

        Assert.Contains("Registro actualizado correctamente", web.Alerts());
        Assert.Equal(asignacion, WebForm.Scalar($"select estado from asignacion where idasignacion = {id}"));
        Assert.Equal(prestamoEstadoUsuario, WebForm.Scalar($"select concat_ws('|', estado, idusuario) from prestamo where idprestamo = {prestamo}"));
        // Exactly one mail to the original holder that contains the outcome word is expected.
        Assert.Single(WebForm.Mails(since), m => m.Contains("To: jperez@sgcpd.local") && m.Contains(word));
    }

    [Fact]
    public void RequesterClosesALoanWithAMessage()
    {
        string id = Loan(1, 3);
        WebForm web = WebForm.SignIn("jperez", "CerrarPrestamo.aspx");

        // No Check postback is made first; the checked box and the message go with the button
        // post.
        web.Post(new() { [web.CheckBoxName("gvw_Datos", id)] = "on", ["txtMessage"] = "Devuelto en mesa de partes" }, "btnCerrar");

        Assert.Contains("Registro actualizado correctamente", web.Alerts());
        Assert.Equal("4|Devuelto en mesa de partes", WebForm.Scalar($"select concat_ws('|', estado, observaciones) from prestamo where idprestamo = {id}"));
    }

    [Fact]
    public void ArchiveConfirmsAClosedLoan()
    {
        string id = Loan(1, 4);
        WebForm web = WebForm.SignIn("mgarcia", "CerrarPrestamo.aspx");

        web.Post(new() { [web.CheckBoxName("gvw_Datos", id)] = "on" }, "btnConfirmar");

        Assert.Contains("Registro actualizado correctamente", web.Alerts());
        // Confirming moves the loan to estado 5 and sets the document's estado to 1.
        Assert.Equal("5|1", WebForm.Scalar($"select concat_ws('|', p.estado, d.estado) from prestamo p join documentosarchivo d using (iddocumento) where idprestamo = {id}"));
    }

    [Fact]
    public void ArchiveAnnulsAClosingBackToTheHolder()
    {
        // Both loans are in estado 4. The one with a pending reassignment must return to estado 3
        // and the other to estado 1.
        string reasignado = Loan(1, 4);
        Reassignment(reasignado);
        string propio = Loan(1, 4);
        WebForm web = WebForm.SignIn("mgarcia", "CerrarPrestamo.aspx");

        web.Post(new() { [web.CheckBoxName("gvw_Datos", reasignado)] = "on", [web.CheckBoxName("gvw_Datos", propio)] = "on" }, "btnAnular");

        Assert.Contains("Registro actualizado correctamente", web.Alerts());
        Assert.Equal(3, WebForm.Scalar($"select estado from prestamo where idprestamo = {reasignado}"));
        Assert.Equal(1, WebForm.Scalar($"select estado from prestamo where idprestamo = {propio}"));
    }
}
