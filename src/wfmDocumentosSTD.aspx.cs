/*
 * Lets a user search documents by filters, tick results across pages, and create one Solicitud per
 * ticked document. Page_Load checks access, rebuilds the business objects on every request, and on
 * first load fills the combos and seeds the Session-held selection lists. A search counts the
 * matches, works out the page count, sets the Previous/Next buttons and binds one window of rows.
 * Paging handlers rebind and re-tick rows from the Session list. A company panel narrows the
 * search to one company, and btnRegistrar_Click turns every stored selection into a Solicitud.
 */
using System;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web;
using Caltavan.Comun.BE;
using System.Collections.Generic;
using Caltavan.Comun.BL;
using Caltavan.SGCPD.BL;
using Caltavan.SGCPD.BE;
public class DocumentosSTD_Form : System.Web.UI.Page
{
    protected Label Label5;
    protected Label Label1;
    protected DropDownList ddlUsuarios;
    protected Anthem.RequiredFieldValidator rfv1;
    protected Label Label7;
    protected DropDownList ddlGerencia;
    protected Anthem.RequiredFieldValidator rfv11;
    protected Label Label6;
    protected DropDownList ddlArchivo;
    protected Anthem.RequiredFieldValidator rfv3;
    protected Label Label2;
    protected Label Label3;
    protected Anthem.DropDownList ddlAreaSTD;
    protected Label Label4;
    protected Anthem.DropDownList ddlUsuarioSTD;
    protected Label Label8;
    protected Anthem.DropDownList ddlProcesoSTD;
    protected Label Label22;
    protected Anthem.DropDownList ddlPrioridadSTD;
    protected Label Label9;
    protected Anthem.ImageButton ImageButton3;
    protected Anthem.Label lblEmpresa;
    protected Label Label18;
    protected Anthem.DropDownList ddltipoEmpresa;
    protected Label Label19;
    protected Anthem.DropDownList ddlTipoBusqueda;
    protected Label Label20;
    protected Anthem.TextBox txtDescripcionEmpresa;
    protected Label Label21;
    protected Anthem.DropDownList ddlEstadoEmpresaSTD;
    protected Anthem.Button btnBuscarEmpresa;
    protected Anthem.Button btnCancelar;
    protected Anthem.GridView gvw_Empresas;
    protected Anthem.Panel pnlEmpresa;
    protected Label Label10;
    protected Anthem.TextBox txt_FechaDesde;
    protected Anthem.ImageButton ImageButton1;
    protected Anthem.RequiredFieldValidator rfv21;
    protected Anthem.RangeValidator rv1;
    protected Anthem.Calendar Calendar1;
    protected Label Label11;
    protected Anthem.TextBox txt_FechaHasta;
    protected Anthem.ImageButton ImageButton2;
    protected Anthem.RequiredFieldValidator rfv2;
    protected Anthem.RangeValidator rgv2;
    protected Anthem.Calendar Calendar2;
    protected Label Label12;
    protected Anthem.TextBox txtNroRegistro;
    protected Label Label14;
    protected Anthem.TextBox txtNroDocInterno;
    protected Label Label15;
    protected Anthem.TextBox txtNroDocExterno;
    protected Label Label13;
    protected Anthem.TextBox txtAsuntoSumilla;
    protected Label Label16;
    protected Anthem.TextBox txtCodigoBarras;
    protected Label Label17;
    protected Anthem.DropDownList ddlEstadoDocumentoSTD;
    protected Anthem.Button btnBuscar;
    protected Anthem.GridView gvw_Datos;
    protected Anthem.Button btnPrevio;
    protected Anthem.Button btnSiguiente;
    protected Anthem.Label Label23;
    protected Anthem.Label lblCurrentPage;
    protected Anthem.Label Label24;
    protected Anthem.Label lblTotalPaginas;
    protected Anthem.Button btnRegistrar;
    protected Anthem.ValidationSummary ValidationSummary1;

    /// <summary>
    /// Read from Session["User"] on every load; CargarCombos reads it again before using IdUsuario
    /// to preselect the user combo.
    /// </summary>
    private Usuarios User;
    private DocumentosArchivoBL objDocArchivoBL;
    /// <summary>
    /// Rebuilt in Page_Load on each request; every search and list handler uses it, and ASP.NET
    /// runs Load before control events.
    /// </summary>
    private TramiteBL objTramite;
    protected void Page_Load(object sender, EventArgs e)
    {
        // Runs before anything else on every request, postbacks and callbacks included.
        Util.ValidarUsuarioAcceso("DocumentosSTD.aspx");
        User = (Usuarios)HttpContext.Current.Session["User"];
        objTramite = new TramiteBL();
        objDocArchivoBL = new DocumentosArchivoBL();
        Master.SetMapPath("Solicitudes > Documentos del STD");
        // Combos and Session lists are only seeded on the first request; postbacks rely on view
        // state for combo items and on Session for the lists.
        if (!IsPostBack)
        {
            ItemsSeleccionados = new List<string>();
            ItemsSeleccionadosEmpresa = new List<string>();
            // CargarData parses the first element as the company id, so the list must never be
            // empty; "0" is the value sent when no company is picked.
            ItemsSeleccionadosEmpresa.Add("0");
            CargarCombos();
            CargarCombosSTD();
            // CalculateTotalPages divides by this value, while CargarData's row window spans a
            // fixed 10 rows, so page count and window agree only at 10.
            page_Size = 10;
            currentPageNumber = 1;
                     
        }
    }
    private void CargarCombosSTD()
    {
 ddlAreaSTD.DataSource = objTramite.ListarAreas();
        ddlAreaSTD.DataTextField = "Descripcion";
        ddlAreaSTD.DataValueField = "Idarea";
        ddlAreaSTD.DataBind();
        Util.AgregarSeleccione(ddlAreaSTD, "-Todos-", "0");

        ddlProcesoSTD.DataSource = objTramite.ListarProcesos();
        ddlProcesoSTD.DataTextField = "DESCRIPCION";
        ddlProcesoSTD.DataValueField = "IDPROCESO";
        ddlProcesoSTD.DataBind();
        Util.AgregarSeleccione(ddlProcesoSTD, "-Todos-", "0");

        // Called directly so ddlUsuarioSTD is filled for the process selected right after
        // ddlProcesoSTD is bound; it must stay after that bind.
        ddlProcesoSTD_SelectedIndexChanged(null, null);
      
        ddlEstadoDocumentoSTD.DataSource = objTramite.ListarEstadoDocumento();
        ddlEstadoDocumentoSTD.DataTextField = "Descripcion";
        ddlEstadoDocumentoSTD.DataValueField = "IdEstado";
        ddlEstadoDocumentoSTD.DataBind();
        Util.AgregarSeleccione(ddlEstadoDocumentoSTD, "-Todos-", "0");

        ddlPrioridadSTD.DataSource = objTramite.ListarPrioridad();
        ddlPrioridadSTD.DataTextField = "Descripcion";
        ddlPrioridadSTD.DataValueField = "IdPrioridad";
        ddlPrioridadSTD.DataBind();
        Util.AgregarSeleccione(ddlPrioridadSTD, "-Todos-", "0");
    }
    #region "Propiedades"

    protected System.Web.Profile.DefaultProfile Profile
    {
        get
        {
            return (System.Web.Profile.DefaultProfile)this.Context.Profile;
        }
    }

    protected ASP.global_asax ApplicationInstance
    {
        get
        {
            return (ASP.global_asax)this.Context.ApplicationInstance;
        }
    }

    /// <summary>
    /// The cast throws InvalidCastException if the page runs under a different master; Page_Load
    /// needs it for SetMapPath.
    /// </summary>
    public new MasterPages_Logon Master
    {
        get
        {
            return (MasterPages_Logon)base.Master;
        }
    }


    /// <summary>
    /// Stored in Session, so it survives postbacks and is shared by every tab in the same session;
    /// Convert.ToInt32 turns a missing key into 0.
    /// </summary>
    public int currentPageNumber
    {
        //Con esta propiedad llevo la página actual y así se que según el boton que presione (Siguiente o Previo) a ciertos controles le aparece su propiedad de Activo o Inactivo. Asi Esta Pag. 1 de 10 de 15 Paginas
        get
        {
            return Convert.ToInt32(Session["currentPageNumber"]);
        }

        set
        {
            Session["currentPageNumber"] = value;
        }
    }

    public int page_Size
    {
        get
        {
            return Convert.ToInt32(Session["PAGE_SIZE"]);
        }

        set
        {
            Session["PAGE_SIZE"] = value;
        }
    }

    /// <summary>
    /// Each entry is "idtramite|cell5|cell6|cell1" as built in Check_Clicked; the as cast yields
    /// null if the Session key is gone.
    /// </summary>
    public List<String> ItemsSeleccionados
    {
        get
        {
            return Session["Items"] as List<String>;
        }

        set
        {
            Session["Items"] = value;
        }
    }


    /// <summary>
    /// Under the shown handlers it always holds exactly one entry: a company id taken from
    /// gvw_Empresas cell 0, or "0".
    /// </summary>
    public List<String> ItemsSeleccionadosEmpresa
    {
        get
        {
            return Session["ItemsEmp"] as List<String>;
        }

        set
        {
            Session["ItemsEmp"] = value;
        }
    }
    #endregion "Propiedades"
    #region "Metodos"



    /// <summary>
    /// Binding recreates rows unchecked, so after reloading, every row whose id is in
    /// ItemsSeleccionados is ticked again.
    /// </summary>
    public void gvw_Datos_PageIndexChanging(Object sender, GridViewPageEventArgs e)
    {
        gvw_Datos.PageIndex = e.NewPageIndex;
        CargarData();
        foreach (GridViewRow item in gvw_Datos.Rows)
        {
            // Only the first '|' segment is compared, so the tramite id alone decides whether a
            // row counts as selected.
            String result = ItemsSeleccionados.Find(elemento => elemento.Split('|')[0].Equals(item.Cells[0].Text));
            if (result != null && result != String.Empty)
            {
                var chkrow = (item.FindControl("CheckBox1") as CheckBox);
                if (chkrow != null)
                {
                    chkrow.Checked = true;
                }
            }
        }
    }
    /// <summary>
    /// Columns 3 and 4 still render and keep their text, but are hidden with display:none; header
    /// cells get the same style so columns stay aligned.
    /// </summary>
    public void gvw_Datos_RowCreated(Object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow || e.Row.RowType == DataControlRowType.Header)
        {
            e.Row.Cells[3].Style.Add(HtmlTextWriterStyle.Display, "none");
            e.Row.Cells[4].Style.Add(HtmlTextWriterStyle.Display, "none");
        }
    }

    /// <summary>
    /// Single-select: ticking a company replaces the stored one and shows its name from cell 1;
    /// unticking it puts back the "0" entry.
    /// </summary>
    public void Check_ClickedEmpresa(Object sender, EventArgs e)
    {
        CheckBox chkbox = sender as CheckBox;
        GridViewRow row = chkbox.NamingContainer as GridViewRow;
        if (chkbox != null)
        {
            String valor = row.Cells[0].Text;
            if (chkbox.Checked)
            {
                // Clearing first keeps the list at one entry even if a second company is ticked
                // while another is still stored.
                ItemsSeleccionadosEmpresa.Clear();
                ItemsSeleccionadosEmpresa.Add(valor);
                lblEmpresa.Text = row.Cells[1].Text;
            }
            else
            {
                ItemsSeleccionadosEmpresa.Remove(valor);
                // Restores the sentinel, because CargarData reads element 0 without checking the
                // count.
                if (ItemsSeleccionadosEmpresa.Count.Equals(0))
                {
                    ItemsSeleccionadosEmpresa.Add("0");
                    lblEmpresa.Text = string.Empty;
                }
            }
        }
    }

    public void Check_Clicked(Object sender, EventArgs e)
    {
        CheckBox chkbox = sender as CheckBox;
        GridViewRow row = chkbox.NamingContainer as GridViewRow;
        if (chkbox != null)
        {
            // Part order matters: btnRegistrar reads [0] as id, [1] as asunto and [2] as numero.
            // For example, cells "15","R-9",…,"Oficio","OF-3" give "15|Oficio|OF-3|R-9".
            String valor = row.Cells[0].Text +"|"+ row.Cells[5].Text + "|" + row.Cells[6].Text+ "|" + row.Cells[1].Text;

            if (chkbox.Checked)
            {
                ItemsSeleccionados.Add(valor);
            }
            else
            {
                // Remove matches the whole string, so the four cells must produce the same text
                // when the row is unticked as when it was ticked.
                ItemsSeleccionados.Remove(valor);
            }
        }
    }
    #endregion "Metodos"

    #region "Metodos"

    private void CargarCombos()
    {

        User = (Usuarios)HttpContext.Current.Session["User"];
        ddlUsuarios.DataTextField = "Nombre";
        ddlUsuarios.DataValueField = "IdUsuario";
        ddlUsuarios.DataSource = new UsuariosBL().ListarUsuarios();
        ddlUsuarios.DataBind();

        // Preselects the logged-in user only when that id is among the listed users.
        if (ddlUsuarios.Items.FindByValue(User.IdUsuario.ToString()) != null)
            ddlUsuarios.Items.FindByValue(User.IdUsuario.ToString()).Selected = true;

        Usuarios Usuario = Util.TraerUsuario();
        // The role check is case-insensitive through ToLower; this role gets the user and gerencia
        // combos locked.
        if (Usuario.Rol.ToLower().Equals("solicitante"))
        {
            ddlUsuarios.Enabled = false;
        }


        ddlGerencia.DataSource = new GerenciaBL().ListarGerencia();
        ddlGerencia.DataTextField = "Descripcion";
        ddlGerencia.DataValueField = "IdGerencia";
        ddlGerencia.DataBind();
        Util.AgregarSeleccione(ddlGerencia, "-Todos-", "0");
        // Preselects the gerencia owning the user's area; this is skipped when TraerAreas returns
        // null or that gerencia is not listed.
        Caltavan.Comun.BE.Areas areas = new AreasBL().TraerAreas(Usuario.IdArea);
        if (areas != null)
        {
            if (ddlGerencia.Items.FindByValue(areas.IdGerencia.ToString()) != null)
                ddlGerencia.Items.FindByValue(areas.IdGerencia.ToString()).Selected = true;
        }
        if (Usuario.Rol.ToLower().Equals("solicitante"))
        {
            ddlGerencia.Enabled = false;
        }

        ddlArchivo.DataSource = new MaeArchivoBL().ListarMaeArchivo();
        ddlArchivo.DataTextField = "Descripcion";
        ddlArchivo.DataValueField = "IdArchivo";
        ddlArchivo.DataBind();
        // Archive "1" is preselected and locked when present; btnRegistrar writes IdArchivo 1
        // regardless of this combo.
        if (ddlArchivo.Items.FindByValue("1") != null)
        {
            ddlArchivo.Items.FindByValue("1").Selected = true;
            ddlArchivo.Enabled = false;
        }
        Util.AgregarSeleccione(ddlArchivo, "-Todos-", "0");

        ddlEstadoEmpresaSTD.Items.Add(new ListItem("Activo", "A"));
        ddlEstadoEmpresaSTD.Items.Add(new ListItem("Inactivo", "I"));
        ddlEstadoEmpresaSTD.Items.Insert(0, new ListItem("Todos", "T"));
        

    }

    /// <summary>
    /// Selections point at the previous result set, so a new search clears them and restarts at
    /// page 1.
    /// </summary>
    protected void Button1_Click(object sender, EventArgs e)
    {
        ItemsSeleccionados.Clear();
        lblTotalPaginas.Text = "0";
        lblCurrentPage.Text = "0";
        currentPageNumber = 1;

        CargarData();
    }

    private void CargarData()
    {
        int intUsuario = Convert.ToInt32(ddlUsuarioSTD.SelectedValue);
        // Takes the first '|' segment of the single company entry; the "0" sentinel gives 0.
        int idempresa = Convert.ToInt32(ItemsSeleccionadosEmpresa[0].Split('|')[0]);
        int intPrioridad = Convert.ToInt32(ddlPrioridadSTD.SelectedValue);
        int intArea = Convert.ToInt32(ddlAreaSTD.SelectedValue);
        
        // An empty start date becomes 100 years before now; an empty end date becomes one year
        // ahead.
        DateTime FD = txt_FechaDesde.Text.Equals(String.Empty) ? DateTime.Now.AddYears(-100) : Convert.ToDateTime(txt_FechaDesde.Text);

        // Convert.ToDateTime parses with the current culture and throws FormatException on text it
        // cannot read; the date is then reformatted as day/month/year inside a to_date expression.
        String strFechaDesde = " to_date('" + FD.ToString("dd/MM/yyyy") + "','dd/mm/yyyy') ";
        // A typed end date gets AddDays(1), so 15/03 becomes 16/03 and the bound moves to the
        // start of the next day.
        DateTime FH = txt_FechaHasta.Text.Equals(String.Empty) ? DateTime.Now.AddYears(1) : Convert.ToDateTime(txt_FechaHasta.Text).AddDays(1);
        String strFechaHasta = " to_date('" + FH.ToString("dd/MM/yyyy") + "','dd/mm/yyyy') ";

        int intproceso = Convert.ToInt32(ddlProcesoSTD.SelectedValue) ;
        String strnumeroregistro = txtNroRegistro.Text;
        String strdocinterno = txtNroDocInterno.Text;
        String strdocexterno = txtNroDocExterno.Text;
        String strasunto = txtAsuntoSumilla.Text.ToUpper();
        String strcodigo = txtCodigoBarras.Text;
        string idestado = ddlEstadoDocumentoSTD.SelectedValue;
        // NumReg and ListarBusqueda receive the same filter arguments, so the page count matches
        // the rows actually listed.
        int intTotalRegistro = objTramite.NumReg(intArea, intUsuario, intproceso, strnumeroregistro, strdocinterno,
                                                strdocexterno, intPrioridad, idempresa, strasunto, strcodigo,
                                                strFechaDesde, strFechaHasta, idestado);

        // For example, 23 matches with page_Size 10 gives Ceiling(2.3) = 3 pages.
        lblTotalPaginas.Text = CalculateTotalPages(intTotalRegistro).ToString();
        this.lblCurrentPage.Text = this.currentPageNumber.ToString();

        // Page 1 disables Previous and enables Next only with more than one page; any other page
        // enables Previous and disables Next on the last page. Zero matches give 0 pages, so both
        // are off.
        if (this.currentPageNumber.Equals(1))
        {
            this.btnPrevio.Enabled = false;
            if (int.Parse(lblTotalPaginas.Text) > 1)
            {
                this.btnSiguiente.Enabled = true;
            }
            else
            {
                this.btnSiguiente.Enabled = false;
            }
        }
        else
        {

            this.btnPrevio.Enabled = true;
            if (this.currentPageNumber.Equals(int.Parse(this.lblTotalPaginas.Text)))
            {
                this.btnSiguiente.Enabled = false;
            }
            else
            {
                this.btnSiguiente.Enabled = true;
            }
        }
        // Builds a 1-based inclusive row window: page 3 gives rows 21 to 30.
        int intStartRowIndex = (currentPageNumber * 10) - 9;
        int intEndRowIndex = currentPageNumber * 10;

        gvw_Datos.DataSource = objTramite.ListarBusqueda(intArea, intUsuario, intproceso, strnumeroregistro, strdocinterno,
                                                          strdocexterno, intPrioridad, idempresa, strasunto, strcodigo,
                                                          strFechaDesde, strFechaHasta, idestado, intStartRowIndex, intEndRowIndex);
        gvw_Datos.DataBind();

    }

    /// <summary>
    /// totalRows is a Double so the division is not truncated; if page_Size is 0, the result is
    /// Infinity or NaN and Convert.ToInt32 throws OverflowException.
    /// </summary>
    private Int32 CalculateTotalPages(Double totalRows)
    {
        Int32 totalPages = Convert.ToInt32(Math.Ceiling(totalRows / page_Size));

        return totalPages;
    }

    /// <summary>
    /// Works from the page number shown in lblCurrentPage. It does nothing when the grid is empty,
    /// when Previous is pressed on page 1, or when Next is pressed on the last page.
    /// </summary>
    protected void ChangePage(Object sender, CommandEventArgs e)
    {
        if (gvw_Datos.Rows.Count.Equals(0))
        {
            return;
        }
        switch (e.CommandName)
        {
            case "Previous":
                int previous = Int32.Parse(lblCurrentPage.Text) - 1;
                // The braced block after the if is a plain statement that runs only when the early
                // return was not taken.
                if (previous.Equals(0)) { return; } { currentPageNumber = int.Parse(lblCurrentPage.Text) - 1; } break;

            case "Next":
                if (int.Parse(lblCurrentPage.Text).Equals(Convert.ToInt32(lblTotalPaginas.Text))) { return; } { currentPageNumber = int.Parse(lblCurrentPage.Text) + 1; } break;
        }
        CargarData();
        // Re-ticks rows on the new page from ItemsSeleccionados, the same way
        // gvw_Datos_PageIndexChanging does.
        foreach (GridViewRow item in gvw_Datos.Rows)
        {
            String result = ItemsSeleccionados.Find(elemento => elemento.Split('|')[0].Equals(item.Cells[0].Text));
            if (result != null && result != String.Empty)
            {
                var chkrow = (item.FindControl("CheckBox1") as CheckBox);
                if (chkrow != null)
                {
                    chkrow.Checked = true;
                }
            }
        }
    }

    protected void ImageButton1_Click(object sender, ImageClickEventArgs e)
    {
        if (Calendar1.Visible)
            Calendar1.Visible = false;
        else
            Calendar1.Visible = true;
    }

    protected void Calendar2_SelectionChanged(object sender, EventArgs e)
    {
        // ToShortDateString writes in the current culture, the same culture CargarData uses to
        // read the text back; UpdateAfterCallBack makes Anthem re-render the textbox.
        txt_FechaHasta.Text = Calendar2.SelectedDate.ToShortDateString();
        txt_FechaHasta.UpdateAfterCallBack = true;
        Calendar2.Visible = false;
    }

    protected void ImageButton2_Click(object sender, ImageClickEventArgs e)
    {
        if (Calendar2.Visible)
            Calendar2.Visible = false;
        else
            Calendar2.Visible = true;
    }
    protected void Calendar1_SelectionChanged(object sender, EventArgs e)
    {

        txt_FechaDesde.Text = Calendar1.SelectedDate.ToShortDateString();
        txt_FechaDesde.UpdateAfterCallBack = true;
        Calendar1.Visible = false;
    }

    protected void btnRegistrar_Click(object sender, EventArgs e)
    {
        if (ItemsSeleccionados.Count.Equals(0))
        {
            Mensaje.MessageBox("Debe seleccionar por lo menos un elemento", this);
            return;
        }
        // A gerencia is required because each Solicitud stores its id.
        if (ddlGerencia.SelectedItem.Value.Equals("0"))
        {
            Mensaje.MessageBox("Debe seleccionar una gerencia", this);
            return;
        }
        foreach (String item in ItemsSeleccionados)
        {
            // Cell text can carry HTML entities (an empty cell renders as &nbsp;), so each part is
            // decoded before use.
            int intIdTramite = Convert.ToInt32(Server.HtmlDecode(item.Split('|')[0]));
            String strAsunto = Server.HtmlDecode(item.Split('|')[1]);
            String strNumero = Server.HtmlDecode(item.Split('|')[2]);

            // One timestamp is shared by the RevisarDocSTD call and the new Solicitud.
            DateTime datFecha = DateTime.Now;

            // Documents are handled one at a time; an exception stops the loop and leaves earlier
            // items already written.
            objDocArchivoBL.RevisarDocSTD(intIdTramite, strAsunto, strNumero, datFecha);

            Solicitud objSolicitud = new Solicitud();
            objSolicitud.ArchivoAdjunto = String.Empty;
            objSolicitud.Descripcion = strAsunto;
            objSolicitud.Estado = 1;
            objSolicitud.Fecha = datFecha;
            // Fixed at 1, matching the archive that CargarCombos locks in ddlArchivo.
            objSolicitud.IdArchivo = 1;
            objSolicitud.IdGerencia = Convert.ToInt32(ddlGerencia.SelectedValue);
            objSolicitud.IdSolicitud = 0;
            objSolicitud.IdTramite = intIdTramite;
            // The requester is whoever is picked in ddlUsuarios, while Usuario holds the logged-in
            // user's login.
            objSolicitud.IdUsuario = Convert.ToInt32(ddlUsuarios.SelectedValue);
            objSolicitud.Usuario = Util.TraerUsuario().Usuario;
            objSolicitud.codigoDocumento = intIdTramite.ToString();
            objSolicitud.Numero = strNumero;

            SolicitudBL objSolicitudBL = new SolicitudBL();
            objSolicitudBL.InsertarSolicitud(objSolicitud);
        }
        // The count is the number of stored entries, which equals the number of inserts made in
        // the loop.
        Mensaje.MessageBoxRedirect("Ud. generó " + ItemsSeleccionados.Count.ToString() + " solicitud(es) exitosamente", this, "DocumentosSTD.aspx");
    }

    protected void gvw_Datos_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        // retrieve the row index stored in the 
        // CommandArgument property)
        string idtramite = gvw_Datos.Rows[System.Convert.ToInt32(e.CommandArgument)].Cells[0].Text;
                               
        switch (e.CommandName)
        {
            case "Select":
                // Registers a startup script that calls openDocumentos with the row's tramite id
                // inside a quoted JavaScript string.
                Anthem.Manager.RegisterStartupScript(this.GetType(), "pop", string.Format("javascript:openDocumentos('{0}');",idtramite), true);
                break;
        }
    }

    protected void ddlProcesoSTD_SelectedIndexChanged(object sender, EventArgs e)
    {
        int idproceso = Convert.ToInt32(ddlProcesoSTD.SelectedValue);
        ddlUsuarioSTD.DataSource = objTramite.ListarUsuariosxProceso(idproceso);
        ddlUsuarioSTD.DataTextField = "Descripcion";
        ddlUsuarioSTD.DataValueField = "IDUSUARIO";
        ddlUsuarioSTD.DataBind();
        Util.AgregarSeleccione(ddlUsuarioSTD, "-Todos-", "0");
    }

    /// <summary>
    /// Each click shows the panel and rebinds the company types, then refreshes the search-field
    /// options for the type now selected.
    /// </summary>
    protected void ImageButton3_Click(object sender, ImageClickEventArgs e)
    {
        if (!pnlEmpresa.Visible)
        {
            pnlEmpresa.Visible = true;
            pnlEmpresa.UpdateAfterCallBack = true;
        }
       
       
        ddltipoEmpresa.DataSource = objTramite.ListarTipoEmpresa();
        ddltipoEmpresa.DataTextField = "Descripcion";
        ddltipoEmpresa.DataValueField = "IdTipo";
        ddltipoEmpresa.DataBind();
        ddltipoEmpresa_SelectedIndexChanged(null,null);
    }
    /// <summary>
    /// Always produces two options with fixed values DESCRIPCION and CODIGO; only their labels
    /// follow the company type, with type 3 using a person's name and DNI and the rest using a name
    /// and RUC.
    /// </summary>
    private void cargartipobusqueda()
    {
        ddlTipoBusqueda.Items.Clear();
        ListItem item1 = new ListItem();      
        ListItem item2 = new ListItem();      

        if (ddltipoEmpresa.SelectedValue.Equals("1")) {
            item1.Text = "Nombre Empresa"; item2.Text = "R.U.C";
        }
        else if (ddltipoEmpresa.SelectedValue.Equals("2")) {
            item1.Text = "Nombre Institucion"; item2.Text = "R.U.C";
        }
        else if (ddltipoEmpresa.SelectedValue.Equals("3"))
        {
            item1.Text = "Nombres y Apellidos";
            item2.Text = "D.N.I";
        }
        else if (ddltipoEmpresa.SelectedValue.Equals("4"))
        {            
            item1.Text = "Empresa";
            item2.Text = "R.U.C";
        }
        else {
            item1.Text = "Empresa";
            item2.Text = "R.U.C";
        }
  
        item1.Value = "DESCRIPCION";
        item2.Value = "CODIGO";
     

        ddlTipoBusqueda.Items.Insert(0, item1);
        ddlTipoBusqueda.Items.Insert(1, item2);
        ddlTipoBusqueda.UpdateAfterCallBack = true;
    }
    protected void ddlTipoBusqueda_SelectedIndexChanged(object sender, EventArgs e)
    {
      
    }
    protected void ddltipoEmpresa_SelectedIndexChanged(object sender, EventArgs e)
    {       
        cargartipobusqueda();        
    }
    /// <summary>
    /// Hides the panel only; the chosen company stays in ItemsSeleccionadosEmpresa and lblEmpresa.
    /// </summary>
    protected void btnCancelar_Click(object sender, EventArgs e)
    {
        pnlEmpresa.Visible = false;
        pnlEmpresa.UpdateAfterCallBack = true;
    }
    private void CargarEmpresas()
    {
        int idtipoempresa = Convert.ToInt32(ddltipoEmpresa.SelectedValue);
        String codigotipo = ddlTipoBusqueda.SelectedItem.Value;
        String estado = ddlEstadoEmpresaSTD.SelectedValue;
        // The search text is upper-cased before the call, as the asunto text is in CargarData.
        gvw_Empresas.DataSource = objTramite.ListarEmpresas(idtipoempresa, codigotipo, estado, txtDescripcionEmpresa.Text.ToUpper());
        gvw_Empresas.DataBind();
    }
    protected void btnBuscarEmpresa_Click(object sender, EventArgs e)
    {
        CargarEmpresas();
       
    }
    protected void gvw_Empresas_PageIndexChanging(object sender, GridViewPageEventArgs e)
    {
        gvw_Empresas.PageIndex = e.NewPageIndex;
        CargarEmpresas();
        foreach (GridViewRow item in gvw_Empresas.Rows)
        {
            // Compares the whole stored entry with cell 0, because company entries are plain ids
            // with no '|' parts.
            String result = ItemsSeleccionadosEmpresa.Find(elemento => elemento.Equals(item.Cells[0].Text));
            if (result != null && result != String.Empty)
            {
                var chkrow = (item.FindControl("CheckBox1") as CheckBox);
                if (chkrow != null)
                {
                    chkrow.Checked = true;
                }
            }
        }
    }
    #endregion Metodos
}
