/*
 * Searches expedientes through SolicitudBL.BuscarExpedientesGLC and creates one Solicitud for each
 * row the user ticks. On first load CargarCombos fills and presets the user, gerencia, document
 * type, cartera and letter filters from the session user. The search button clears the selection
 * and binds the grid through CargarData. Check_Clicked stores each ticked row as a pipe-joined
 * string in the session list ItemsSeleccionados. Paging uses that list to re-tick rows, and
 * btnRegistrar_Click splits it to build each Solicitud.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

using Caltavan.SGCPD.BE;
using Caltavan.Comun.BE;
using Caltavan.SGCPD.BL;
using Caltavan.Comun.BL;

public partial class ExpedientesGLC_Form : System.Web.UI.Page
{
    /// <summary>
    /// Read again from the session on every request, because page fields are not kept across
    /// postbacks.
    /// </summary>
    Usuarios User;
    protected void Page_Load(object sender, EventArgs e)
    {
        Util.ValidarUsuarioAcceso("ExpedientesGLC.aspx");
        User = (Usuarios)System.Web.HttpContext.Current.Session["User"];

        this.Master.SetMapPath("Solicitudes"+" > "+"Expediente GLC");

        if (!IsPostBack)
        {
            ItemsSeleccionados = new List<String>();
            CargarCombos();
        }
    }
    /// <summary>
    /// Uses the same "Items" session key as AceptarAsignacion_Form, so first loading either page
    /// replaces the other page's list.
    /// </summary>
    public List<String> ItemsSeleccionados
    {
        get { return Session["Items"] as List<String>; }
        set { Session["Items"] = value; }
    }
    public void gvw_Datos_PageIndexChanging(Object sender, GridViewPageEventArgs e)
    {
        gvw_Datos.PageIndex = e.NewPageIndex;
        CargarData();
        //Check_Clicked mantenimiento de los ids.
        foreach (GridViewRow item in gvw_Datos.Rows)
        {
            // DataBind recreates the checkboxes unticked, so rows are re-ticked from the stored
            // keys. Only the first segment, cell 0, is compared, so a row is ticked whenever any
            // stored key starts with that cell's text.
            string value = ItemsSeleccionados.Find(elemento => elemento.Split('|')[0].Equals(item.Cells[0].Text));

            if (value != null && !value.Equals(string.Empty))
            {
                var chk = item.FindControl("CheckBox1") as CheckBox;
                if (chk != null)
                {
                    chk.Checked = true;
                }
            }
        }
    }
    public void gvw_Datos_RowCreated(Object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow || e.Row.RowType == DataControlRowType.Header)
        {
            e.Row.Cells[6].Style.Add(HtmlTextWriterStyle.Display, "none");
            e.Row.Cells[7].Style.Add(HtmlTextWriterStyle.Display, "none");
            e.Row.Cells[8].Style.Add(HtmlTextWriterStyle.Display, "none");
        }
    }
    public void Check_Clicked(Object sender, EventArgs e)
    {
        CheckBox myCheckBox = sender as CheckBox;
        GridViewRow gvr = myCheckBox.NamingContainer as GridViewRow; 

        if (myCheckBox != null)
        {
            // Key segments by index: 0 cell 0, 1 row index, 2 page index, 3 description, 4
            // tramite, 5 document code, 6 physical location, 7 names. btnRegistrar_Click reads 3
            // to 6. Since the row and page index are part of the key, Remove only finds an entry
            // when unticking rebuilds the same string on the same page and row.
            string item =
                gvr.Cells[0].Text +
                 "|" +
                 gvr.RowIndex.ToString()
                 + "|" +
                 gvw_Datos.PageIndex.ToString() +
                 "|" +
                 gvr.Cells[1].Text//descripcion
                 + "|" +
                 gvr.Cells[6].Text//tramite
                 + "|" +
                 gvr.Cells[7].Text//codigodocmento
                 + "|" +
                 gvr.Cells[8].Text//ubicacionfisica
                 + "|" +
                 gvr.Cells[4].Text;//nombres

            if (myCheckBox.Checked)
            {
                if (!ItemsSeleccionados.Contains(item))
                {
                    ItemsSeleccionados.Add(item);
                }
            }
            else
            {
                ItemsSeleccionados.Remove(item);
            }
        }
    }
    private void CargarCombos()
    {
        User = (Usuarios)System.Web.HttpContext.Current.Session["User"];

        //Usuario
        ddlUsuarios.DataTextField = "Nombre";
        ddlUsuarios.DataValueField = "IdUsuario";
        ddlUsuarios.DataSource = new UsuariosBL().ListarUsuarios();
        ddlUsuarios.DataBind();

        // When the session user is listed, that user is selected and the list is locked, so
        // requests are made for the current user; otherwise the list stays enabled unless the role
        // is solicitante.
        if (ddlUsuarios.Items.FindByValue(User.IdUsuario.ToString()) != null)
        {
            ddlUsuarios.Items.FindByValue(User.IdUsuario.ToString()).Selected = true;
            ddlUsuarios.Enabled = false;
        }

        Usuarios objUsuarios = Util.TraerUsuario();

        if (objUsuarios.Rol.ToLower().Equals("solicitante"))
        {
            ddlUsuarios.Enabled = false;
        }

        //Gerencia
        ddlGerencia.DataSource = new GerenciaBL().ListarGerencia();
        ddlGerencia.DataTextField = "Descripcion";
        ddlGerencia.DataValueField = "IdGerencia";
        ddlGerencia.DataBind();
        Util.AgregarSeleccione(ddlGerencia, "-Todos-", "0");

        var objarea = new AreasBL().TraerAreas(objUsuarios.IdArea);
        // Preselects the gerencia whose display text equals this fixed name, when it is present.
        if (ddlGerencia.Items.FindByText("Gerencia de Liquidaciones y Cobranzas")!=null)
        {
            ddlGerencia.Items.FindByText("Gerencia de Liquidaciones y Cobranzas").Selected = true;
        }

        if (objUsuarios.Rol.ToLower().Equals("solicitante"))
        {
            ddlGerencia.Enabled = false;
        }

        //tipodocumento
        ddlTipoDocumento.DataSource = new TipoDocumentoBL().ListarTipoDocumento();
        ddlTipoDocumento.DataTextField = "Descripcion";
        ddlTipoDocumento.DataValueField = "IdTipoDocumento";
        ddlTipoDocumento.DataBind();

        if (ddlTipoDocumento.Items.FindByText("EXPEDIENTES GLC") != null)
        {
            ddlTipoDocumento.Items.FindByText("EXPEDIENTES GLC").Selected = true;
            ddlTipoDocumento.Enabled = false;
        }

        //combo cartera
        ddlCartera.DataSource = new ParametrosBL().ListarParametrosxTipo("Cartera");
        ddlCartera.DataTextField = "Descripcion";
        ddlCartera.DataValueField = "Valor";
        ddlCartera.DataBind();
        Util.AgregarSeleccione(ddlCartera, "-Todos-", "0");

        //combo letras
        for (int i = 65; i <= 90; i++)
        {
            ddlLetra.Items.Add(((Char)i).ToString());
        }
        
        Util.AgregarSeleccione(ddlLetra, "-Todos-", "%");
    }
    protected void Button1_Click(object sender, EventArgs e)
    {
        ItemsSeleccionados.Clear();
        CargarData();
    }
    private void CargarData()
    {
        int idgerencia = Convert.ToInt32(ddlGerencia.SelectedValue);
        int idtipodocumento = Convert.ToInt32(ddlTipoDocumento.SelectedValue);
        int idcartera = Convert.ToInt32(ddlCartera.SelectedValue);
        string letra = ddlLetra.SelectedValue;
        string deudor = txtDeudor.Text.Trim();

        gvw_Datos.DataSource = new SolicitudBL().BuscarExpedientesGLC(idgerencia,idtipodocumento,idcartera,deudor,letra);
        gvw_Datos.DataBind();
    }
    protected void btnRegistrar_Click(object sender, EventArgs e)
    {
        if (ItemsSeleccionados.Count.Equals(0))
        {
            Mensaje.MessageBox("Debe seleccionar por lo menos un elemento", this);
            return;
        }

        foreach (var item in ItemsSeleccionados)
        {
            // Each key yields a new Solicitud with IdSolicitud 0, Estado 1, IdArchivo 1, the
            // current time and no attachment. Gerencia and user are taken from the drop-downs at
            // click time, not from the row. An exception from an insert stops the loop, leaving
            // earlier inserts saved.
            Solicitud objSolicitud = new Solicitud();

            objSolicitud.ArchivoAdjunto = string.Empty;
            // GridView cell text can hold HTML entities, so it is decoded before saving; e.g.
            // "&amp;" becomes "&".
            objSolicitud.Descripcion = System.Web.HttpUtility.HtmlDecode(item.Split('|')[3]);
            objSolicitud.Estado = 1;
            objSolicitud.Fecha = DateTime.Now;
            objSolicitud.IdArchivo = 1;
            objSolicitud.IdGerencia = Convert.ToInt32(ddlGerencia.SelectedValue);
            objSolicitud.IdSolicitud = 0;
            objSolicitud.IdTramite = Convert.ToInt32(item.Split('|')[4]);
            objSolicitud.IdUsuario = Convert.ToInt32(ddlUsuarios.SelectedValue);
            objSolicitud.Usuario = Util.TraerUsuario().Usuario;
            objSolicitud.codigoDocumento = System.Web.HttpUtility.HtmlDecode(item.Split('|')[5]);
            objSolicitud.ubicacionFisica = System.Web.HttpUtility.HtmlDecode(item.Split('|')[6]);

            new SolicitudBL().InsertarSolicitud(objSolicitud);
        }
        // The count shown is the size of the whole selection, which equals the number of inserts
        // only when the loop finishes.
        Mensaje.MessageBoxRedirect("Ud. generó " + ItemsSeleccionados.Count.ToString() + " solicitud(es) exitosamente", this, "ExpedientesGLC.aspx");
    }
    protected void gvw_Datos_RowCommand(object sender, GridViewCommandEventArgs e)
    {
    }

}
