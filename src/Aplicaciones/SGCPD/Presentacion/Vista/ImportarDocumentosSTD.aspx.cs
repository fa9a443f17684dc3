using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Caltavan.Comun.BE;
using Caltavan.SGCPD.BL;

public partial class ImportarDocumentosSTD_Form : System.Web.UI.Page
{
    private Usuarios User;
    private DocumentosArchivoBL objDocArchivoBL;
    private TramiteBL objTramite;

    public int currentPageNumber
    {
        // Convert.ToInt32 of a missing session value gives 0, so this reads 0 until Page_Load
        // stores 1.
        get { return Convert.ToInt32(Session["currentPageNumber"]); }
        set { Session["currentPageNumber"] = value; }
    }

    public int page_Size
    {
        get { return Convert.ToInt32(Session["PAGE_SIZE"]); }
        set { Session["PAGE_SIZE"] = value; }
    }

    public List<string> ItemsSeleccionados
    {
        // This is null until the first non-postback load creates the list. Handlers that run later
        // rely on it existing.
        get { return Session["Items"] as List<string>; }
        set { Session["Items"] = value; }
    }

    public List<string> ItemsSeleccionadosEmpresa
    {
        get { return Session["ItemsEmp"] as List<string>; }
        set { Session["ItemsEmp"] = value; }
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        // The access check runs before the session user is read or any data is loaded.
        Util.ValidarUsuarioAcceso("ImportarDocumentosSTD.aspx");
        User = (Usuarios)HttpContext.Current.Session["User"];
        objTramite = new TramiteBL();
        objDocArchivoBL = new DocumentosArchivoBL();
        Master.SetMapPath("Prestamos > Importar Documentos del STD");
        if (!IsPostBack)
        {
            // Selection lists and paging live in the session and are set up only on the first
            // request. Postbacks keep what earlier requests stored.
            ItemsSeleccionados = new List<string>();
            ItemsSeleccionadosEmpresa = new List<string>();
            // This seeds the "no company chosen" value that CargarData reads at index 0.
            ItemsSeleccionadosEmpresa.Add("0");
            CargarCombos();
            CargarCombosSTD();
            // page_Size feeds CalculateTotalPages. The row window in CargarData assumes this same
            // 10.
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

    public void gvw_Datos_PageIndexChanging(object sender, GridViewPageEventArgs e)
    {
        gvw_Datos.PageIndex = e.NewPageIndex;
        CargarData();
        foreach (GridViewRow item in gvw_Datos.Rows)
        {
            // A stored selection matches a row on its first part (the code) alone, so the row is
            // re-checked even if the other parts differ.
            string seleccionado = ItemsSeleccionados.Find(elemento => elemento.Split('|')[0].Equals(item.Cells[0].Text));
            if (seleccionado != null && seleccionado != string.Empty)
            {
                CheckBox chk = item.FindControl("CheckBox1") as CheckBox;
                if (chk != null)
                {
                    chk.Checked = true;
                }
            }
        }
    }

    public void gvw_Datos_RowCreated(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow || e.Row.RowType == DataControlRowType.Header)
        {
            // Cells 3 and 4 are hidden with CSS in both the header and the data rows, so the
            // columns stay lined up. The cells are still rendered, unlike Visible = false.
            e.Row.Cells[3].Style.Add(HtmlTextWriterStyle.Display, "none");
            e.Row.Cells[4].Style.Add(HtmlTextWriterStyle.Display, "none");
        }
    }

    public void Check_ClickedEmpresa(object sender, EventArgs e)
    {
        CheckBox chk = sender as CheckBox;
        GridViewRow fila = chk.NamingContainer as GridViewRow;
        if (chk != null)
        {
            string codigo = fila.Cells[0].Text;
            if (chk.Checked)
            {
                // Only one company may be selected. Checking one replaces any earlier choice
                // instead of adding to it.
                ItemsSeleccionadosEmpresa.Clear();
                ItemsSeleccionadosEmpresa.Add(codigo);
                lblEmpresa.Text = fila.Cells[1].Text;
                return;
            }
            ItemsSeleccionadosEmpresa.Remove(codigo);
            if (ItemsSeleccionadosEmpresa.Count.Equals(0))
            {
                ItemsSeleccionadosEmpresa.Add("0");
                lblEmpresa.Text = string.Empty;
            }
        }
    }

    public void Check_Clicked(object sender, EventArgs e)
    {
        CheckBox chk = sender as CheckBox;
        GridViewRow fila = chk.NamingContainer as GridViewRow;
        if (chk != null)
        {
            // The selection key is code|cell 5|cell 6|cell 1. btnRegistrar reads it back by
            // position as code, subject, external document and entry date, so the order of the
            // parts must stay as built here.
            string clave = fila.Cells[0].Text + "|" + fila.Cells[5].Text + "|" + fila.Cells[6].Text + "|" + fila.Cells[1].Text;
            if (chk.Checked)
            {
                if (!ItemsSeleccionados.Contains(clave))
                {
                    ItemsSeleccionados.Add(clave);
                }
            }
            else
            {
                ItemsSeleccionados.Remove(clave);
            }
        }
    }

    private void CargarCombos()
    {
        User = (Usuarios)HttpContext.Current.Session["User"];
        ddlEstadoEmpresaSTD.Items.Add(new ListItem("Activo", "A"));
        ddlEstadoEmpresaSTD.Items.Add(new ListItem("Inactivo", "I"));
        ddlEstadoEmpresaSTD.Items.Insert(0, new ListItem("Todos", "T"));
    }

    protected void Button1_Click(object sender, EventArgs e)
    {
        // A new search drops earlier selections and goes back to page 1 before CargarData, which
        // reads currentPageNumber for both the label and the row window.
        ItemsSeleccionados.Clear();
        lblTotalPaginas.Text = "0";
        chkSelTodosPagina.Checked = false;
        chkSelTodosPagina.UpdateAfterCallBack = true;
        lblCurrentPage.Text = "0";
        currentPageNumber = 1;
        CargarData();
    }

    private void CargarData()
    {
        int idUsuario = Convert.ToInt32(ddlUsuarioSTD.SelectedValue);
        // Element 0 of the company list is always present: it is seeded with "0" on first load and
        // put back as "0" whenever it empties. It holds either the chosen company code or "0".
        // Split('|')[0] returns the whole string when there is no '|'.
        int idEmpresa = Convert.ToInt32(ItemsSeleccionadosEmpresa[0].Split('|')[0]);
        int idPrioridad = Convert.ToInt32(ddlPrioridadSTD.SelectedValue);
        int idArea = Convert.ToInt32(ddlAreaSTD.SelectedValue);
        // An empty "from" box means a lower bound 100 years before now, so the date range never
        // filters anything out on that side.
        DateTime fechaDesde = txt_FechaDesde.Text.Equals(string.Empty) ? DateTime.Now.AddYears(-100) : Convert.ToDateTime(txt_FechaDesde.Text);
        // The date becomes a to_date(...) text fragment that is passed on as is. The .NET mask
        // "dd/MM/yyyy" and the quoted 'dd/mm/yyyy' mask both describe the same day/month/year
        // layout, so changing one without the other breaks the parse.
        string strFechaDesde = " to_date('" + fechaDesde.ToString("dd/MM/yyyy") + "','dd/mm/yyyy') ";
        // A typed "to" date is moved forward one day, so the bound becomes the start of the next
        // day (the 15th becomes the 16th). An empty box means one year after now.
        DateTime fechaHasta = !txt_FechaHasta.Text.Equals(string.Empty) ? Convert.ToDateTime(txt_FechaHasta.Text).AddDays(1) : DateTime.Now.AddYears(1);
        string strFechaHasta = " to_date('" + fechaHasta.ToString("dd/MM/yyyy") + "','dd/mm/yyyy') ";
        int idProceso = Convert.ToInt32(ddlProcesoSTD.SelectedValue);
        string nroRegistro = txtNroRegistro.Text;
        string nroDocInterno = txtNroDocInterno.Text;
        string nroDocExterno = txtNroDocExterno.Text;
        // The subject filter is sent in upper case, as is the company description in
        // CargarEmpresas.
        string asunto = txtAsuntoSumilla.Text.ToUpper();
        string codigoBarras = txtCodigoBarras.Text;
        string estado = ddlEstadoDocumentoSTD.SelectedValue;

        // The count uses the same filters as the page query, so the page total matches what paging
        // can reach.
        int totalRegistros = objTramite.NumReg(idArea, idUsuario, idProceso, nroRegistro, nroDocInterno, nroDocExterno, idPrioridad, idEmpresa, asunto, codigoBarras, strFechaDesde, strFechaHasta, estado);
        lblTotalPaginas.Text = CalculateTotalPages(totalRegistros).ToString();
        lblCurrentPage.Text = currentPageNumber.ToString();

        // On page 1, "previous" is off, and "next" is on only if there is more than one page. With
        // 0 results the total is 0 pages and both buttons end up disabled.
        if (currentPageNumber == 1)
        {
            btnPrevio.Enabled = false;
            if (int.Parse(lblTotalPaginas.Text) > 1)
            {
                btnSiguiente.Enabled = true;
            }
            else
            {
                btnSiguiente.Enabled = false;
            }
        }
        else
        {
            btnPrevio.Enabled = true;
            // On any later page, "next" turns off only when the current page equals the total.
            if (currentPageNumber == int.Parse(lblTotalPaginas.Text))
            {
                btnSiguiente.Enabled = false;
            }
            else
            {
                btnSiguiente.Enabled = true;
            }
        }

        // The row window is 1-based and inclusive, at 10 rows per page, so page 3 asks for rows 21
        // to 30. It uses the literal 10, while the page count uses page_Size. The two agree only
        // while Page_Load sets page_Size to 10.
        int filaInicio = currentPageNumber * 10 - 9;
        int filaFin = currentPageNumber * 10;
        gvw_Datos.DataSource = objTramite.ListarBusqueda(idArea, idUsuario, idProceso, nroRegistro, nroDocInterno, nroDocExterno, idPrioridad, idEmpresa, asunto, codigoBarras, strFechaDesde, strFechaHasta, estado, filaInicio, filaFin);
        gvw_Datos.DataBind();
    }

    /// <summary>
    /// This applies the same filters as CargarData but with no row window. It returns every
    /// matching row, for "select all", so both filter blocks must be kept in step.
    /// </summary>
    private DataTable CargarDatos()
    {
        DataTable dt = new DataTable();
        int idUsuario = Convert.ToInt32(ddlUsuarioSTD.SelectedValue);
        int idEmpresa = Convert.ToInt32(ItemsSeleccionadosEmpresa[0].Split('|')[0]);
        int idPrioridad = Convert.ToInt32(ddlPrioridadSTD.SelectedValue);
        int idArea = Convert.ToInt32(ddlAreaSTD.SelectedValue);
        DateTime fechaDesde = txt_FechaDesde.Text.Equals(string.Empty) ? DateTime.Now.AddYears(-100) : Convert.ToDateTime(txt_FechaDesde.Text);
        string strFechaDesde = " to_date('" + fechaDesde.ToString("dd/MM/yyyy") + "','dd/mm/yyyy') ";
        DateTime fechaHasta = !txt_FechaHasta.Text.Equals(string.Empty) ? Convert.ToDateTime(txt_FechaHasta.Text).AddDays(1) : DateTime.Now.AddYears(1);
        string strFechaHasta = " to_date('" + fechaHasta.ToString("dd/MM/yyyy") + "','dd/mm/yyyy') ";
        int idProceso = Convert.ToInt32(ddlProcesoSTD.SelectedValue);
        string nroRegistro = txtNroRegistro.Text;
        string nroDocInterno = txtNroDocInterno.Text;
        string nroDocExterno = txtNroDocExterno.Text;
        string asunto = txtAsuntoSumilla.Text.ToUpper();
        string codigoBarras = txtCodigoBarras.Text;
        string estado = ddlEstadoDocumentoSTD.SelectedValue;
        dt = objTramite.ListarBusqueda2(idArea, idUsuario, idProceso, nroRegistro, nroDocInterno, nroDocExterno, idPrioridad, idEmpresa, asunto, codigoBarras, strFechaDesde, strFechaHasta, estado);
        return dt;
    }

    private int CalculateTotalPages(double totalRows)
    {
        // The double parameter avoids integer division before rounding up. For example, 23 rows at
        // 10 per page gives 2.3, which becomes 3 pages, and 0 rows gives 0 pages.
        int totalPages = (int)Math.Ceiling(totalRows / page_Size);
        return totalPages;
    }

    protected void ChangePage(object sender, CommandEventArgs e)
    {
        // With an empty grid there is nothing to page through, so the command is ignored.
        if (gvw_Datos.Rows.Count.Equals(0))
        {
            return;
        }

        switch (e.CommandName)
        {
            case "Previous":
                // From page 1, "Previous" would go to page 0, so it returns without reloading.
                if ((int.Parse(lblCurrentPage.Text) - 1).Equals(0))
                {
                    return;
                }
                // The new page comes from the label shown to the user, not from the session value,
                // and is then stored back into the session.
                currentPageNumber = int.Parse(lblCurrentPage.Text) - 1;
                break;
            case "Next":
                // On the last page "Next" returns without reloading.
                if (int.Parse(lblCurrentPage.Text).Equals(Convert.ToInt32(lblTotalPaginas.Text)))
                {
                    return;
                }
                currentPageNumber = int.Parse(lblCurrentPage.Text) + 1;
                break;
        }

        CargarData();
        foreach (GridViewRow item in gvw_Datos.Rows)
        {
            // Same re-check as after a grid page change. The checkboxes are recreated unchecked on
            // rebind, so the session list is the only record of what was selected.
            string seleccionado = ItemsSeleccionados.Find(elemento => elemento.Split('|')[0].Equals(item.Cells[0].Text));
            if (seleccionado != null && seleccionado != string.Empty)
            {
                CheckBox chk = item.FindControl("CheckBox1") as CheckBox;
                if (chk != null)
                {
                    chk.Checked = true;
                }
            }
        }
    }

    protected void ImageButton1_Click(object sender, ImageClickEventArgs e)
    {
        // Each click toggles the calendar, so a second click hides it without picking a date.
        if (Calendar1.Visible)
        {
            Calendar1.Visible = false;
            return;
        }
        Calendar1.Visible = true;
    }

    protected void Calendar2_SelectionChanged(object sender, EventArgs e)
    {
        // The date is written in the current culture's short format, which CargarData later parses
        // back with Convert.ToDateTime.
        txt_FechaHasta.Text = Calendar2.SelectedDate.ToShortDateString();
        txt_FechaHasta.UpdateAfterCallBack = true;
        Calendar2.Visible = false;
    }

    protected void ImageButton2_Click(object sender, ImageClickEventArgs e)
    {
        if (Calendar2.Visible)
        {
            Calendar2.Visible = false;
            return;
        }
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
        // Nothing is imported when the selection is empty.
        if (ItemsSeleccionados.Count.Equals(0))
        {
            Mensaje.MessageBox("Debe seleccionar por lo menos un elemento", this);
            return;
        }

        foreach (string item in ItemsSeleccionados)
        {
            // Grid cell Text arrives HTML-encoded, so the code, subject and external document are
            // decoded before use. The date part is parsed without decoding.
            int codigo = Convert.ToInt32(Server.HtmlDecode(item.Split('|')[0]));
            string asunto = Server.HtmlDecode(item.Split('|')[1]);
            string documentoExterno = Server.HtmlDecode(item.Split('|')[2]);
            // Convert.ToDateTime parses with the current culture, the same culture that produced
            // the text shown in the grid.
            DateTime fechaIngreso = Convert.ToDateTime(item.Split('|')[3]);
            objDocArchivoBL.RevisarDocSTD(codigo, asunto, documentoExterno, fechaIngreso);
        }

        // The redirect reloads the page as a first request, which resets the session selection
        // lists in Page_Load.
        Mensaje.MessageBoxRedirect("Ud. importo " + ItemsSeleccionados.Count.ToString() + " registro(s) exitosamente", this, "ImportarDocumentosSTD.aspx");
    }

    protected void gvw_Datos_RowCommand(object sender, GridViewCommandEventArgs e)
    {
    }

    protected void ddlProcesoSTD_SelectedIndexChanged(object sender, EventArgs e)
    {
        int idProceso = Convert.ToInt32(ddlProcesoSTD.SelectedValue);
        ddlUsuarioSTD.DataSource = objTramite.ListarUsuariosxProceso(idProceso);
        ddlUsuarioSTD.DataTextField = "Descripcion";
        ddlUsuarioSTD.DataValueField = "IDUSUARIO";
        ddlUsuarioSTD.DataBind();
        Util.AgregarSeleccione(ddlUsuarioSTD, "-Todos-", "0");
    }

    protected void ImageButton3_Click(object sender, ImageClickEventArgs e)
    {
        // The panel is only made visible here. The type list is rebound on every click, which
        // resets its selection.
        if (!pnlEmpresa.Visible)
        {
            pnlEmpresa.Visible = true;
            pnlEmpresa.UpdateAfterCallBack = true;
        }
        ddltipoEmpresa.DataSource = objTramite.ListarTipoEmpresa();
        ddltipoEmpresa.DataTextField = "Descripcion";
        ddltipoEmpresa.DataValueField = "IdTipo";
        ddltipoEmpresa.DataBind();
        // The search-type options are refreshed to match the type list that was just bound.
        ddltipoEmpresa_SelectedIndexChanged(null, null);
    }

    private void cargartipobusqueda()
    {
        // The list is cleared first, because the inserts below would otherwise stack duplicates on
        // each type change.
        ddlTipoBusqueda.Items.Clear();
        ListItem itemDescripcion = new ListItem();
        ListItem itemCodigo = new ListItem();
        // Types 1 to 4 only change the visible captions. Any other value gets the same captions as
        // type 4.
        if (ddltipoEmpresa.SelectedValue.Equals("1"))
        {
            itemDescripcion.Text = "Nombre Empresa";
            itemCodigo.Text = "R.U.C";
        }
        else if (ddltipoEmpresa.SelectedValue.Equals("2"))
        {
            itemDescripcion.Text = "Nombre Institucion";
            itemCodigo.Text = "R.U.C";
        }
        else if (ddltipoEmpresa.SelectedValue.Equals("3"))
        {
            itemDescripcion.Text = "Nombres y Apellidos";
            itemCodigo.Text = "D.N.I";
        }
        else if (ddltipoEmpresa.SelectedValue.Equals("4"))
        {
            itemDescripcion.Text = "Empresa";
            itemCodigo.Text = "R.U.C";
        }
        else
        {
            itemDescripcion.Text = "Empresa";
            itemCodigo.Text = "R.U.C";
        }
        // The values stay DESCRIPCION and CODIGO whatever the captions are. CargarEmpresas passes
        // them on as the search type.
        itemDescripcion.Value = "DESCRIPCION";
        itemCodigo.Value = "CODIGO";
        ddlTipoBusqueda.Items.Insert(0, itemDescripcion);
        ddlTipoBusqueda.Items.Insert(1, itemCodigo);
        ddlTipoBusqueda.UpdateAfterCallBack = true;
    }

    protected void ddlTipoBusqueda_SelectedIndexChanged(object sender, EventArgs e)
    {
    }

    protected void ddltipoEmpresa_SelectedIndexChanged(object sender, EventArgs e)
    {
        cargartipobusqueda();
    }

    protected void btnCancelar_Click(object sender, EventArgs e)
    {
        pnlEmpresa.Visible = false;
        pnlEmpresa.UpdateAfterCallBack = true;
    }

    private void CargarEmpresas()
    {
        int idTipo = Convert.ToInt32(ddltipoEmpresa.SelectedValue);
        string tipoBusqueda = ddlTipoBusqueda.SelectedItem.Value;
        string estado = ddlEstadoEmpresaSTD.SelectedValue;
        gvw_Empresas.DataSource = objTramite.ListarEmpresas(idTipo, tipoBusqueda, estado, txtDescripcionEmpresa.Text.ToUpper());
        gvw_Empresas.DataBind();
    }

    protected void btnBuscarEmpresa_Click(object sender, EventArgs e)
    {
        CargarEmpresas();
    }

    protected void gvw_Empresas_PageIndexChanging(object sender, GridViewPageEventArgs e)
    {
        // The grid is rebound for the new page, then the stored company choice is re-checked on
        // it.
        gvw_Empresas.PageIndex = e.NewPageIndex;
        CargarEmpresas();
        foreach (GridViewRow item in gvw_Empresas.Rows)
        {
            // Company entries are bare codes, so they are compared whole and not split on '|'.
            string seleccionado = ItemsSeleccionadosEmpresa.Find(elemento => elemento.Equals(item.Cells[0].Text));
            if (seleccionado != null && seleccionado != string.Empty)
            {
                CheckBox chk = item.FindControl("CheckBox1") as CheckBox;
                if (chk != null)
                {
                    chk.Checked = true;
                }
            }
        }
    }

    protected void chkSelTodosPagina_CheckedChanged(object sender, EventArgs e)
    {
        // Each visible checkbox is set first and the list is then synced from its new state, so
        // the grid and the list agree before the cross-page pass.
        foreach (GridViewRow fila in gvw_Datos.Rows)
        {
            CheckBox chk = fila.FindControl("CheckBox1") as CheckBox;
            if (chk != null)
            {
                chk.Checked = chkSelTodosPagina.Checked;
                // This key must be built exactly as in Check_Clicked, or Contains and Remove will
                // not match entries added from the row checkbox.
                string clave = fila.Cells[0].Text + "|" + fila.Cells[5].Text + "|" + fila.Cells[6].Text + "|" + fila.Cells[1].Text;
                if (chk.Checked)
                {
                    if (!ItemsSeleccionados.Contains(clave))
                    {
                        ItemsSeleccionados.Add(clave);
                    }
                }
                else
                {
                    ItemsSeleccionados.Remove(clave);
                }
            }
        }

        // Checking "select all" adds every matching row on every page, not just the visible one.
        // Unchecking clears the whole selection, including rows picked individually on other
        // pages.
        if (chkSelTodosPagina.Checked)
        {
            DataTable dt = CargarDatos();
            if (dt != null && dt.Rows.Count > 0)
            {
                foreach (DataRow row in dt.Rows)
                {
                    // This key is built from the raw DataTable values, while the grid path builds
                    // it from cell text. Both use the same four-part order that btnRegistrar
                    // splits on.
                    string clave = row["CodigoDocumentoInterno"].ToString() + "|" + row["Asunto"].ToString() + "|" + row["DocumentoExterno"].ToString() + "|" + row["FECHAINGRESO"].ToString();
                    if (!ItemsSeleccionados.Contains(clave))
                    {
                        ItemsSeleccionados.Add(clave);
                    }
                }
            }
        }
        else
        {
            ItemsSeleccionados.Clear();
        }
        gvw_Datos.UpdateAfterCallBack = true;
    }
}

#pragma warning disable 1591

    /// <summary>
    /// ImportarDocumentosSTD_Form class.
    /// </summary>
    /// <remarks>
    /// Auto-generated class.
    /// </remarks>
    public partial class ImportarDocumentosSTD_Form {
        
        /// <summary>
        /// Label5 control.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::System.Web.UI.WebControls.Label Label5;

        /// <summary>
        /// Label2 control.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::System.Web.UI.WebControls.Label Label2;

        /// <summary>
        /// Label3 control.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::System.Web.UI.WebControls.Label Label3;

        /// <summary>
        /// ddlAreaSTD control.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::Anthem.DropDownList ddlAreaSTD;

        /// <summary>
        /// Label4 control.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::System.Web.UI.WebControls.Label Label4;

        /// <summary>
        /// ddlUsuarioSTD control.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::Anthem.DropDownList ddlUsuarioSTD;

        /// <summary>
        /// Label8 control.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::System.Web.UI.WebControls.Label Label8;

        /// <summary>
        /// ddlProcesoSTD control.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::Anthem.DropDownList ddlProcesoSTD;

        /// <summary>
        /// Label22 control.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::System.Web.UI.WebControls.Label Label22;

        /// <summary>
        /// ddlPrioridadSTD control.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::Anthem.DropDownList ddlPrioridadSTD;

        /// <summary>
        /// Label9 control.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::System.Web.UI.WebControls.Label Label9;

        /// <summary>
        /// ImageButton3 control.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::Anthem.ImageButton ImageButton3;

        /// <summary>
        /// lblEmpresa control.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::Anthem.Label lblEmpresa;

        /// <summary>
        /// Label18 control.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::System.Web.UI.WebControls.Label Label18;

        /// <summary>
        /// ddltipoEmpresa control.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::Anthem.DropDownList ddltipoEmpresa;

        /// <summary>
        /// Label19 control.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::System.Web.UI.WebControls.Label Label19;

        /// <summary>
        /// ddlTipoBusqueda control.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::Anthem.DropDownList ddlTipoBusqueda;

        /// <summary>
        /// Label20 control.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::System.Web.UI.WebControls.Label Label20;

        /// <summary>
        /// txtDescripcionEmpresa control.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::Anthem.TextBox txtDescripcionEmpresa;

        /// <summary>
        /// Label21 control.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::System.Web.UI.WebControls.Label Label21;

        /// <summary>
        /// ddlEstadoEmpresaSTD control.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::Anthem.DropDownList ddlEstadoEmpresaSTD;

        /// <summary>
        /// btnBuscarEmpresa control.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::Anthem.Button btnBuscarEmpresa;

        /// <summary>
        /// btnCancelar control.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::Anthem.Button btnCancelar;

        /// <summary>
        /// gvw_Empresas control.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::Anthem.GridView gvw_Empresas;

        /// <summary>
        /// pnlEmpresa control.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::Anthem.Panel pnlEmpresa;

        /// <summary>
        /// Label10 control.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::System.Web.UI.WebControls.Label Label10;

        /// <summary>
        /// txt_FechaDesde control.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::Anthem.TextBox txt_FechaDesde;

        /// <summary>
        /// ImageButton1 control.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::Anthem.ImageButton ImageButton1;

        /// <summary>
        /// rfv21 control.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::Anthem.RequiredFieldValidator rfv21;

        /// <summary>
        /// rv1 control.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::Anthem.RangeValidator rv1;

        /// <summary>
        /// Calendar1 control.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::Anthem.Calendar Calendar1;

        /// <summary>
        /// Label11 control.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::System.Web.UI.WebControls.Label Label11;

        /// <summary>
        /// txt_FechaHasta control.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::Anthem.TextBox txt_FechaHasta;

        /// <summary>
        /// ImageButton2 control.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::Anthem.ImageButton ImageButton2;

        /// <summary>
        /// rfv2 control.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::Anthem.RequiredFieldValidator rfv2;

        /// <summary>
        /// rgv2 control.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::Anthem.RangeValidator rgv2;

        /// <summary>
        /// Calendar2 control.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::Anthem.Calendar Calendar2;

        /// <summary>
        /// Label12 control.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::System.Web.UI.WebControls.Label Label12;

        /// <summary>
        /// txtNroRegistro control.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::Anthem.TextBox txtNroRegistro;

        /// <summary>
        /// Label14 control.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::System.Web.UI.WebControls.Label Label14;

        /// <summary>
        /// txtNroDocInterno control.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::Anthem.TextBox txtNroDocInterno;

        /// <summary>
        /// Label15 control.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::System.Web.UI.WebControls.Label Label15;

        /// <summary>
        /// txtNroDocExterno control.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::Anthem.TextBox txtNroDocExterno;

        /// <summary>
        /// Label13 control.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::System.Web.UI.WebControls.Label Label13;

        /// <summary>
        /// txtAsuntoSumilla control.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::Anthem.TextBox txtAsuntoSumilla;

        /// <summary>
        /// Label16 control.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::System.Web.UI.WebControls.Label Label16;

        /// <summary>
        /// txtCodigoBarras control.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::Anthem.TextBox txtCodigoBarras;

        /// <summary>
        /// Label17 control.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::System.Web.UI.WebControls.Label Label17;

        /// <summary>
        /// ddlEstadoDocumentoSTD control.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::Anthem.DropDownList ddlEstadoDocumentoSTD;

        /// <summary>
        /// btnBuscar control.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::Anthem.Button btnBuscar;

        /// <summary>
        /// chkSelTodosPagina control.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::Anthem.CheckBox chkSelTodosPagina;

        /// <summary>
        /// gvw_Datos control.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::Anthem.GridView gvw_Datos;

        /// <summary>
        /// btnPrevio control.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::Anthem.Button btnPrevio;

        /// <summary>
        /// btnSiguiente control.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::Anthem.Button btnSiguiente;

        /// <summary>
        /// Label23 control.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::Anthem.Label Label23;

        /// <summary>
        /// lblCurrentPage control.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::Anthem.Label lblCurrentPage;

        /// <summary>
        /// Label24 control.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::Anthem.Label Label24;

        /// <summary>
        /// lblTotalPaginas control.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::Anthem.Label lblTotalPaginas;

        /// <summary>
        /// btnRegistrar control.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::Anthem.Button btnRegistrar;

        /// <summary>
        /// ValidationSummary1 control.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::Anthem.ValidationSummary ValidationSummary1;

        /// <summary>
        /// Master property.
        /// </summary>
        /// <remarks>
        /// Auto-generated property.
        /// </remarks>
        public new global::MasterPages_Logon Master {
            // This is typed access to the master page, used for SetMapPath in Page_Load.
            get {
                return ((global::MasterPages_Logon)(base.Master));
            }
        }
    }

#pragma warning restore 1591
