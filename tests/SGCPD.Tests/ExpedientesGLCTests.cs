/*
 * Tests the file search page: a letter and cartera filter narrows the grid, and checked rows
 * become requests stored for the signed-in user.
 */
using System.Text.RegularExpressions;

namespace SGCPD.Tests;

public class ExpedientesGLCTests
{
    [Fact]
    public void SearchByLetterAndCartera()
    {
        WebForm web = WebForm.SignIn("cquispe", "ExpedientesGLC.aspx");
        web.Post(new() { ["ddlLetra"] = "B", ["ddlCartera"] = "2" }, "Button1");

        // Reads the second cell of each row whose first cell is numeric.
        Assert.Equal(new[] { "BRAVO SOTO LUIS - deuda agraria" }, Regex.Matches(web.Html, @"<tr[^>]*>\s*<td>\d+</td><td>([^<]*)</td>").Select(m => m.Groups[1].Value));
    }

    [Fact]
    public void RequesterRequestsTheCheckedFiles()
    {
        WebForm web = WebForm.SignIn("cquispe", "ExpedientesGLC.aspx");
        web.Post(button: "Button1").Post(button: "btnRegistrar");
        Assert.Equal(new[] { "Debe seleccionar por lo menos un elemento" }, web.Alerts());

        // Checking rows 3 and 5 by first cell must yield requests for tramites 1001 and 1003,
        // compared in idtramite order.
        web.Check("gvw_Datos", "3").Check("gvw_Datos", "5").Post(button: "btnRegistrar");

        Assert.Contains("Ud. generó 2 solicitud(es) exitosamente", web.Alerts());
        Assert.Equal("1001|GLC-0001|Caja 10|ALVAREZ TORRES PEDRO - deuda agraria|1|7,1003|GLC-0003|Caja 12|BRAVO SOTO LUIS - deuda agraria|1|7", WebForm.Scalar(
            "select string_agg(concat_ws('|', idtramite, codigodocumento, ubicacionfisica, descripcion, estado, idgerencia), ',' order by idtramite) from solicitud where idusuario = 5"));
    }
}
