/*
 * Tests the STD document search and import pages through WebForm. Choosing a process is a postback
 * by target, and searching fills a grid paged ten rows at a time. Checking rows, paging, selecting
 * and registering are further postbacks in the same session. Tramites reads the grid's first-cell
 * numbers from the page, and Count turns a scalar query into an int so the database side of each
 * step can be checked.
 */
using System.Text.RegularExpressions;

namespace SGCPD.Tests;

public class DocumentosSTDTests
{
    private static List<string> Tramites(WebForm web)
    {
        // Matches only rows whose first cell is a four-digit number starting with 50, so header
        // rows and other grids are skipped; the list keeps page order.
        return Regex.Matches(web.Html, @"<tr[^>]*>\s*<td>(50\d\d)</td>").Select(m => m.Groups[1].Value).ToList();
    }

    private static int Count(string sql)
    {
        // Convert.ToInt32 accepts the long that count(*) returns.
        return Convert.ToInt32(WebForm.Scalar(sql));
    }

    [Fact]
    public void FilteredSearchShowsTenRowsAPage()
    {
        WebForm web = WebForm.SignIn("mgarcia", "DocumentosSTD.aspx");
        web.Post(new() { ["ddlProcesoSTD"] = "1" }, target: "ddlProcesoSTD");
        web.Post(new() { ["txt_FechaDesde"] = "01/02/2024" }, "btnBuscar");

        // Process 1 with the start filter skips every third number (5008, 5011, ...), so 17
        // matches give ten rows on page one and seven on page two.
        Assert.Equal(new[] { "5006", "5007", "5009", "5010", "5012", "5013", "5015", "5016", "5018", "5019" }, Tramites(web));
        Assert.Contains("lblTotalPaginas\">2<", web.Html);
        web.Post(button: "btnSiguiente");
        Assert.Equal(new[] { "5021", "5022", "5024", "5025", "5027", "5028", "5030" }, Tramites(web));
        Assert.Contains("lblCurrentPage\">2<", web.Html);
        // Select$1 is the second row of the current page, 5022, so the page must emit the script
        // that opens that tramite.
        web.Post(target: "gvw_Datos", argument: "Select$1");
        Assert.Contains("openDocumentos('5022');", web.Html);
    }

    [Fact]
    public void RequesterRequestsDocumentsCheckedOnTwoPages()
    {
        WebForm web = WebForm.SignIn("lrojas", "DocumentosSTD.aspx");
        web.Post(new() { ["ddlProcesoSTD"] = "1" }, target: "ddlProcesoSTD");
        web.Post(button: "btnBuscar").Post(button: "btnRegistrar");
        Assert.Equal(new[] { "Debe seleccionar por lo menos un elemento" }, web.Alerts());

        // Checks must survive paging: 5004 is checked on page one and 5019 on page two, and 5004
        // must still show checked after returning.
        web.Check("gvw_Datos", "5004").Post(button: "btnSiguiente").Check("gvw_Datos", "5019").Post(button: "btnPrevio");
        Assert.Contains("checked", web.Row("gvw_Datos", "5004").Html);
        web.Post(button: "btnRegistrar");

        Assert.Contains("Ud. generó 2 solicitud(es) exitosamente", web.Alerts());
        // Ordering string_agg by idtramite makes the expected string deterministic.
        Assert.Equal("5004|SOLICITUD DE INFORMACION 4|EXT-4|1|2,5019|CARTA NOTARIAL 19|EXT-19|1|2", WebForm.Scalar(
            "select string_agg(concat_ws('|', codigodocumento, descripcion, numero, estado, idgerencia), ',' order by idtramite) from solicitud where idusuario = 2 and idtramite in (5004, 5019)"));
        Assert.Equal(2, Count("select count(*) from documentosarchivo where codigodocumento in ('5004', '5019') and estado = 1"));
    }

    [Fact]
    public void ImportTakesEverySearchResultOnce()
    {
        WebForm web = WebForm.SignIn("mgarcia", "ImportarDocumentosSTD.aspx");
        web.Post(new() { ["ddlProcesoSTD"] = "1" }, target: "ddlProcesoSTD");
        // Only the page's select-all box is posted, yet 20 records are expected, which is every
        // process-1 result and not only the first page's ten.
        web.Post(button: "btnBuscar").Post(new() { ["chkSelTodosPagina"] = "on" }, target: "chkSelTodosPagina").Post(button: "btnRegistrar");

        Assert.Contains("Ud. importo 20 registro(s) exitosamente", web.Alerts());
        // Process 1's codes are 5000+n for n in 1..30 with n % 3 not 2, which gives 20 codes
        // (5001, 5003, 5004, ...).
        string proceso1 = "select count(*) from documentosarchivo where codigodocumento in (select (5000 + n)::text from generate_series(1, 30) n where n % 3 <> 2)";
        Assert.Equal(20, Count(proceso1));
        int total = Count("select count(*) from documentosarchivo");

        // A second import of the same results must add no row, checked on the whole table and on
        // process 1's codes.
        web.Get("ImportarDocumentosSTD.aspx").Post(new() { ["ddlProcesoSTD"] = "1" }, target: "ddlProcesoSTD");
        web.Post(button: "btnBuscar").Post(new() { ["chkSelTodosPagina"] = "on" }, target: "chkSelTodosPagina").Post(button: "btnRegistrar");
        Assert.Equal(total, Count("select count(*) from documentosarchivo"));
        Assert.Equal(20, Count(proceso1));
    }

    [Fact]
    public void SearchByTheEmpresaChosenInThePanel()
    {
        WebForm web = WebForm.SignIn("mgarcia", "DocumentosSTD.aspx");
        // ImageButton3 opens the company panel. The search text is posted with btnBuscarEmpresa,
        // and checking row 1 must fill the company label.
        web.Post(button: "ImageButton3").Post(new() { ["txtDescripcionEmpresa"] = "pesquera" }, "btnBuscarEmpresa");
        web.Check("gvw_Empresas", "1");
        Assert.Contains("lblEmpresa\">PESQUERA DEL SUR SA<", web.Html);
        web.Post(button: "btnCancelar").Post(button: "btnBuscar");

        // Only six tramites match, which fit on one page, so the next button must be rendered
        // disabled.
        Assert.Equal(new[] { "5005", "5010", "5015", "5020", "5025", "5030" }, Tramites(web));
        Assert.Matches("name=\"[^\"]*btnSiguiente\"[^>]*disabled", web.Html);

        foreach (string page in new[] { "DocumentosSTD.aspx", "ImportarDocumentosSTD.aspx" })
        {
            web.Get(page).Post(button: "ImageButton3").Post(new() { ["txtDescripcionEmpresa"] = "pesquera" }, "btnBuscarEmpresa");
            // Checking and then unchecking row 1 must clear the label, on both pages.
            web.Check("gvw_Empresas", "1").Check("gvw_Empresas", "1", false);
            Assert.Contains("lblEmpresa\"></span>", web.Html);
        }
    }

    [Fact]
    public void FilesPopupListsTheDocumentsDescargas()
    {
        WebForm web = WebForm.SignIn("mgarcia", "DocumentoSTD.aspx?IdTransaccion=5001");

        Assert.Contains(">solicitud.pdf</a>", web.Html);
        Assert.Contains(">anexo.pdf</a>", web.Html);
        Assert.DoesNotContain("voucher.pdf", web.Html);
        string link = Regex.Match(web.Html, "href=\"([^\"]+)\"[^>]*>anexo.pdf</a>").Groups[1].Value;
        // The link is followed by a new WebForm without the signed-in cookie, and the file text
        // must still come back.
        Assert.Equal("STD 5001/anexo.pdf\n", new WebForm().Get(link).Html);
        Assert.Contains("window.close();", web.Post(button: "btn_Delete").Html);
    }
}
