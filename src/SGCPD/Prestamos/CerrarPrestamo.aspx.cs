/*
 * Lists loans awaiting closure, filtered by gerencia, area, user, archive, document code and
 * state, and lets the user act on the loans ticked in the grid. The session user's role decides
 * which controls are shown and which list query is used. Each action handler walks the grid rows,
 * reads the loan id from cell 0, loads and updates that loan, then rebinds the grid. The handlers
 * rely on a fixed grid layout: loan id in cell 0, a checkbox at control index 1 of cell 5, and the
 * document-archive id in cell 6.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using Caltavan.Comun.BE;
using Caltavan.Comun.BL;
using Caltavan.SGCPD.BL;
using Caltavan.SGCPD.BE;

public partial class CerrarPrestamo_Form : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // The access check runs on every request, postbacks included, before any control is
        // touched.
        Util.ValidarUsuarioAcceso("CerrarPrestamo.aspx");
        Master.SetMapPath("Prestamos > Cerrar Préstamos :");
        if (!IsPostBack)
        {
            // The drop-downs must be filled before CargarData, because CargarData converts each
            // SelectedValue to int and an empty SelectedValue would throw FormatException.
            CargarCombos();
            CargarData();
            if (HttpContext.Current.Session["User"] != null)
            {
                Usuarios obj = (Usuarios)HttpContext.Current.Session["User"];
                // Roles are lower-cased before comparing, so any casing matches. A solicitante
                // keeps the archive and user preselected by CargarCombos and can only change the
                // document code.
                if (obj.Rol.ToLower().Equals("solicitante"))
                {
                    ddlGerencia.Enabled = false;
                    ddlArea.Enabled = false;
                    ddlUsuario.Enabled = false;
                    ddlArchivo.Enabled = false;
                    txtCodigoDocumento.Enabled = true;

                }
                if (obj.Rol.ToLower().Equals("archivo") || obj.Rol.ToLower().Equals("administrador"))
                {
                    btnAnular.Visible = true;
                    btnConfirmar.Visible = true;
                    ddlEstado.Visible = true;
                    lblEstado.Visible = true;
                    ddlUsuario.SelectedIndex = 0;
                    // Guarding with FindByValue avoids a NullReferenceException when state "4" is
                    // missing. Clearing SelectedIndex first stops two items being marked selected,
                    // which a DropDownList rejects at render time.
                    if (ddlEstado.Items.FindByValue("4") !=null)
                    {
                        ddlEstado.SelectedIndex = -1;
                        ddlEstado.Items.FindByValue("4").Selected = true;
                    }
               }
                // An administrador passes both this check and the one above, so it gets the
                // comment controls and the confirm/annul controls.
                if (obj.Rol.ToLower().Equals("solicitante") || obj.Rol.ToLower().Equals("administrador"))
                {
                    txtMessage.Visible = true;
                    btnComentario.Visible = true; 
                }
                // Rebinding here makes the grid reflect the role-adjusted filters, such as state
                // "4" and the reset user index, rather than the defaults used by the first load.
                CargarData();

            }
      
        }
    }

    /// <summary>
    /// Cell 6 is hidden with a CSS style instead of Visible=false, so the cell is still part of the
    /// row and its Text can be read back in btnConfirmar_Click.
    /// </summary>
    public void gvw_Datos_RowCreated(Object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow || e.Row.RowType == DataControlRowType.Header)
        {
            e.Row.Cells[6].Style.Add(HtmlTextWriterStyle.Display, "none");
        }
    }

    /// <summary>
    /// Without the rebind the new page index would not take effect. The rebind uses whatever filter
    /// values are currently selected.
    /// </summary>
    public void gvw_Datos_PageIndexChanging(Object sender, GridViewPageEventArgs e)
    {
        gvw_Datos.PageIndex = e.NewPageIndex;
        CargarData();
    }

    /// <summary>
    /// Builds the search entity from the current filters, then picks the query by role: archivo and
    /// administrador use ListarPrestamosxCerrar2 and every other role uses ListarPrestamosxCerrar.
    /// </summary>
    private void CargarData()
    {
        PrestamoBusqueda entBusqueda = new PrestamoBusqueda();
        entBusqueda.CodigoDocumento= txtCodigoDocumento.Text; 
        entBusqueda.IdArchivo = Convert.ToInt32(ddlArchivo.SelectedValue);
        entBusqueda.IdUsuario = Convert.ToInt32(ddlUsuario.SelectedValue);
        entBusqueda.IdArea = Convert.ToInt32(ddlArea.SelectedValue);
        entBusqueda.IdGerencia = Convert.ToInt32(ddlGerencia.SelectedValue);
        entBusqueda.IdEstado = Convert.ToInt32(ddlEstado.SelectedValue);
        // The session user is cast without a null check, so this expects Page_Load's access check
        // to have run.
        Usuarios obj = (Usuarios)HttpContext.Current.Session["User"];
        if (obj.Rol.ToLower().Equals("archivo") || obj.Rol.ToLower().Equals("administrador"))
        {
            gvw_Datos.DataSource = new PrestamoBL().ListarPrestamosxCerrar2(entBusqueda);
        }
        else
        {
            gvw_Datos.DataSource = new PrestamoBL().ListarPrestamosxCerrar(entBusqueda);
        }
        gvw_Datos.DataBind();
    }

    private void CargarCombos()
    {
        // The lists are bound gerencia, archive, area, then user, because CargarArea filters on
        // ddlGerencia's selection and CargarUsuario filters on ddlArea's.
        ddlEstado.DataSource = new ParametrosBL().ListarParametrosxTipo(TipoParametro.EstadoDevolucion.ToString());
        ddlEstado.DataTextField = "Descripcion";
        ddlEstado.DataValueField = "Valor";
        ddlEstado.DataBind();
        ddlGerencia.DataSource = new GerenciaBL().ListarGerencia();
        ddlGerencia.DataTextField = "Descripcion";
        ddlGerencia.DataValueField = "IdGerencia";
        ddlGerencia.DataBind();

        Util.AgregarSeleccione(ddlGerencia, "<Todos>", "0");
        ddlArchivo.DataSource = new MaeArchivoBL().ListarMaeArchivo();
        ddlArchivo.DataTextField = "Descripcion";
        ddlArchivo.DataValueField = "IdArchivo";
        ddlArchivo.DataBind();
        // Preselects the logged-in user's archive only when that id is in the list. Otherwise the
        // first item stays shown.
        if (ddlArchivo.Items.FindByValue(Util.TraerUsuario().IdArchivo.ToString()) != null)
        {
            ddlArchivo.Items.FindByValue(Util.TraerUsuario().IdArchivo.ToString()).Selected = true;
        }
        Util.AgregarSeleccione(ddlArchivo, "<Todos>", "0");
        CargarArea();
        CargarUsuario();
        if (HttpContext.Current.Session["User"] != null)
        {
            Usuarios usu = (Usuarios)HttpContext.Current.Session["User"];
            // The session user is appended even when the area filter already listed them. With a
            // duplicate value, FindByValue returns the first matching item.
            ddlUsuario.Items.Add(new ListItem(usu.Usuario, usu.IdUsuario.ToString()));
            if (ddlUsuario.Items.FindByValue(usu.IdUsuario.ToString()) != null)
            {
                ddlUsuario.Items.FindByValue(usu.IdUsuario.ToString()).Selected = true;
            }
        }
    }

    /// <summary>
    /// Keeps only users whose IdArea equals the selected area. An empty selection is read as "0",
    /// so it keeps users with IdArea 0.
    /// </summary>
    private void CargarUsuario()
    {
        List<Usuarios> lista = new UsuariosBL().ListarUsuarios();
        lista = lista.FindAll(delegate(Usuarios objUsuarios)
        {
            // SelectedValue is converted inside the predicate, so it is parsed once per user, but
            // the result is the same for every user.
            return objUsuarios.IdArea.Equals(Convert.ToInt32(ddlArea.SelectedValue.Equals(string.Empty) ? "0" : ddlArea.SelectedValue));
        });
        ddlUsuario.DataSource = lista;
        ddlUsuario.DataTextField = "Nombre";
        ddlUsuario.DataValueField = "IdUsuario";
        ddlUsuario.DataBind();
        Util.AgregarSeleccione(ddlUsuario, "<Todos>", "0");
    }

    /// <summary>
    /// Filters areas by the selected gerencia in the same way. An empty selection becomes "0"
    /// before conversion.
    /// </summary>
    private void CargarArea()
    {
        List<Areas> lista = new AreasBL().ListarAreas();
        lista = lista.FindAll(delegate(Areas objArea)
        {
            return objArea.IdGerencia.Equals(Convert.ToInt32(ddlGerencia.SelectedValue.Equals(string.Empty) ? "0" : ddlGerencia.SelectedValue));
        });
        ddlArea.DataSource = lista;
        ddlArea.DataTextField = "Descripcion";
        ddlArea.DataValueField = "IdArea";
        ddlArea.DataBind();
        Util.AgregarSeleccione(ddlArea, "<Todos>", "0");
    }
    protected void btnBuscar_Click(object sender, EventArgs e)
    {
        CargarData();
    }
    /// <summary>
    /// Annulling returns each ticked loan to AsignadoReporte if any Asignacion references it, and
    /// to Registrado otherwise. The document-archive record is not changed.
    /// </summary>
    protected void btnAnular_Click(object sender, EventArgs e)
    {
        int i = 0; bool ok = false; bool guardar = true;
        for (i = 0; i < gvw_Datos.Rows.Count; i++)
        {
            // This cast sits outside the try, so an InvalidCastException or
            // ArgumentOutOfRangeException here is not caught by the per-row handler.
            if (((CheckBox)gvw_Datos.Rows[i].Cells[5].Controls[1]).Checked)
            {
                ok = true;
                try
                {
                    int IdPrestamo = Convert.ToInt32(gvw_Datos.Rows[i].Cells[0].Text);
                    Caltavan.SGCPD.BE.Prestamo entPres = new PrestamoBL().TraerPrestamo(IdPrestamo);
                    // The full Asignacion list is fetched once per ticked row and filtered in
                    // memory by loan id. For example, two assignments with IdPrestamo 12 give
                    // Count 2, and loan 12 becomes AsignadoReporte.
                    List<Asignacion> lst = new AsignacionBL().ListarAsignacion();
                    lst = lst.FindAll(delegate(Asignacion obj)
                    {
                        return obj.IdPrestamo.Equals(IdPrestamo);
                    });
                    if (lst.Count > 0)
                    {
                        entPres.Estado = (int)Prestamo.EstadoPrestamo.AsignadoReporte;
                    }
                    else
                    {
                        entPres.Estado = (int)Prestamo.EstadoPrestamo.Registrado;
                    }
                    new PrestamoBL().ActualizarPrestamo(entPres);
                    int IdDocumentoArchivo = Convert.ToInt32(gvw_Datos.Rows[i].Cells[6].Text);

                }
                catch (Exception ex)
                {
                    // A failed row only clears guardar, and the loop continues. Rows saved earlier
                    // stay saved, so a run can be partly applied.
                    guardar = false;
                    Mensaje.MessageBox("Error al anular prestamo", this);
                }
            }
        }
        // With nothing ticked, the handler returns before rebinding, so the grid keeps its current
        // rows.
        if (!ok)
        {
            Mensaje.MessageBox("Seleccione un registro", this);
                return;
        }

        if (guardar)
        {
            Mensaje.MessageBox(Constantes.TraerMensajeActualizacion(), this);

        }
        CargarData();
    }
    /// <summary>
    /// Confirming sets the loan to DevueltoSolicitante and the linked document-archive record to
    /// the Registrado value of the loan state enum.
    /// </summary>
    protected void btnConfirmar_Click(object sender, EventArgs e)
    {
        int i = 0; bool ok = false; bool guardar = true;
        for (i = 0; i < gvw_Datos.Rows.Count; i++)
        {
            if (((CheckBox)gvw_Datos.Rows[i].Cells[5].Controls[1]).Checked)
            {
                ok = true;
                try
                {
                    int IdPrestamo = Convert.ToInt32(gvw_Datos.Rows[i].Cells[0].Text);
                    Caltavan.SGCPD.BE.Prestamo entPres = new PrestamoBL().TraerPrestamo(IdPrestamo);
                    entPres.Estado = (int)Prestamo.EstadoPrestamo.DevueltoSolicitante;
                    // The loan is saved before the document is loaded. If the document step fails,
                    // the loan stays changed and the row is reported as an error.
                    new PrestamoBL().ActualizarPrestamo(entPres);
                    int IdDocumentoArchivo = Convert.ToInt32(gvw_Datos.Rows[i].Cells[6].Text);
                    DocumentosArchivo entDocAr = new DocumentosArchivoBL().TraerDocumentosArchivo(IdDocumentoArchivo);
                    entDocAr.Estado = (int)Prestamo.EstadoPrestamo.Registrado;
                    new DocumentosArchivoBL().ActualizarDocumentosArchivo(entDocAr);

                }
                catch (Exception ex)
                {
                    guardar = false;
                    Mensaje.MessageBox("Error al confirmar el cierre de prestamo", this);
                }
            }
        }
        if (!ok)
        {
            Mensaje.MessageBox("Seleccione un registro", this);
            return;
        }

        if (guardar)
        {
            Mensaje.MessageBox(Constantes.TraerMensajeActualizacion(), this);

        }
        CargarData();
    }

    /// <summary>
    /// Closing sets each ticked loan to Vencido and overwrites its Observaciones with the same
    /// txtMessage text for every row.
    /// </summary>
    protected void btnCerrar_Click(object sender, EventArgs e)
    {
        int i = 0; bool ok = false; bool guardar = true;
        for (i = 0; i < gvw_Datos.Rows.Count; i++)
        {
            if (((CheckBox)gvw_Datos.Rows[i].Cells[5].Controls[1]).Checked)
            {
                ok = true;
                try
                {
                    int IdPrestamo = Convert.ToInt32(gvw_Datos.Rows[i].Cells[0].Text);
                    Caltavan.SGCPD.BE.Prestamo entPres = new PrestamoBL().TraerPrestamo(IdPrestamo);
                    entPres.Estado = (int)Prestamo.EstadoPrestamo.Vencido;
                    entPres.Observaciones = txtMessage.Text;
                    new PrestamoBL().ActualizarPrestamo(entPres);
                }
                catch (Exception ex)
                {
                    guardar = false;
                    Mensaje.MessageBox("Error al cerrar prestamo", this);
                }
            }
        }
        // The message box is cleared even when nothing was ticked. UpdateAfterCallBack makes the
        // cleared text go back to the browser with the callback response.
        txtMessage.Text = string.Empty;
        txtMessage.UpdateAfterCallBack = true;
        if (!ok)
        {
            Mensaje.MessageBox("Seleccione un registro", this);
            return;
        }

        if (guardar)
        {
            Mensaje.MessageBox(Constantes.TraerMensajeActualizacion(), this);

        }
        CargarData();
    }
    protected void ImageButton2_Click(object sender, ImageClickEventArgs e)
    {

    }
    protected void ImageButton1_Click(object sender, ImageClickEventArgs e)
    {

    }
    protected void Calendar1_SelectionChanged(object sender, EventArgs e)
    {

    }
    protected void Calendar2_SelectionChanged(object sender, EventArgs e)
    {
       
    }
    /// <summary>
    /// Areas are reloaded before users, because CargarUsuario reads the selection of the freshly
    /// bound area list.
    /// </summary>
    protected void ddlGerencia_SelectedIndexChanged(object sender, EventArgs e)
    {
        CargarArea();
        CargarUsuario();
    }
    protected void ddlArea_SelectedIndexChanged(object sender, EventArgs e)
    {
        CargarUsuario();
    }
    /// <summary>
    /// Only Observaciones is replaced on each ticked loan, and its state is left as it was. An
    /// empty txtMessage blanks any existing observation.
    /// </summary>
    protected void btnComentario_Click(object sender, EventArgs e)
    {
        int i = 0; bool ok = false; bool guardar = true;
        for (i = 0; i < gvw_Datos.Rows.Count; i++)
        {
            if (((CheckBox)gvw_Datos.Rows[i].Cells[5].Controls[1]).Checked)
            {
                ok = true;
                try
                {
                    int IdPrestamo = Convert.ToInt32(gvw_Datos.Rows[i].Cells[0].Text);
                    Caltavan.SGCPD.BE.Prestamo entPres = new PrestamoBL().TraerPrestamo(IdPrestamo);
                    entPres.Observaciones = txtMessage.Text;
                    new PrestamoBL().ActualizarPrestamo(entPres);
                }
                catch (Exception ex)
                {
                    guardar = false;
                    Mensaje.MessageBox("Error al registrar observacion", this);
                }
            }
        }
        txtMessage.Text = string.Empty;
        if (!ok)
        {
            Mensaje.MessageBox("Seleccione un registro", this);
            return;
        }

        if (guardar)
        {
            Mensaje.MessageBox(Constantes.TraerMensajeActualizacion(), this);

        }
        CargarData();
    }
}
