/*
 * Imports a spreadsheet of documents and folders of attached files into the document tables in two
 * button-driven stages. btnCargar_Click saves the uploaded .xls, and LoadData copies its first
 * sheet into a new staging table and creates an empty attachments staging table. Both table names
 * are kept in ViewState so later postbacks reuse them. btnMigrar_Click runs ExecuteMigration,
 * which links each subfolder to staging rows by code and year, copies the folder's files under new
 * names and records them. btnCompletar_Click runs CompleteMigration, which renumbers the staged
 * rows after the live tables, inserts them and drops both staging tables.
 */
using System;
using System.Configuration;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;
using System.IO;


public partial class Prestamos_CargaDocumentos : System.Web.UI.Page
{
    /// <summary>
    /// Typed access to the master page so that SetMapPath can be called.
    /// </summary>
    public MasterPages_Logon Master
    {
        get { return (MasterPages_Logon)base.Master; }
    }
    /// <summary>
    /// Name of the staging table built from the spreadsheet; it is kept in ViewState because each
    /// button handler runs in a separate request and must reach the same table.
    /// </summary>
    private string tblTemp
    {
        get { return ViewState["tblTemp"].ToString(); }
        set { ViewState["tblTemp"] = value; }
    }
    /// <summary>
    /// Name of the attachments staging table, which LoadData sets to the spreadsheet table's name
    /// plus "_Adjuntos".
    /// </summary>
    private string tblTemp_Adjuntos
    {
        get { return ViewState["tblTemp_Adjuntos"].ToString(); }
        set { ViewState["tblTemp_Adjuntos"] = value; }
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!Page.IsPostBack)
        {
            Master.SetMapPath("Documentos > Carga de Documentos :");
            // Both names start empty on the first load, because the getters call ToString on the
            // ViewState entry and would throw if it had never been set.
            tblTemp = string.Empty;
            tblTemp_Adjuntos = string.Empty;
        }
    }
    #region Metodos Private
    private void ExecuteMigration()
    {
        // Every staging row first gets the same IDDocumentoTemp, so rows with no matching folder
        // keep that shared value, and CompleteMigration later selects them by it.
        string query = string.Format("update {0} set IDDocumentoTemp = '00000000-0000-0000-0000-000000000000'", tblTemp);
        ExecuteCommand(query);
        // With no source folder given, the run stops after that reset.
        if( txtFolder.Text.Equals(string.Empty) )
        {
            return;
        }
        string[] folders = System.IO.Directory.GetDirectories(txtFolder.Text);
        System.IO.DirectoryInfo directoryInfo;
        string IDDocumentoTemp, CodigoDoc, CodAdjuntos, newRoute;
        string[] files;
        System.IO.FileInfo fileInfo;
        string fileName,newFilePath; 
        
        foreach (string folder in folders)
        {
            directoryInfo = new System.IO.DirectoryInfo(folder);
            IDDocumentoTemp = Guid.NewGuid().ToString();
            // The first 12 characters of the folder name hold the document code and the year; a
            // shorter name makes Substring throw, and btnMigrar_Click reports the error.
            CodigoDoc = directoryInfo.Name.Substring(0,12);

            query = "Update {0} Set IDDOCUMENTOTEMP = @IdDocumentoTemp Where CodigoDocumento = @CodigoDocumento And Anho = @Anho";
            query = string.Format(query, tblTemp);
            // Characters 0-6 are matched to CodigoDocumento and characters 8-11 to Anho, skipping
            // the character between them. For example, a folder named "ABC1234-2015" gives a fresh
            // IDDOCUMENTOTEMP to rows with code ABC1234 and year 2015. If no row matches, the
            // folder's files are still copied and recorded under the new id.
            ExecuteCommand(query,
                new SqlParameter("@IdDocumentoTemp", IDDocumentoTemp),
                new SqlParameter("@CodigoDocumento", CodigoDoc.Substring(0, 7)),
                new SqlParameter("@Anho", CodigoDoc.Substring(8, 4)));
            CodAdjuntos = string.Empty;
            files = System.IO.Directory.GetFiles(folder);
            foreach (string file in files)
            {
                fileInfo = new System.IO.FileInfo(file);
                // Each copy is named with a dashless GUID plus the original extension, so files
                // from different folders do not clash in txtRuta; the original name is kept in
                // NombreArchivo.
                fileName = Guid.NewGuid().ToString().Replace("-", "") + fileInfo.Extension;
                newFilePath = System.IO.Path.Combine(txtRuta.Text, fileName);
                CodAdjuntos = fileInfo.Name;
                query = "Insert Into " + tblTemp_Adjuntos;
                query += "  select @IdDocumentoTemp,@Ruta,@NombreArchivo,@NombreInterno,'{0}','{1}'";
                // The last two selected columns are filled with the literal values 1 and 0.
                query =string.Format(query, 1, 0);
                // The file is copied before its row is inserted, so a failing insert leaves the
                // copy in place; File.Copy throws if the target already exists.
                System.IO.File.Copy(file, newFilePath);
                ExecuteCommand(query,
                    new SqlParameter("@IdDocumentoTemp", IDDocumentoTemp),
                    new SqlParameter("@Ruta", newFilePath),
                    new SqlParameter("@NombreArchivo", CodAdjuntos),
                    new SqlParameter("@NombreInterno", fileName));
            }
        }
    }
    #endregion
    protected void btnMigrar_Click(object sender, EventArgs e)
    {
        try
        {
            ExecuteMigration();
            // On success, Completar appears and Migrar is disabled, so the migration does not run
            // twice against the same staging tables.
            Mensaje.MessageBoxNoAnthem("La migracion se completo a un 50%, revise las tablas " + tblTemp + " , " + tblTemp_Adjuntos +
                                        "  si esta conforme, presione el boton Completar", this);
            btnCompletar.Visible = true;
            btnMigrar.Enabled = false;
        }
        catch (Exception ex)
        {
            // Any failure ends here with one generic message, whether it is a missing folder, a
            // short folder name or an SQL error; steps already run are not undone.
            Mensaje.MessageBoxNoAnthem("Ocurrio un error al pasar los archivos, por favor revise las rutas y los datos del excel!!", this);
        }
    }
    protected void btnCargar_Click(object sender, EventArgs e)
    {
        if (fupExcel.HasFile)
        {
            // The limit is 3*1024*1024 = 3,145,728 bytes.
            if (fupExcel.PostedFile.ContentLength > (3*1024*1024)/*3Mb*/)
            {
                Mensaje.MessageBoxNoAnthem("El archivo adjuntado no puede ser mayor a 3 Mb.", this);
                return;
            }
            string sNombreAnterior = System.Guid.NewGuid().ToString();
            System.IO.FileInfo fi = new System.IO.FileInfo(fupExcel.FileName);
            // Only the .xls extension is accepted, compared case-insensitively, because LoadData
            // reads the file through an Excel 8.0 OLE DB source.
            if (fi.Extension.ToLower() != ".xls")
            {
                Mensaje.MessageBoxNoAnthem("El archivo no tiene extension XLS.", this);
                return;
            }
            string sNombreNuevo = sNombreAnterior + fi.Extension;
            string sRutaCarpeta = Constantes.Ruta();
            // The folder from Constantes.Ruta is joined by plain concatenation, so it must end
            // with a path separator; the GUID name keeps uploads from overwriting each other.
            string sDestino = sRutaCarpeta + sNombreNuevo;
            fupExcel.SaveAs(sDestino);
            txtExcel.Text = sDestino;
            // txtExcel must hold the saved path before LoadData runs, because LoadData builds its
            // query from that text.
            LoadData();
            btnMigrar.Enabled = true;
            Mensaje.MessageBoxNoAnthem("Para continuar, pulse el boton migrar", this);
            btnCargar.Enabled = false;
        }
        else
        {
            Mensaje.MessageBoxNoAnthem("Seleccione un archivo excel", this);
        }
    }
    private void LoadData()
    {
        // OPENROWSET is executed by SQL Server, so the path must be reachable from the database
        // server. The sheet must be named hoja1, and SELECT INTO creates the table from the
        // sheet's columns.
        string query = "select * Into {0} FROM OPENROWSET('Microsoft.ACE.OLEDB.12.0', 'Excel 8.0;DATABASE={1}', 'Select * from [hoja1$]')";
        // Each upload gets a new IMP_ name with a dashless GUID, which keeps concurrent imports
        // apart.
        tblTemp = "IMP_" + Guid.NewGuid().ToString().Replace("-", string.Empty);
        query = string.Format(query, tblTemp, txtExcel.Text);
        ExecuteCommand(query);
        tblTemp_Adjuntos = tblTemp + "_Adjuntos";
        // SELECT INTO creates the attachments table with the columns of DocumentoAdjunto_Temp,
        // copying only the rows that have the given iddocumento_temp.
        query = "select * Into {0} FROM DocumentoAdjunto_Temp where iddocumento_temp ='00000000-0000-0000-0000-000000000000'";
        query = string.Format(query, tblTemp_Adjuntos);
        ExecuteCommand(query);
    }
    private void ExecuteCommand(string cmdStr, params SqlParameter[] parameters)
    {
        // Each call opens and closes its own connection to SIA_DB, so consecutive calls share no
        // transaction.
        using (SqlConnection conn = new SqlConnection(ConfigurationManager.ConnectionStrings["SIA_DB"].ToString()))
        using (SqlCommand sqlCmd = new SqlCommand(cmdStr, conn))
        {
            // Calls without parameters pass an empty array, so this check only matters for an
            // explicit null.
            if (parameters != null)
            {
                sqlCmd.Parameters.AddRange(parameters);
            }
            conn.Open();
            sqlCmd.ExecuteNonQuery();
            conn.Close();
        }
    }
    private void ExecuteQuery(string cmdStr)
    {
        SqlConnection conn = new SqlConnection(ConfigurationManager.ConnectionStrings["SIA_DB"].ToString());
        SqlCommand sqlCmd = new SqlCommand(cmdStr, conn);
        conn.Open();
        sqlCmd.BeginExecuteReader();
        conn.Close();
    }
    protected void btnCompletar_Click(object sender, EventArgs e)
    {
        if (CompleteMigration())
        {
            // Redirecting to the same page starts a fresh load, which clears both staging table
            // names.
            Mensaje.MessageBoxRedirectNoAnthem("Datos importados exitosamente...", this, "CargaDocumentos.aspx");
        }
    }
    private bool CompleteMigration()
    {
        try
        {
            // The steps run in order as separate commands with no transaction, so if one fails,
            // the earlier steps stay applied and the staging tables are not dropped. The first
            // step removes rows that have neither an IDArchivo nor an IdGerencia.
            string query = string.Format("Delete from {0} Where IDArchivo is null AND IdGerencia Is null", tblTemp);
            ExecuteCommand(query);
            // Rows whose IDDocumentoTemp reads '0' get the same shared value as rows without a
            // folder, so the rebuild below covers them too.
            query = string.Format(" update {0} set IDDocumentoTemp = '00000000-0000-0000-0000-000000000000' Where IDDocumentoTemp ='0'", tblTemp);
            ExecuteCommand(query);
            // Offsets the spreadsheet's IdDocumento by the highest id already in
            // DocumentosArchivo: with a maximum of 500, row 3 becomes 503. ISNULL makes an empty
            // table count as 0.
            query = string.Format(" update {0} Set IdDocumento = (select ISNULL(max(iddocumento),0) from dbo.DocumentosArchivo) + IdDocumento", tblTemp);
            ExecuteCommand(query);
            // Copies the offset document ids onto the attachments by joining on the temporary id,
            // so it must run after the offset.
            query = string.Format("  Update {0}  Set IDDocumento = A.IdDocumento From {0} D  Inner JOin {1} A On D.IDDocumento_temp = A.IDDocumentoTemp"
                    , tblTemp_Adjuntos, tblTemp);
            ExecuteCommand(query);
            
            // Rows still holding the shared value get a unique one, made of the fixed prefix plus
            // IDDOCUMENTO padded to 12 digits; 503 ends in 000000000503.
            query = string.Format(" update {0} set IDDocumentoTemp = '00000000-0000-0000-0000-' + RIGHT('000000000000' + LTRIM(RTRIM(STR(IDDOCUMENTO))),12) Where IDDocumentoTemp = '00000000-0000-0000-0000-000000000000'", tblTemp);
            
            ExecuteCommand(query);
            // The staging IDAREA column is stored in IdEmpresa, and the other columns map by name.
            query = " Insert Into DocumentosArchivo ";
            query +=" ( IdDocumento, IdArchivo, IdGerencia, IdEmpresa, IdTramite, Descripcion,";
            query +=" Numero, Estado, IdTipoDocumento, IdTipoProceso, Anho, IdDocumentoTemp, CodigoDocumento, ";
            query +=" Fecha, IdCartera, UbicacionFisica ) Select  ";
            query += "  IDDOCUMENTO,IDARCHIVO,IDGERENCIA,IDAREA,IDTRAMITE,DESCRIPCION, ";
            query +=" NUMERO,ESTADO,IDTIPODOCUMENTO,IDTIPOPROCESO,ANHO,IDDOCUMENTOTEMP,CODIGODOCUMENTO, ";
            query +=" FECHA, IDCARTERA, UBICACIONFISICA From {0} ";
            query = string.Format(query, tblTemp);
            ExecuteCommand(query);
            // The added identity column numbers the attachment rows 1, 2, 3 and so on for the next
            // step.
            query = string.Format(" Alter Table {0} add Id int identity(1,1) ", tblTemp_Adjuntos);
            ExecuteCommand(query);
            // New attachment ids continue after the highest existing one: with a maximum of 40,
            // rows 1 to 3 become 41 to 43.
            query = string.Format(" Update {0} Set IdDocumentoAdjunto = id + (select  max(IdDocumentoAdjunto) from DocumentoAdjunto_Temp) ",
                    tblTemp_Adjuntos);
            ExecuteCommand(query);

            query = string.Format(" Insert into DocumentoAdjunto_Temp select  IdDocumento_Temp,Ruta,NombreArchivo,NombreInterno,IdDocumentoAdjunto,IdDocumento  from {0} ", 
                tblTemp_Adjuntos);
            ExecuteCommand(query);
            // Both staging tables are dropped only after every insert has succeeded.
            query = string.Format(" drop table {0}  ", tblTemp_Adjuntos);
            ExecuteCommand(query);
            query = string.Format(" drop table {0}  ", tblTemp); 
            ExecuteCommand(query);
            return true;

        }
        catch (Exception ex)
        {
            Mensaje.MessageBoxNoAnthem("Ocurrio un error migrando los datos", this);
            return false;
        }
    }
}
