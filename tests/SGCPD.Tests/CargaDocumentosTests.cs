/*
 * Tests the spreadsheet upload page end to end. Excel builds an in-memory .xls, and a signed-in
 * WebForm posts it. The page is then driven through its load, migrate and complete buttons in that
 * order, and each step's alert is checked before the next. Results are verified by querying the
 * database and by reading the copied files on disk. Each test builds its own workbook and random
 * document codes, so reruns against the same database find fresh codes.
 */
using System.Text.RegularExpressions;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;

namespace SGCPD.Tests;

public class CargaDocumentosTests
{
    /// <summary>
    /// Header texts in workbook column order. Excel writes each document's values at the same
    /// indexes, so every document array needs one entry per column, in this order; a shorter array
    /// makes the indexer throw.
    /// </summary>
    private static readonly string[] Columns = ["IDDOCUMENTO", "IDARCHIVO", "IDGERENCIA", "IDAREA", "IDTRAMITE", "DESCRIPCION", "NUMERO", "ESTADO",
        "IDTIPODOCUMENTO", "IDTIPOPROCESO", "ANHO", "IDDOCUMENTOTEMP", "CODIGODOCUMENTO", "FECHA", "IDCARTERA", "UBICACIONFISICA"];

    /// <summary>An .xls whose sheet hoja1 holds the header row and a row a document (values in the order of Columns).</summary>
    private static byte[] Excel(params object[][] documents)
    {
        HSSFWorkbook book = new HSSFWorkbook();
        ISheet sheet = book.CreateSheet("hoja1");
        // One shared style gives DateTime cells a day/month/year display format; without it NPOI
        // shows the stored numeric serial value.
        ICellStyle date = book.CreateCellStyle();
        date.DataFormat = book.CreateDataFormat().GetFormat("dd/mm/yyyy");
        IRow header = sheet.CreateRow(0);
        for (int i = 0; i < Columns.Length; i++) header.CreateCell(i).SetCellValue(Columns[i]);
        // Data rows start at sheet row 1 because row 0 holds the header.
        for (int r = 0; r < documents.Length; r++)
        {
            IRow row = sheet.CreateRow(r + 1);
            for (int i = 0; i < Columns.Length; i++)
            {
                ICell cell = row.CreateCell(i);
                // The value's type picks the cell kind. Ints become numeric cells and DateTimes
                // become numeric cells with the date style. Anything else becomes text through
                // ToString, so the "0" in IDDOCUMENTOTEMP is stored as text.
                switch (documents[r][i])
                {
                    case int n: cell.SetCellValue(n); break;
                    case DateTime d: cell.SetCellValue(d); cell.CellStyle = date; break;
                    default: cell.SetCellValue(documents[r][i].ToString()); break;
                }
            }
        }
        // MemoryStream.ToArray copies the whole buffer whatever the position, so no rewind is
        // needed after Write.
        MemoryStream stream = new MemoryStream();
        book.Write(stream);
        return stream.ToArray();
    }

    [Fact]
    public void ArchiveLoadsDocumentsAndTheirFiles()
    {
        // A fresh folder per run keeps files left by earlier runs out of this run's migration.
        string run = "/tmp/sgcpd/carga-" + Guid.NewGuid().ToString("N")[..8];
        // Two consecutive random codes, e.g. 1234567 and 1234568. Each names a source folder of
        // the form code plus "-" plus year, whose file the migration is expected to attach to the
        // document with that code.
        string codigo1 = new Random().Next(1000000, 5000000).ToString(), codigo2 = (int.Parse(codigo1) + 1).ToString();
        Directory.CreateDirectory(run + "/origen/" + codigo1 + "-2024");
        Directory.CreateDirectory(run + "/origen/" + codigo2 + "-2024");
        Directory.CreateDirectory(run + "/destino");
        File.WriteAllText(run + "/origen/" + codigo1 + "-2024/escrito.txt", "escrito " + codigo1);
        File.WriteAllText(run + "/origen/" + codigo2 + "-2024/resolucion.txt", "resolucion " + codigo2);
        byte[] excel = Excel(
            [1, 1, 1, 1, 0, "Carga " + codigo1, "N-1", 1, 1, 1, 2024, "0", codigo1, new DateTime(2024, 2, 3), 0, "Caja C-1"],
            [2, 1, 1, 1, 0, "Carga " + codigo2, "N-2", 1, 2, 1, 2024, "0", codigo2, new DateTime(2024, 2, 4), 0, "Caja C-2"]);
        WebForm web = WebForm.SignIn("mgarcia", "CargaDocumentos.aspx");

        web.Post(button: "btnCargar", file: ("fupExcel", "documentos.xls", excel));
        Assert.Equal(new[] { "Para continuar, pulse el boton migrar" }, web.Alerts());
        web.Post(new() { ["txtFolder"] = run + "/origen", ["txtRuta"] = run + "/destino" }, "btnMigrar");
        // Only the prefix of the migrate alert is asserted; completion is still expected to import
        // both documents.
        Assert.StartsWith("La migracion se completo a un 50%", web.Alerts().Single());
        web.Post(button: "btnCompletar");
        Assert.Equal(new[] { "Datos importados exitosamente..." }, web.Alerts());

        // Each document must come back with its description, year, location, estado 1 and its own
        // file name. The join goes through the temp attachment table on both the temp id and the
        // document id.
        foreach ((string codigo, string archivo, string ubicacion) in new[] { (codigo1, "escrito.txt", "Caja C-1"), (codigo2, "resolucion.txt", "Caja C-2") })
        {
            Assert.Equal($"Carga {codigo}|2024|{ubicacion}|1|{archivo}", WebForm.Scalar(
                "select concat_ws('|', d.descripcion, d.anho, d.ubicacionfisica, d.estado, a.nombrearchivo) from documentosarchivo d " +
                $"join documentoadjunto_temp a on a.iddocumento_temp = d.iddocumentotemp and a.iddocumento = d.iddocumento where d.codigodocumento = '{codigo}'"));
            // The stored path must lie in the destination folder, and the file must hold the text
            // written in the source, e.g. "escrito 1234567" for escrito.txt.
            string ruta = WebForm.Scalar($"select a.ruta from documentosarchivo d join documentoadjunto_temp a on a.iddocumento_temp = d.iddocumentotemp where d.codigodocumento = '{codigo}'").ToString();
            Assert.Equal(run + "/destino", Path.GetDirectoryName(ruta));
            Assert.Equal(archivo.Split('.')[0] + " " + codigo, File.ReadAllText(ruta));
        }
        // No table named imp_ something may remain after completion. The backslash escapes the
        // underscore, which LIKE would otherwise read as a one-character wildcard.
        Assert.Equal(0L, WebForm.Scalar("select count(*) from information_schema.tables where table_name like 'imp\\_%'"));
    }

    [Fact]
    public void FailedCompletionIsNotShownAsSuccess()
    {
        string codigo = new Random().Next(5000000, 9000000).ToString();
        // Both rows carry the same IDDOCUMENTO and code, so completion is expected to fail without
        // writing any row for the code.
        byte[] excel = Excel(
            [1, 1, 1, 1, 0, "Repetido " + codigo, "N-1", 1, 1, 1, 2024, "0", codigo, new DateTime(2024, 2, 3), 0, "Caja C-1"],
            [1, 1, 1, 1, 0, "Repetido " + codigo, "N-2", 1, 1, 1, 2024, "0", codigo, new DateTime(2024, 2, 3), 0, "Caja C-2"]);
        WebForm web = WebForm.SignIn("mgarcia", "CargaDocumentos.aspx");
        web.Post(button: "btnCargar", file: ("fupExcel", "documentos.xls", excel));
        // The migrate alert names the import table. Its IMP_ name is captured so that table and
        // its _Adjuntos companion can be dropped at the end; the drop would throw if the failed
        // completion had not left them.
        string tabla = Regex.Match(web.Post(button: "btnMigrar").Alerts().Single(), @"IMP_\w+").Value;

        web.Post(button: "btnCompletar");

        Assert.Equal(new[] { "Ocurrio un error migrando los datos" }, web.Alerts());
        Assert.Equal(0L, WebForm.Scalar($"select count(*) from documentosarchivo where codigodocumento = '{codigo}'"));
        WebForm.Scalar($"drop table {tabla}, {tabla}_Adjuntos");
    }

    [Fact]
    public void OnlyAnXlsIsLoaded()
    {
        WebForm web = WebForm.SignIn("mgarcia", "CargaDocumentos.aspx");

        // Only the extension differs from a real upload here.
        web.Post(button: "btnCargar", file: ("fupExcel", "documentos.csv", "IDDOCUMENTO\n1\n"u8.ToArray()));

        Assert.Equal(new[] { "El archivo no tiene extension XLS." }, web.Alerts());
        // The text between the first "btnCargar" and the next ">" is the rest of the button's tag,
        // so this asserts the load button stays enabled after the refusal.
        Assert.DoesNotContain("disabled", web.Html.Split("btnCargar")[1].Split('>')[0]);
    }
}
