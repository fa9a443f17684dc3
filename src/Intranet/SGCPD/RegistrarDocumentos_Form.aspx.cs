/*
 * Drives the form that registers or edits one archived document. Page_Load picks between two
 * modes: insert mode with a fresh temporary GUID, or edit mode, which loads a record by the Id
 * query value and may lock the fields. The Gerencia dropdown heads a cascade: the area, archive
 * and document type lists are filtered by its selected value, both when a record loads and when
 * the user changes it. The form mode is kept in ViewState so Button1_Click can later choose insert
 * or update. Saving reads the controls into a DocumentosArchivo, rejects a CodigoDocumento used by
 * another document, then persists and redirects.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Caltavan.SGCPD.BL;
using Caltavan.SGCPD.BE;
using Caltavan.Comun.BE;
using Caltavan.Comun.BL;
public partial class RegistrarDocumentos_Form : System.Web.UI.Page
{
    #region Inicializar
    /// <summary>
    /// Created anew on every request in Page_Load; Button1_Click uses it for the insert or update
    /// call.
    /// </summary>
    DocumentosArchivoBL objDocumentosArchivoBL;
    /// <summary>
    /// Form mode kept in ViewState so it survives postbacks. The getter parses the stored value's
    /// string form back into Modo and returns Ninguno when nothing has been stored yet.
    /// </summary>
    public Modo modoForm
    {
        get
        {
            if (this.ViewState["_modoForm_"] == null)
                return Modo.Ninguno;
            else
                return (Modo)Enum.Parse(typeof(Modo), this.ViewState["_modoForm_"].ToString());
        }
        set { this.ViewState["_modoForm_"] = value; }
    }
    #endregion

    #region Eventos

    protected void Page_Load(object sender, EventArgs e)
    {
        // Access is checked against the name of the register page, not this form's own name.
        Util.ValidarUsuarioAcceso("RegistrarDocumentos.aspx");

        Master.SetMapPath("Documentos > Registrar Documentos");

        objDocumentosArchivoBL = new DocumentosArchivoBL();
        // The dropdowns and the initial mode are built only on the first request; on postbacks the
        // controls keep their posted state.
        if (!IsPostBack)
        {
            CargarCombos();

            // An Id in the query string means edit mode, and such a link also needs IdTemp, whose
            // value becomes the attachment key. The record is loaded after CargarCombos so its
            // values can be matched against the dropdown items.
            if (Page.Request.QueryString["Id"] != null)
            {
                Label5.Text = "Detalle del Documento";
                modoForm = Modo.Editar;
                hdnIdTemporal.Value = Page.Request.QueryString["IdTemp"].ToString();
                CargarEntidad(Convert.ToInt32(Page.Request.QueryString["Id"].ToString()));
                
                // Only a from value other than consultadocumentos makes the form read-only; with
                // no from value, or from the consultation page, the fields stay editable.
                if (Page.Request.QueryString["from"] != null) {
                    if (!Page.Request.QueryString["from"].ToString().ToLower().Equals("consultadocumentos"))
                    {
                        modoVisualizacion();
                    }
                }
            }
            else
            {
                modoForm = Modo.Insertar;
                // A new GUID gives an unsaved document a key for its attachments before it has an
                // Id; LeerEntidad sends the same value as IdDocumento_Temp.
                hdnIdTemporal.Value = System.Guid.NewGuid().ToString();
            }
            // The temporary key is JavaScript-encoded so it can sit inside the single-quoted
            // argument of openAdjuntos.
            imgAdjuntos.Attributes.Add("onClick", "javascript:openAdjuntos('" + HttpUtility.JavaScriptStringEncode(hdnIdTemporal.Value) + "','normal');");
        }
    }
    #endregion

    #region Metodos
    /// <summary>
    /// Read-only view: disables the data fields, hides the save button and shows Button2, whose
    /// handler redirects according to the from value.
    /// </summary>
    private void modoVisualizacion()
    {
        ddlGerencia.Enabled = false;
        ddlArea.Enabled = false;
        ddlArchivo.Enabled = false;
        ddlTipoDocumento.Enabled = false;
        ddlTipoProceso.Enabled = false;
        txt_Fecha.Enabled = false;
        txtIdTramite.Enabled = false;
        txtAnho.Enabled = false;
        txtNumero.Enabled = false;
        txtCodigoDocumento.Enabled = false;
        txtDescripcion.Enabled = false;
        ddlEstadoDocumento.Enabled = false;
        Button1.Visible = false;
        Button2.Visible = true;
    }

    /// <summary>
    /// Fills the form from the stored record. Gerencia is selected first and the dependent lists
    /// rebuilt, because the area, archive and document type items are filtered by it; matching them
    /// earlier would search the wrong items. Each dropdown is set only if the record's value is
    /// among its items; otherwise its current selection stays.
    /// </summary>
    private void CargarEntidad(int IdDocumento)
    {
        DocumentosArchivoBL objDoc = new DocumentosArchivoBL();
        DocumentosArchivo objDocumentosArchivo;

        objDocumentosArchivo = objDoc.TraerDocumentosArchivo(IdDocumento);

        if (ddlGerencia.Items.FindByValue(objDocumentosArchivo.IdGerencia.ToString()) != null)
        {
            // Clearing the selection first matters because a DropDownList with two selected items
            // throws when rendered.
            ddlGerencia.SelectedIndex = -1;
            ddlGerencia.Items.FindByValue(objDocumentosArchivo.IdGerencia.ToString()).Selected = true;
            CargarArea();
            CargarTipoDocumento();
            CargarArchivo();
        }

        // Area items are keyed by IdArea but matched here against the record's IdEmpresa value.
        if (ddlArea.Items.FindByValue(objDocumentosArchivo.IdEmpresa.ToString()) != null)
        {
            ddlArea.SelectedIndex = -1;
            ddlArea.Items.FindByValue(objDocumentosArchivo.IdEmpresa.ToString()).Selected = true;
        }

        if (ddlArchivo.Items.FindByValue(objDocumentosArchivo.IdArchivo.ToString()) != null)
        {
            ddlArchivo.SelectedIndex = -1;
            ddlArchivo.Items.FindByValue(objDocumentosArchivo.IdArchivo.ToString()).Selected = true;
        }

        if (ddlTipoDocumento.Items.FindByValue(objDocumentosArchivo.IdTIpoDocumento.ToString()) != null)
        {
            ddlTipoDocumento.SelectedIndex = -1;
            ddlTipoDocumento.Items.FindByValue(objDocumentosArchivo.IdTIpoDocumento.ToString()).Selected = true;
        }

        if (ddlTipoProceso.Items.FindByValue(objDocumentosArchivo.IdTipoProceso.ToString()) != null)
        {
            ddlTipoProceso.SelectedIndex = -1;
            ddlTipoProceso.Items.FindByValue(objDocumentosArchivo.IdTipoProceso.ToString()).Selected = true;
        }
        if (ddlCartera.Items.FindByValue(objDocumentosArchivo.IdCartera.ToString()) != null)
        {
            ddlCartera.SelectedIndex = -1;
            ddlCartera.Items.FindByValue(objDocumentosArchivo.IdCartera.ToString()).Selected = true;
        }

        txtUbicacion.Text = objDocumentosArchivo.UbicacionFisica.ToString();
        txtIdTramite.Text = objDocumentosArchivo.IdTramite.ToString();
        txtAnho.Text = objDocumentosArchivo.Anho.ToString();
        txtNumero.Text = objDocumentosArchivo.Numero.ToString();
        txtDescripcion.Text = objDocumentosArchivo.Descripcion;
        txtCodigoDocumento.Text = objDocumentosArchivo.CodigoDocumento;
        // ToShortDateString uses the current culture, the same culture Convert.ToDateTime uses in
        // LeerEntidad when the text is read back.
        txt_Fecha.Text = objDocumentosArchivo.Fecha.ToShortDateString();


        if (ddlEstadoDocumento.Items.FindByValue(objDocumentosArchivo.Estado.ToString()) != null)
        {
            ddlEstadoDocumento.SelectedIndex = -1;
            ddlEstadoDocumento.Items.FindByValue(objDocumentosArchivo.Estado.ToString()).Selected = true;
        }        

    }

    /// <summary>
    /// Binds Gerencia before the dependent lists so their filters read its default selection on
    /// first load.
    /// </summary>
    private void CargarCombos()
    {
        ddlGerencia.DataSource = new GerenciaBL().ListarGerencia();
        ddlGerencia.DataTextField = "Descripcion";
        ddlGerencia.DataValueField = "IdGerencia";
        ddlGerencia.DataBind();
        Util.AgregarSeleccione(ddlGerencia);

        // Cartera options come from parameters of type Cartera, keyed by Valor;
        // ddlGerencia_SelectedIndexChanged shows or hides this list.
        ddlCartera.DataSource = new ParametrosBL().ListarParametrosxTipo("Cartera");
        ddlCartera.DataTextField = "Descripcion";
        ddlCartera.DataValueField = "Valor";
        ddlCartera.DataBind();
        Util.AgregarSeleccione(ddlCartera);

        CargarTipoDocumento();
        CargarArchivo();
        CargarTipoProceso();
        CargarEstado();
        CargarArea();
    }

    /// <summary>
    /// Estado options are keyed by parameter Valor and get no AgregarSeleccione call, so the first
    /// state is the default selection.
    /// </summary>
    private void CargarEstado()
    {
        List<Parametros> lstParametros = new ParametrosBL().ListarParametrosxTipo(TipoParametro.EstadoArchivo.ToString());

        ddlEstadoDocumento.DataSource = lstParametros;
        ddlEstadoDocumento.DataTextField = "Descripcion";
        ddlEstadoDocumento.DataValueField = "Valor";
        ddlEstadoDocumento.DataBind();
    }

    private void CargarTipoProceso()
    {
        List<TipoProceso> lstTipoProceso = new TipoProcesoBL().ListarTipoProceso();
        ddlTipoProceso.DataSource = lstTipoProceso;
        ddlTipoProceso.DataTextField = "Descripcion";
        ddlTipoProceso.DataValueField = "IdTIpoProceso";
        ddlTipoProceso.DataBind();
        Util.AgregarSeleccione(ddlTipoProceso);
    }

    /// <summary>
    /// Keeps only archives whose IdGerencia equals the selected Gerencia, with an empty selected
    /// value read as 0. For example, Gerencia value "3" keeps archives with IdGerencia 3, and no
    /// selection keeps those with IdGerencia 0. AgregarSeleccione is called only when no archive
    /// matched.
    /// </summary>
    private void CargarArchivo()
    {
        MaeArchivoBL objMaeArchivoBL = new MaeArchivoBL();
        List<MaeArchivo> lstMaeArchivo = objMaeArchivoBL.ListarMaeArchivo();

        lstMaeArchivo = lstMaeArchivo.FindAll(objArchivo =>
        objArchivo.IdGerencia.Equals(Convert.ToInt32(ddlGerencia.SelectedValue.Equals(string.Empty) ? "0" : ddlGerencia.SelectedValue)));

        ddlArchivo.DataSource = lstMaeArchivo;
        ddlArchivo.DataTextField = "Descripcion";
        ddlArchivo.DataValueField = "IdArchivo";
        ddlArchivo.DataBind();
        if (lstMaeArchivo.Count < 1)
        {
            Util.AgregarSeleccione(ddlArchivo);
        }
    }

    /// <summary>
    /// Same Gerencia filter as CargarArchivo, applied to areas, with AgregarSeleccione again only
    /// for an empty result.
    /// </summary>
    private void CargarArea()
    {
        AreasBL objAreasBL = new AreasBL();
        List<Areas> lstAreas = objAreasBL.ListarAreas();
        lstAreas = lstAreas.FindAll(objArea =>
        objArea.IdGerencia.Equals(Convert.ToInt32(ddlGerencia.SelectedValue.Equals(string.Empty) ? "0" : ddlGerencia.SelectedValue)));
        ddlArea.DataSource = lstAreas;
        ddlArea.DataTextField = "Descripcion";
        ddlArea.DataValueField = "IdArea";
        ddlArea.DataBind();
        if (lstAreas.Count < 1)
        {
            Util.AgregarSeleccione(ddlArea);
        }
    }

    /// <summary>
    /// Keeps the document types of the selected Gerencia plus those with IdGerencia -1, which
    /// appear under every Gerencia. Unlike areas and archives, AgregarSeleccione is called whatever
    /// the count.
    /// </summary>
    private void CargarTipoDocumento()
    {
        TipoDocumentoBL objTipoDocumentoBL = new TipoDocumentoBL();
        List<TipoDocumento> lstTipoDocumento = objTipoDocumentoBL.ListarTipoDocumento();
        lstTipoDocumento = lstTipoDocumento.FindAll(objTipoDocumento =>
        objTipoDocumento.IdGerencia.Equals(Convert.ToInt32(ddlGerencia.SelectedValue.Equals(string.Empty) ? "0" : ddlGerencia.SelectedValue)) ||
        objTipoDocumento.IdGerencia.Equals(-1));

        ddlTipoDocumento.DataSource = lstTipoDocumento;
        ddlTipoDocumento.DataTextField = "Descripcion";
        ddlTipoDocumento.DataValueField = "IdTipoDocumento";
        ddlTipoDocumento.DataBind();
        Util.AgregarSeleccione(ddlTipoDocumento);
    }

    /// <summary>
    /// Rebuilds the three dependent lists for the new Gerencia, which also drops their earlier
    /// selections.
    /// </summary>
    protected void ddlGerencia_SelectedIndexChanged(object sender, EventArgs e)
    {
        CargarArea();
        CargarTipoDocumento();
        CargarArchivo();

        // The Cartera label and list are shown only for the Gerencia whose value is "7".
        if (ddlGerencia.SelectedValue == "7")
        {
            lblcartera.Visible = true;
            ddlCartera.Visible = true;
        }
        else
        {
            lblcartera.Visible = false;
            ddlCartera.Visible = false;
        }
        // Marks these controls to be redrawn in the callback response.
        ddlArea.UpdateAfterCallBack = true;
        ddlTipoDocumento.UpdateAfterCallBack = true;
        lblcartera.UpdateAfterCallBack = true;
        ddlCartera.UpdateAfterCallBack = true;
    }

    /// <summary>
    /// Toggles the calendar: a click while it is visible hides it, otherwise shows it.
    /// </summary>
    protected void ImageButton2_Click(object sender, ImageClickEventArgs e)
    {
        if (Calendar1.Visible)
        {
            Calendar1.Visible = false;
            return;
        }
        Calendar1.Visible = true;
    }

    /// <summary>
    /// Copies the picked date in short format and closes the calendar.
    /// </summary>
    protected void Calendar1_SelectionChanged(object sender, EventArgs e)
    {
        txt_Fecha.Text = Calendar1.SelectedDate.ToShortDateString();
        txt_Fecha.UpdateAfterCallBack = true;
        Calendar1.Visible = false;
    }

    /// <summary>
    /// Builds the entity from the controls. Convert.ToInt32 throws when a required dropdown has an
    /// empty value, and Convert.ToDateTime throws on an empty or unparsable date, so callers run it
    /// inside Button1_Click's try block. Optional IdTramite and Cartera map empty input to 0.
    /// </summary>
    private DocumentosArchivo LeerEntidad()
    {
        DocumentosArchivo objDocumentosArchivo = new DocumentosArchivo();
        objDocumentosArchivo.IdGerencia = Convert.ToInt32(ddlGerencia.SelectedValue);
        objDocumentosArchivo.Anho = txtAnho.Text;
        objDocumentosArchivo.Descripcion = txtDescripcion.Text;
        objDocumentosArchivo.Estado = Convert.ToInt32(ddlEstadoDocumento.SelectedValue);
        objDocumentosArchivo.IdArchivo = Convert.ToInt32(ddlArchivo.SelectedValue);
        // IdDocumento starts from the hidden txt_Codigo field, with empty read as 0, and is
        // replaced below by the query Id in edit mode.
        objDocumentosArchivo.IdDocumento = Convert.ToInt32(txt_Codigo.Value.Equals(string.Empty) ? "0" : txt_Codigo.Value);
        objDocumentosArchivo.IdEmpresa = Convert.ToInt32(ddlArea.SelectedValue);
        objDocumentosArchivo.IdTIpoDocumento = Convert.ToInt32(ddlTipoDocumento.SelectedValue);
        objDocumentosArchivo.IdTipoProceso = Convert.ToInt32(ddlTipoProceso.SelectedValue);
        objDocumentosArchivo.IdTramite = txtIdTramite.Text.Equals(string.Empty) ? 0 : Convert.ToInt32(txtIdTramite.Text);
        objDocumentosArchivo.Numero = txtNumero.Text;
        objDocumentosArchivo.CodigoDocumento = txtCodigoDocumento.Text;
        // Throws if the hidden field does not hold a GUID string.
        objDocumentosArchivo.IdDocumento_Temp = new Guid(hdnIdTemporal.Value);
        objDocumentosArchivo.Fecha = Convert.ToDateTime(txt_Fecha.Text);
        objDocumentosArchivo.IdCartera = ddlCartera.SelectedValue.Equals(string.Empty) ? 0 : Convert.ToInt32(ddlCartera.SelectedValue);
        objDocumentosArchivo.UbicacionFisica = txtUbicacion.Text;
        if (Page.Request.QueryString["Id"] != null)
        {
            objDocumentosArchivo.IdDocumento = Convert.ToInt32(Page.Request.QueryString["Id"].ToString());
        }
        return objDocumentosArchivo;

    }

    /// <summary>
    /// Clears the text fields and dropdown selections after a save.
    /// </summary>
    private void LimpiarControles()
    {

        txtAnho.Text = string.Empty;
        txtDescripcion.Text = string.Empty;
        ddlEstadoDocumento.SelectedIndex = -1;
        ddlArchivo.SelectedIndex = -1;
        ddlArea.SelectedIndex = -1;
        ddlGerencia.SelectedIndex = -1;
        ddlTipoDocumento.SelectedIndex = -1;
        ddlTipoProceso.SelectedIndex = -1;
        txtIdTramite.Text = string.Empty;
        txtNumero.Text = string.Empty;
        txtCodigoDocumento.Text = string.Empty;
        txt_Fecha.Text = string.Empty;
    }


    /// <summary>
    /// Goes to ConsultaDocumentos when from is consultadocumentos and to the documents report for
    /// any other from value; with no from value it stays on the page.
    /// </summary>
    protected void Button2_Click(object sender, EventArgs e)
    {

        if (Page.Request["from"] != null) {
            if (Page.Request["from"].ToString().ToLower().Equals("consultadocumentos"))
            {
                Response.Redirect("ConsultaDocumentos.aspx");
            }
            else {
                Response.Redirect(@"Reportes/ReporteDocumentos.aspx"); 
            }
        }

    }
    protected void Button1_Click(object sender, EventArgs e)
    {
        try
        {
            // Stops the save with a message when no Gerencia item is selected.
            if (ddlGerencia.SelectedIndex == -1)
            {
                Mensaje.MessageBox("Seleccione Gerencia.", this);
                return;
            }

            // Uniqueness check: drops the document with the current IdDocumento (the one being
            // edited, or 0 when inserting) and keeps those with the same CodigoDocumento; any left
            // means a clash. For example, editing document 12 with code A-1 passes unless some
            // other document also has A-1.
            List<DocumentosArchivo> lstTmpDocArchivo = new DocumentosArchivoBL().ListarDocumentosArchivo();
            lstTmpDocArchivo = lstTmpDocArchivo.FindAll(
                delegate(DocumentosArchivo objDoc)
                {
                    // LeerEntidad rebuilds the entity for each listed document, so a conversion
                    // error in any field surfaces here and ends in the generic error message.
                    return !(objDoc.IdDocumento.Equals(this.LeerEntidad().IdDocumento));

                });

            lstTmpDocArchivo = lstTmpDocArchivo.FindAll(
            delegate(DocumentosArchivo objDoc)
            {
                // The comparison is exact and case-sensitive, so a-1 and A-1 count as different
                // codes.
                return (objDoc.CodigoDocumento.Equals(this.LeerEntidad().CodigoDocumento));

            });

            if (lstTmpDocArchivo.Count > 0)
            {
                Mensaje.MessageBox("Codigo Documento ya existe en la Base de Datos.", this);
                return;
            }

            // An insert returns to a blank register form; an edit returns to the consultation
            // page.
            if (modoForm == Modo.Insertar)
            {
                objDocumentosArchivoBL.InsertarDocumentosArchivo(LeerEntidad());
                Mensaje.MessageBoxRedirect(Constantes.TraerMensajeInsercion(), this, "RegistrarDocumentos.aspx");
            }
            if (modoForm == Modo.Editar)
            {
                objDocumentosArchivoBL.ActualizarDocumentosArchivo(LeerEntidad());
                Mensaje.MessageBoxRedirect(Constantes.TraerMensajeActualizacion(), this, "ConsultaDocumentos.aspx");
            }
            LimpiarControles();
            modoForm = Modo.Ninguno;
        }


        catch (Exception)
        {
            // Any exception in validation, reading or saving shows the same generic error message.
            Mensaje.MessageBox(Constantes.TraerMensajeError(), this);
        }
    }


    #endregion

}
