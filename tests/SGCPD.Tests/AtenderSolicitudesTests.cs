/*
 * Integration tests for the request-attending, denial and report pages. Each test seeds its own
 * rows with Request and Document, using GUIDs in descriptions and codes so runs don't collide. It
 * then drives the pages through WebForm's sign-in, check, post and get calls. Assertions cover
 * page alerts, database state and mails written since the test began.
 */
namespace SGCPD.Tests;

public class AtenderSolicitudesTests
{
    /// <summary>A pending request of that user on the central archive, with that document code (null: none); returns its number.</summary>
    public static string Request(int idUsuario, string descripcion, string codigo = null, int idTramite = 0)
    {
        // Seeds estado 1, archive 1, gerencia 2 and a fresh GUID as archivoadjunto. A null codigo
        // becomes SQL null; otherwise the code is quoted. Descriptions must contain no single
        // quote, since they are placed between quotes.
        return WebForm.Scalar("insert into solicitud (idusuario, idtramite, descripcion, fecha, estado, archivoadjunto, idarchivo, idgerencia, codigodocumento) " +
            $"values ({idUsuario}, {idTramite}, '{descripcion}', now(), 1, '{Guid.NewGuid()}', 1, 2, {(codigo == null ? "null" : "'" + codigo + "'")}) returning idsolicitud").ToString();
    }

    /// <summary>A document of the central archive in that estado (1 available, 2 lent); returns its code.</summary>
    public static string Document(int estado = 1)
    {
        // "T-" plus the first ten hex digits of a GUID, for example "T-3f2a9c01be".
        string codigo = "T-" + Guid.NewGuid().ToString("N")[..10];
        WebForm.Scalar("insert into documentosarchivo (iddocumento, idarchivo, idgerencia, descripcion, numero, anho, estado, codigodocumento, fecha, ubicacionfisica) " +
            $"values ((select max(iddocumento) + 1 from documentosarchivo), 1, 1, 'Documento {codigo}', '1', '2024', {estado}, '{codigo}', now(), 'Estante A-2')");
        return codigo;
    }

    [Fact]
    public void ArchiveAttendsARequestAsALoan()
    {
        // Starts one second early so a mail stamped in the same second still counts.
        DateTime since = DateTime.UtcNow.AddSeconds(-1);
        string descripcion = "Expediente " + Guid.NewGuid();
        string id = Request(1, descripcion);
        string codigo = Document();
        WebForm web = WebForm.SignIn("mgarcia", "AtenderSolicitudes.aspx");

        web.Check("gvw_Datos", id);
        // Attending preselects the checked request's requester, user 1, in ddlUsuario2.
        Assert.Equal("1", web.Fields().First(f => f.Key.EndsWith("ddlUsuario2")).Value);
        web.Post(new() { ["txtNroDocumento"] = codigo }, "Button1");

        Assert.Contains("Registro actualizado correctamente", web.Alerts());
        // After attending, the request is in state 2 with the typed code, the document is 2
        // (lent), and the loan belongs to user 1 in state 1.
        Assert.Equal($"2|{codigo}", WebForm.Scalar($"select concat_ws('|', estado, codigodocumento) from solicitud where idsolicitud = {id}"));
        Assert.Equal(2, WebForm.Scalar($"select estado from documentosarchivo where codigodocumento = '{codigo}'"));
        Assert.Equal("1|1", WebForm.Scalar($"select concat_ws('|', p.idusuario, p.estado) from prestamo p join documentosarchivo d using (iddocumento) where p.idsolicitud = {id} and d.codigodocumento = '{codigo}'"));
        Assert.Contains(WebForm.Mails(since), m => m.Contains("To: jperez@sgcpd.local") && m.Contains(descripcion));
        // The attended request no longer lists, because the grid shows only pending rows.
        Assert.DoesNotMatch($@"<tr[^>]*>\s*<td>{id}</td>", web.Html);
    }

    [Fact]
    public void AttendChecksAnswerAsTheCodeSays()
    {
        string sinUsuario = Request(1, "Sin usuario " + Guid.NewGuid());
        WebForm web = WebForm.SignIn("mgarcia", "AtenderSolicitudes.aspx");
        web.Check("gvw_Datos", sinUsuario).Post(new() { ["ddlUsuario2"] = "0", ["txtNroDocumento"] = Document() }, "Button1");
        Assert.Contains("Seleccione un usuario para recoger", web.Alerts());

        // A request carrying a code with no document is refused as soon as its row is checked.
        string inexistente = Request(1, "Inexistente " + Guid.NewGuid(), "NO-EXISTE");
        web.Get("AtenderSolicitudes.aspx").Check("gvw_Datos", inexistente);
        Assert.Contains("Ese nro de documento no existe", web.Alerts());

        string prestado = Request(1, "Prestado " + Guid.NewGuid(), Document(2));
        web.Get("AtenderSolicitudes.aspx").Check("gvw_Datos", prestado);
        Assert.Contains("El estado de ese nro de documento, se muestra como no disponible", web.Alerts());

        string deJuan = Request(1, "De Juan " + Guid.NewGuid(), Document());
        string deLuisa = Request(2, "De Luisa " + Guid.NewGuid(), Document());
        web.Get("AtenderSolicitudes.aspx").Check("gvw_Datos", deJuan).Check("gvw_Datos", deLuisa).Post(null, "Button1");
        Assert.Contains("Los registros seleccionados deben pertenecer al mismo solicitante", web.Alerts());
        // None of the refused cases may have changed any request's state.
        Assert.Equal(0L, WebForm.Scalar($"select count(*) from solicitud where estado <> 1 and idsolicitud in ({sinUsuario}, {inexistente}, {prestado}, {deJuan}, {deLuisa})"));

        string otroDeLuisa = Request(2, "Otro de Luisa " + Guid.NewGuid(), Document());
        // The ddlArea postback must clear the earlier check. Only then can the later attend
        // succeed although the two requests have different requesters.
        web.Get("AtenderSolicitudes.aspx").Check("gvw_Datos", deJuan).Post(new() { ["ddlArea"] = "3" }, target: "ddlArea");
        web.Check("gvw_Datos", otroDeLuisa).Post(null, "Button1");
        Assert.Contains("Registro actualizado correctamente", web.Alerts());
        Assert.Equal(2, WebForm.Scalar($"select estado from solicitud where idsolicitud = {otroDeLuisa}"));

        string mismo = Document();
        // Two requests for one document: the first attend lends it, and the second is refused as
        // unavailable, so exactly one row stays listed.
        string primera = Request(1, "Primera " + Guid.NewGuid(), mismo), segunda = Request(1, "Segunda " + Guid.NewGuid(), mismo);
        web.Get("AtenderSolicitudes.aspx").Check("gvw_Datos", primera).Check("gvw_Datos", segunda).Post(null, "Button1");
        Assert.Contains("El estado de ese nro de documento, se muestra como no disponible", web.Alerts());
        Assert.Equal(1L, WebForm.Scalar($"select count(*) from solicitud where estado = 2 and idsolicitud in ({primera}, {segunda})"));
        Assert.Single(System.Text.RegularExpressions.Regex.Matches(web.Html, $@"<tr[^>]*>\s*<td>({primera}|{segunda})</td>"));
    }

    [Fact]
    public void ArchiveDeniesARequestFromTheList()
    {
        DateTime since = DateTime.UtcNow.AddSeconds(-1);
        string id = Request(2, "Denegar " + Guid.NewGuid(), idTramite: 5007);
        WebForm web = WebForm.SignIn("mgarcia", "AtenderSolicitudes.aspx");

        // The Delete$ row command opens the denial panel, whose lblNroSol shows the request id.
        web.Post(target: "gvw_Datos", argument: "Delete$" + web.Row("gvw_Datos", id).Index);
        Assert.Contains("lblNroSol\">" + id + "<", web.Html);
        web.Post(new() { ["txtMessage"] = "Documento en restauracion" }, "Button3");

        Assert.Contains("Registro actualizado correctamente", web.Alerts());
        // The stored reason joins a fixed sentence carrying the tramite id, a carriage return and
        // the typed text.
        Assert.Equal("3|La solicitud del registro [5007] ha sido rechazado. \rDocumento en restauracion",
            WebForm.Scalar($"select concat_ws('|', estado, motivorechazo) from solicitud where idsolicitud = {id}"));
        Assert.Contains(WebForm.Mails(since), m => m.Contains("To: lrojas@sgcpd.local") && m.Contains("[5007]"));

        string largo = Request(2, "Denegar largo " + Guid.NewGuid(), idTramite: 5008);
        web.Get("AtenderSolicitudes.aspx").Post(target: "gvw_Datos", argument: "Delete$" + web.Row("gvw_Datos", largo).Index);
        // A 1000-character reason must make the update fail, leaving the request pending and
        // sending no mail.
        web.Post(new() { ["txtMessage"] = new string('x', 1000) }, "Button3");
        Assert.Contains("Error al cambiar de estado", web.Alerts());
        Assert.Equal(1, WebForm.Scalar($"select estado from solicitud where idsolicitud = {largo}"));
        Assert.DoesNotContain(WebForm.Mails(since), m => m.Contains("[5008]"));
    }

    [Fact]
    public void DenegarSolicitudDeniesTheRequestOfTheQuery()
    {
        DateTime since = DateTime.UtcNow.AddSeconds(-1);
        string id = Request(2, "Por denegar");
        // %26 encodes &, so Id, Solicitante, IdTramite and Descripcion stay inside the single
        // target URL given to sign-in.
        WebForm web = WebForm.SignIn("mgarcia", $"DenegarSolicitud.aspx?Id={id}%26Solicitante=2%26IdTramite=0%26Descripcion=Por%20denegar");

        Assert.Equal("2", web.Fields().First(f => f.Key.EndsWith("ddlUsuario")).Value);
        web.Post(new() { ["txtMessage"] = "Fuera de plazo" }, "Button1");

        Assert.Contains("Registro actualizado correctamente", web.Alerts());
        Assert.Equal(3, WebForm.Scalar($"select estado from solicitud where idsolicitud = {id}"));
        Assert.Contains(WebForm.Mails(since), m => m.Contains("To: lrojas@sgcpd.local") && m.Contains("[Por denegar]"));
    }

    [Fact]
    public void RowCommandsOpenTheDocumentsAndTheAttachments()
    {
        string id = Request(1, "Popups " + Guid.NewGuid(), idTramite: 5002);
        string adjunto = WebForm.Scalar($"select archivoadjunto from solicitud where idsolicitud = {id}").ToString();
        WebForm web = WebForm.SignIn("mgarcia", "AtenderSolicitudes.aspx");

        // Select$ must open the tramite's documents and Edit$ the request's attachments read-only,
        // both through startup scripts.
        web.Post(target: "gvw_Datos", argument: "Select$" + web.Row("gvw_Datos", id).Index);
        Assert.Contains("openDocumentos('5002');", web.Html);
        web.Post(target: "gvw_Datos", argument: "Edit$" + web.Row("gvw_Datos", id).Index);
        Assert.Contains($"openAdjuntos('{adjunto}','readOnly');", web.Html);
    }

    [Fact]
    public void ReportShowsThePendingRequestsOfTheFilters()
    {
        string descripcion = "Reporte " + Guid.NewGuid();
        Request(1, descripcion);
        WebForm web = WebForm.SignIn("mgarcia", "AtenderSolicitudes.aspx");

        web.Post(null, "Button5");
        string url = System.Text.RegularExpressions.Regex.Match(web.Html, @"abrirVisor\('([^']*)'\)").Groups[1].Value;
        // Button5's defaults give IdUsuario 0 (any user) and IdArchivo 1.
        Assert.Equal("ReporteSolicitudesAtenderVisor.aspx?IdUsuario=0&IdArchivo=1", url);
        web.Get(url);

        Assert.Contains("<td>" + descripcion + "</td>", web.Html);
        Assert.DoesNotContain("Sorry, no recordes under this report!", web.Html);
    }

    [Fact]
    public void ReportWithoutRequestsSaysSo()
    {
        // User 4 is expected to have no pending requests in archive 1, so the viewer shows only
        // the empty-report text and no table cells.
        WebForm web = WebForm.SignIn("mgarcia", "ReporteSolicitudesAtenderVisor.aspx?IdUsuario=4%26IdArchivo=1");

        Assert.StartsWith("Sorry, no recordes under this report!", web.Html);
        Assert.DoesNotContain("<td>", web.Html);
    }
}
