/*
 * Runs a popup page that lists documents for a code typed into txt_Codigo and returns one chosen
 * row to the window that opened it. CargarData queries TramiteBL with the current code, and
 * paging, search and edit actions all rebind through it. modoForm lives in ViewState so it
 * survives postbacks, and CambiarVista uses it to switch between the grid panel and the edit
 * panel. btn_Delete_Click copies the last checked row's id and subject into the opener's fields
 * and closes the popup. btn_Aceptar_Click saves an uploaded file under a GUID-based name and then
 * records it through DocumentoAdjunto_TempBL.
 */
using System;
using System.Data;
using System.IO;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

using Caltavan.SGCPD.BL;
using Caltavan.SGCPD.BE;
using Caltavan.Comun.BE;
using System.Web.Configuration;
using ControlesWeb;

public partial class DocumentoTramite_Form : System.Web.UI.Page
{

    #region Atributos

    /// <summary>
    /// A fresh instance is created in each Page_Load, because page fields do not carry over between
    /// requests.
    /// </summary>
    private DocumentoAdjunto_TempBL objDocumentoAdjunto_TempBL;

    #endregion
    #region Propiedades

    /// <summary>
    /// Falls back to Lectura when nothing is stored; the value is written as the enum and read back
    /// by parsing its text.
    /// </summary>
    public Modo modoForm
    {
        get { return (ViewState["_modoForm_"] == null) ? Modo.Lectura : (Modo)Enum.Parse(typeof(Modo), ViewState["_modoForm_"].ToString()); }
        set { ViewState["_modoForm_"] = value; }
    }

    #endregion

    #region Eventos

    public void gvw_Datos_RowCreated(object sender, GridViewRowEventArgs e)
    {
        gvw_Datos.PageIndexChanging += new GridViewPageEventHandler(this.gvw_Datos_PageIndexChanging);
        //Ocultamos las celdas de ID, para que se apliquen siempre, no solo las que llevan agregado el setdatakeynames
        if (e.Row.RowType == DataControlRowType.DataRow || e.Row.RowType == DataControlRowType.Header)
        {
            // Hiding through CSS instead of Visible=false keeps these cells rendered with their
            // text, so cell 1 can still be read on postback.
            e.Row.Cells[0].Style.Add(HtmlTextWriterStyle.Display, "none");
            e.Row.Cells[1].Style.Add(HtmlTextWriterStyle.Display, "none");
        }
    }


    public void gvw_Datos_PageIndexChanged(object sender, EventArgs e)
    {
    }

    protected void btn_Delete_Click(Object sender, EventArgs e)
    {
        String strCod;

        int i;
        String idTramite = string.Empty;
        String asunto = string.Empty;
        String Ges = string.Empty;
        i = 0;


        // Every checked row overwrites the values, so the last checked row wins; if rows 0 and 2
        // are checked, row 2 is sent, and if none is checked, empty strings are sent.
        for (i = 0; i <= gvw_Datos.Rows.Count - 1; i++)
        {
            if (((CheckBox)gvw_Datos.Rows[i].Cells[4].Controls[1]).Checked)
            {
                try
                {
                    strCod = gvw_Datos.Rows[i].Cells[1].Text;
                    idTramite = gvw_Datos.Rows[i].Cells[2].Text;
                    // Bound cell text arrives HTML-encoded, so "&amp;" is turned back into "&"
                    // before it is re-encoded for JavaScript.
                    asunto = HttpUtility.HtmlDecode(gvw_Datos.Rows[i].Cells[3].Text);
                }
                catch (Exception ex)
                {
                    Mensaje.MessageBox("Error al eliminar, consulte a su administrador", this);
                    return;
                }            
            }
        }

        // JavaScriptStringEncode escapes quotes so each value stays inside its single-quoted
        // literal; the script fills the opener's description and id fields and then closes the
        // popup.
        Anthem.Manager.RegisterStartupScript(this.GetType(), "_close_", "window.opener.document.aspnetForm." + "ctl00_ContentPlaceHolder1_txtDescripcion" + ".value="+ "'" + HttpUtility.JavaScriptStringEncode(asunto) + "'" + ";window.opener.document.aspnetForm." + "ctl00_ContentPlaceHolder1_txtIdTramite" + ".value=" + "'" + HttpUtility.JavaScriptStringEncode(idTramite) + "'" + ";window.close();", true);

    }



    protected void Page_Load(object sender, EventArgs e)
    {
        objDocumentoAdjunto_TempBL = new DocumentoAdjunto_TempBL();
    }

    public void gvw_Datos_PageIndexChanging(Object sender, GridViewPageEventArgs e)
    {
        // The grid does not keep its data source between requests, so changing the page needs a
        // rebind.
        gvw_Datos.PageIndex = e.NewPageIndex;
        CargarData();
    }

    /// <summary>
    /// The current text of txt_Codigo is the filter, so clearing it or changing it alters every
    /// later rebind.
    /// </summary>
    private void CargarData()
    {
        string _cod;
        _cod = txt_Codigo.Text;
        TramiteBL objTramiteBL = new TramiteBL();

        gvw_Datos.DataSource = objTramiteBL.ListarDocumentos(_cod);
        gvw_Datos.DataBind();

    }

    protected void btn_Nuevo_Click(object sender, EventArgs e)
    {
        CargarData();



    }

    /// <summary>
    /// Nuevo and Editar both show the edit panel and Lectura shows the grid; each case flags both
    /// panels so an Anthem callback re-renders them.
    /// </summary>
    private void CambiarVista()
    {
        switch (modoForm)
        {
            case Modo.Nuevo:
                pnl_EditGrid.Visible = true;               
                pnl_Grid.Visible = false;                
                ActualizarDespuesDeCallBack();
                break;
            case Modo.Editar:
                pnl_EditGrid.Visible = true;               
                pnl_Grid.Visible = false;                
                ActualizarDespuesDeCallBack();
                break;
            case Modo.Lectura:
                pnl_EditGrid.Visible = false;
                pnl_Grid.Visible = true;
                ActualizarDespuesDeCallBack();                
                break;
        }
    }

    private void ActualizarDespuesDeCallBack()
    {
        pnl_EditGrid.UpdateAfterCallBack = true;
        pnl_Grid.UpdateAfterCallBack = true;
        
    }

    protected void TextBox6_TextChanged(object sender, EventArgs e)
    {
    }

    private DocumentoAdjunto_Temp LeerEntidad()
    {
        return null;
    }


    protected void btn_Aceptar_Click(object sender, EventArgs e)
    {
        // The stored name is the new GUID's 32 hex digits plus the original extension, so
        // "informe.pdf" becomes "<32 hex>.pdf" and two uploads with the same name do not collide.
        String strGUID = System.Guid.NewGuid().ToString().Replace("-", string.Empty) + Path.GetExtension(file2.PostedFile.FileName);

        DocumentoAdjunto_Temp objDocumentoAdjunto_Temp = new DocumentoAdjunto_Temp();
        
        // hdnId must hold a GUID string; this conversion runs outside any try block.
        objDocumentoAdjunto_Temp.IdDocumento_Temp = new Guid(hdnId.Value);
        // Only the client file name is kept, without any client-side path.
        objDocumentoAdjunto_Temp.NombreArchivo = Path.GetFileName(file2.PostedFile.FileName);
        objDocumentoAdjunto_Temp.NombreInterno = strGUID;
        // The folder from Constantes.Ruta() is joined by plain concatenation, so it must end with
        // a path separator.
        objDocumentoAdjunto_Temp.Ruta =Constantes.Ruta() + strGUID;

        // The database insert below runs only if the file was written to disk.
        bool blnContinuar = false;

        try
        {
            file2.PostedFile.SaveAs(objDocumentoAdjunto_Temp.Ruta);
            blnContinuar = true;
        }
        catch (Exception ex)
        {
            Mensaje.MessageBox(Constantes.TraerMensajeError(), this);
        }

        try
        {
            if (!blnContinuar) return;
            objDocumentoAdjunto_TempBL.InsertarDocumentoAdjunto_Temp(objDocumentoAdjunto_Temp);
            Mensaje.MessageBox(Constantes.TraerMensajeInsercion(), this);
            LimpiarContDocumentoAdjunto_Temp();
            // Returns to the grid view and reloads it so the new record can show.
            modoForm = Modo.Lectura; CambiarVista(); CargarData();
            
        }
        catch (Exception ex)
        {
            Mensaje.MessageBox(Constantes.TraerMensajeError(), this);
        }
    }

    private void LimpiarContDocumentoAdjunto_Temp()
    {
    }

    protected void btn_cancelar_Click(object sender, EventArgs e)
    {

        modoForm = Modo.Lectura; CambiarVista();
    }

    protected void gvw_Datos_SelectedIndexChanged(object sender, EventArgs e)
    {
        // The selected row's hidden id becomes the filter for CargarData and the key used by
        // btn_Eliminar_Click.
        txt_Codigo.Text = gvw_Datos.Rows[gvw_Datos.SelectedIndex].Cells[1].Text;
        modoForm = Modo.Editar; CambiarVista();
        btn_Eliminar.Visible = true;
        btn_Eliminar.UpdateAfterCallBack = true;

    }

    private void ActualizarData()
    {
        // Going back to page 0 avoids a page index beyond a shorter result set.
        gvw_Datos.PageIndex = 0;
        CargarData();
        gvw_Datos.UpdateAfterCallBack = true;
    }

    protected void btn_Editar_Click(object sender, EventArgs e)
    {
        ActualizarData();
    }








    //PARA EL DELETE
    protected void btn_Eliminar_Click(object sender, EventArgs e)
    {
        // txt_Codigo must hold an integer; it is converted before the try, so a non-numeric value
        // is not handled by that block.
        int intCod = Convert.ToInt32(txt_Codigo.Text);

        try
        {
            objDocumentoAdjunto_TempBL.EliminarDocumentoAdjunto_Temp(intCod);
            Mensaje.MessageBox(Constantes.TraerMensajeEliminacion(), this);
            modoForm = Modo.Lectura;
            CambiarVista();
            // After deleting, the grid is shown again from its first page.
            ActualizarData();
        }
        catch (Exception ex)
        {
            Mensaje.MessageBox(Constantes.TraerMensajeError(), this);
        }

    }


    /// <summary>
    /// Closes the popup without writing anything back to the opener.
    /// </summary>
    protected void btn_Delete1_Click(object sender, EventArgs e)
    {
        //FUNCION CERRAR VENTANA
        Anthem.Manager.RegisterStartupScript(this.GetType(), "_close_", "window.close();", true);
    }

    #endregion
}
