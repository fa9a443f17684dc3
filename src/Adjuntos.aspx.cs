/*
 * Lets the user manage the files attached to a temporary document whose GUID comes in the Id query
 * value. The grid lists the files, and each row command either streams one back as a download or
 * deletes it. The upload button saves the posted file in the folder of the Ruta setting under a
 * fresh name and then records it. With Modo=readOnly, the edit panel and grid column 2 are hidden.
 * Every change reloads the grid through CargarData.
 */
using System;
using System.IO;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Caltavan.SGCPD.BE;
using Caltavan.SGCPD.BL;

public partial class Adjuntos_Form : System.Web.UI.Page
{
    protected GridView gvw_Datos;
    protected Panel pnl_EditGrid;
    protected HtmlInputFile file2;

    private DocumentoAdjunto_TempBL objDocumentoAdjunto_TempBL;

    protected void Page_Load(object sender, EventArgs e)
    {
        // Built on every request, postback or not, so that the row command and button events that
        // run later can use it.
        objDocumentoAdjunto_TempBL = new DocumentoAdjunto_TempBL();
        // Only the exact text readOnly turns editing off; a missing Modo or any other value leaves
        // it on.
        pnl_EditGrid.Visible = !"readOnly".Equals(Page.Request.QueryString["Modo"]);
        gvw_Datos.Columns[2].Visible = pnl_EditGrid.Visible;
        if (!IsPostBack)
        {
            CargarData();
        }
    }

    private void CargarData()
    {
        gvw_Datos.DataSource = objDocumentoAdjunto_TempBL.ListarDocumentoAdjunto_Temp(new Guid(Page.Request.QueryString["Id"]));
        gvw_Datos.DataBind();
    }

    protected void gvw_Datos_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        // The command argument is taken as the attachment's integer id. The row is read before the
        // switch, so both commands act on the stored Ruta and name.
        DocumentoAdjunto_Temp objDocumentoAdjunto_Temp = objDocumentoAdjunto_TempBL.TraerDocumentoAdjunto_Temp(Convert.ToInt32(e.CommandArgument));
        switch (e.CommandName)
        {
            case "Descargar":
                Response.ContentType = "application/octet-stream";
                Response.AddHeader("Content-Disposition", "attachment; filename=\"" + objDocumentoAdjunto_Temp.NombreArchivo + "\"");
                Response.WriteFile(objDocumentoAdjunto_Temp.Ruta);
                // Ending the response here keeps the page's own markup from being appended to the
                // file bytes.
                Response.End();
                break;
            case "Eliminar":
                objDocumentoAdjunto_TempBL.EliminarDocumentoAdjunto_Temp(objDocumentoAdjunto_Temp.IdDocumentoAdjunto);
                Mensaje.MessageBox(Constantes.TraerMensajeEliminacion(), this);
                CargarData();
                break;
        }
    }

    protected void btn_Aceptar_Click(object sender, EventArgs e)
    {
        try
        {
            // For example, informe.pdf becomes 32 hex digits plus .pdf, so two uploads with the
            // same name never share a file on disk.
            String strGUID = System.Guid.NewGuid().ToString().Replace("-", string.Empty) + Path.GetExtension(file2.PostedFile.FileName);

            DocumentoAdjunto_Temp objDocumentoAdjunto_Temp = new DocumentoAdjunto_Temp();
            objDocumentoAdjunto_Temp.IdDocumento_Temp = new Guid(Page.Request.QueryString["Id"]);
            objDocumentoAdjunto_Temp.NombreArchivo = Path.GetFileName(file2.PostedFile.FileName);
            objDocumentoAdjunto_Temp.NombreInterno = strGUID;
            objDocumentoAdjunto_Temp.Ruta = Constantes.Ruta() + strGUID;

            // The file is written before the row is inserted. If the insert throws, the file stays
            // on disk and only the generic error is shown.
            file2.PostedFile.SaveAs(objDocumentoAdjunto_Temp.Ruta);
            objDocumentoAdjunto_TempBL.InsertarDocumentoAdjunto_Temp(objDocumentoAdjunto_Temp);
            Mensaje.MessageBox(Constantes.TraerMensajeInsercion(), this);
            CargarData();
        }
        catch (Exception)
        {
            Mensaje.MessageBox(Constantes.TraerMensajeError(), this);
        }
    }

    protected void btn_Delete_Click(object sender, EventArgs e)
    {
        Anthem.Manager.RegisterStartupScript(GetType(), "_close_", "window.close();", true);
    }
}
