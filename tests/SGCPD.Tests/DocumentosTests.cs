/*
 * Tests registering, editing, searching and attaching documents. Each test signs in through
 * WebForm and drives the page's postbacks in the order the page needs, such as choosing a gerencia
 * before the dependent lists and picking a date before saving. It then reads the stored row back
 * with WebForm.Scalar. Codes and temporary ids are fresh GUIDs wherever rows are inserted, so
 * reruns do not hit existing codes.
 */
using System.Text.RegularExpressions;

namespace SGCPD.Tests;

public class DocumentosTests
{
    [Fact]
    public void ArchiveRegistersADocument()
    {
        // A random code keeps the save clear of the duplicate-code refusal tested below.
        string codigo = "R-" + Guid.NewGuid().ToString("N")[..10];
        WebForm web = WebForm.SignIn("mgarcia", "RegistrarDocumentos.aspx");
        // Choosing gerencia 7 is a postback that fills the dependent lists; the cartera list must
        // then offer the name asserted next.
        web.Post(new() { ["ddlGerencia"] = "7" }, target: "ddlGerencia");
        Assert.Contains("Cartera Agraria", web.Html);
        web.Post(button: "ImageButton2");
        // The Calendar postback argument is the count of days since the control's base day; this
        // picks today, which the saved fecha must equal.
        web.Post(target: "Calendar1", argument: (DateTime.Today - new DateTime(2000, 1, 1)).Days.ToString());
        // The hidden temporary id ties the form to its attachments; the page must pass it to
        // openAdjuntos, and it is stored as iddocumentotemp.
        string guid = web.Fields().First(f => f.Key.EndsWith("hdnIdTemporal")).Value;
        Assert.Contains($"openAdjuntos('{guid}','normal')", System.Net.WebUtility.HtmlDecode(web.Html));

        web.Post(new()
        {
            ["ddlArea"] = "4", ["ddlCartera"] = "2", ["ddlTipoDocumento"] = "3", ["ddlTipoProceso"] = "2", ["ddlArchivo"] = "3",
            ["txtIdTramite"] = "5020", ["txtAnho"] = "2024", ["txtNumero"] = "200-2024", ["txtCodigoDocumento"] = codigo,
            ["txtDescripcion"] = "ZAVALA ROJAS MARIO - deuda", ["txtUbicacion"] = "Caja 20", ["ddlEstadoDocumento"] = "1",
        }, "Button1");

        Assert.Contains("Registro insertado correctamente", web.Alerts());
        Assert.Contains("window.location.href='RegistrarDocumentos.aspx'", web.Html);
        // The values follow the select's column order. ddlArea's value 4 is expected in idempresa,
        // and ddlCartera's 2 in idcartera.
        Assert.Equal($"3|7|4|5020|ZAVALA ROJAS MARIO - deuda|200-2024|1|3|2|2024|{guid}|{DateTime.Today:yyyy-MM-dd}|2|Caja 20", WebForm.Scalar(
            "select concat_ws('|', idarchivo, idgerencia, idempresa, idtramite, descripcion, numero, estado, idtipodocumento, idtipoproceso, anho, " +
            $"iddocumentotemp, fecha::date, idcartera, ubicacionfisica) from documentosarchivo where codigodocumento = '{codigo}'"));
    }

    [Fact]
    public void CodeOfAnotherDocumentIsRefused()
    {
        WebForm web = WebForm.SignIn("mgarcia", "RegistrarDocumentos.aspx");
        web.Post(new() { ["ddlGerencia"] = "1" }, target: "ddlGerencia");
        // Only the code, description and date are filled; the code belongs to an existing
        // document, so the save must be refused and the count stay at one.
        web.Post(new() { ["txtCodigoDocumento"] = "DOC-0001", ["txtDescripcion"] = "Copia", ["txt_Fecha"] = "01/02/2024" }, "Button1");

        Assert.Equal(new[] { "Codigo Documento ya existe en la Base de Datos." }, web.Alerts());
        Assert.Equal(1L, WebForm.Scalar("select count(*) from documentosarchivo where codigodocumento = 'DOC-0001'"));
    }

    [Fact]
    public void ArchiveEditsADocumentFoundInTheSearch()
    {
        // The test expects this code's description to be "Documento " plus the code.
        string codigo = AtenderSolicitudesTests.Document();
        WebForm web = WebForm.SignIn("mgarcia", "ConsultaDocumentos.aspx");
        web.Post(new() { ["txtcoddocumento"] = codigo }, "btnBuscar");
        // The grid row is found by the document's iddocumento in its first cell, and its index
        // among the data rows becomes the Select$ argument.
        web.Post(target: "gvw_Datos", argument: "Select$" + web.Row("gvw_Datos", WebForm.Scalar($"select iddocumento from documentosarchivo where codigodocumento = '{codigo}'").ToString()).Index);

        // Selecting leads to the registration page with From=consultadocumentos, and after saving
        // the page sends the user back to the search.
        Assert.Equal("/RegistrarDocumentos.aspx", web.Url.AbsolutePath);
        Assert.Contains("&From=consultadocumentos", web.Url.Query);
        Assert.Equal("Documento " + codigo, web.Fields().First(f => f.Key.EndsWith("txtDescripcion")).Value);
        web.Post(new() { ["txtDescripcion"] = "Documento revisado", ["txtUbicacion"] = "Estante C-3" }, "Button1");

        Assert.Contains("Registro actualizado correctamente", web.Alerts());
        Assert.Contains("window.location.href='ConsultaDocumentos.aspx'", web.Html);
        Assert.Equal("Documento revisado|Estante C-3|1", WebForm.Scalar($"select concat_ws('|', descripcion, ubicacionfisica, estado) from documentosarchivo where codigodocumento = '{codigo}'"));
    }

    [Fact]
    public void SearchAppliesTheFilters()
    {
        WebForm web = WebForm.SignIn("mgarcia", "ConsultaDocumentos.aspx");
        web.Post(new() { ["ddlGerencia"] = "7" }, target: "ddlGerencia");
        web.Post(new() { ["ddlArea"] = "4", ["ddlTipoDocumento"] = "3", ["ddlEstado"] = "1", ["ddlArchivo"] = "3", ["ddlTipoProceso"] = "2", ["txtdescripcion"] = "agraria" }, "btnBuscar");

        // Codes are read from every cell holding GLC- plus digits, in page order.
        List<string> codigos = Regex.Matches(web.Html, @"<td>(GLC-\d+)</td>").Select(m => m.Groups[1].Value).ToList();
        Assert.Equal(new[] { "GLC-0001", "GLC-0003" }, codigos);
    }

    [Fact]
    public void AttachmentsAreAddedListedDownloadedAndDeleted()
    {
        string guid = Guid.NewGuid().ToString();
        // %26 is an encoded "&", so Modo stays inside the login's ReturnUrl instead of becoming a
        // separate login parameter.
        WebForm web = WebForm.SignIn("mgarcia", $"Adjuntos.aspx?Id={guid}%26Modo=normal");

        web.Post(button: "btn_Aceptar", file: ("file2", "nota.txt", "contenido del adjunto"u8.ToArray()));
        Assert.Contains("Registro insertado correctamente", web.Alerts());
        // The upload's stored path must hold exactly the uploaded bytes.
        string ruta = WebForm.Scalar($"select ruta from documentoadjunto_temp where iddocumento_temp = '{guid}' and nombrearchivo = 'nota.txt'").ToString();
        Assert.Equal("contenido del adjunto", File.ReadAllText(ruta));

        // The download response replaces Html, so the list page is kept and restored before the
        // delete link is posted from it.
        string lista = web.Html;
        Assert.Equal("contenido del adjunto", web.Post(target: "lnkDescargar").Html);
        web.Html = lista;
        web.Post(target: "lnkEliminar");
        Assert.Contains("Registro eliminado correctamente", web.Alerts());
        Assert.Equal(0L, WebForm.Scalar($"select count(*) from documentoadjunto_temp where iddocumento_temp = '{guid}'"));
    }

    [Fact]
    public void ReadOnlyAttachmentsOnlyList()
    {
        string guid = Guid.NewGuid().ToString();
        // The attachment row is inserted directly and no file is uploaded, so only the listing is
        // exercised.
        WebForm.Scalar($"insert into documentoadjunto_temp values ('{guid}', '/tmp/sgcpd/adjuntos/x.pdf', 'informe.pdf', 'x.pdf', 9000, 0)");
        WebForm web = WebForm.SignIn("mgarcia", $"Adjuntos.aspx?Id={guid}%26Modo=readOnly");

        Assert.Contains(">informe.pdf</a>", web.Html);
        // Read-only mode must render no file input and no delete link.
        Assert.DoesNotContain("type=\"file\"", web.Html);
        Assert.DoesNotContain("lnkEliminar", web.Html);
    }

    [Fact]
    public void TramiteLookupPutsTheCheckedDocumentIntoTheOpener()
    {
        // The lookup is opened without signing in.
        WebForm web = new WebForm().Get("DocumentoTramite.aspx");
        web.Post(new() { ["txt_Codigo"] = "501" }, "btn_Nuevo");
        // The check box name comes from the row whose first cell is CB00000013 and is posted with
        // btn_Delete. The response must write the row's description and tramite into the opener's
        // fields and close the window.
        web.Post(new() { [web.CheckBoxName("gvw_Datos", "CB00000013")] = "on" }, "btn_Delete");

        Assert.Contains("window.opener.document.aspnetForm.ctl00_ContentPlaceHolder1_txtDescripcion.value='PAGO DE DEUDA 13';" +
            "window.opener.document.aspnetForm.ctl00_ContentPlaceHolder1_txtIdTramite.value='5013';window.close();", web.Html);
    }
}
