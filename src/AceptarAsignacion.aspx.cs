/*
 * Lets a user review the loan assignments listed for a chosen user, then accept or reject the ones
 * ticked in the grid. Page_Load checks access, fills the user list, preselects the session user
 * and binds the grid through CargarData. Each checkbox postback adds or removes a pipe-joined key,
 * built from the row's first three cells, in the session list ItemsSeleccionados. The confirm and
 * cancel buttons walk that list, load each loan and assignment by id, set new states, save both
 * and then try to mail the user id in the key. The list is reset only on first load and by the
 * search button.
 */
using System;
using Caltavan.SGCPD.BL;
using System.Data;
using System.Data.SqlClient;
using System.Web.UI;
using System.Web.UI.WebControls;
using Caltavan.SGCPD.BE;
using Caltavan.Comun.BL;
using Caltavan.Comun.BE;
using System.Collections.Generic;
using System.Web;

public partial class AceptarAsignacion_Form : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        Util.ValidarUsuarioAcceso("AceptarAsignacion.aspx");
        Master.SetMapPath("Prestamos"+" > "+"Aceptar Asignación de Préstamo :");
        if (!IsPostBack)
        {
            ItemsSeleccionados = new List<String>();
            // CargarCombos must run before the preselection and before CargarData, because
            // CargarData reads ddlUsuario.SelectedValue to choose whose assignments to list.
            CargarCombos();

            Usuarios objUsuario = (Usuarios)System.Web.HttpContext.Current.Session["User"];
            
            // The session user is preselected only when that user appears in the bound list;
            // otherwise the default selection stays and the grid shows that user's assignments.
            if (ddlUsuario.Items.FindByValue(objUsuario.IdUsuario.ToString()) != null)
            {
                ddlUsuario.Items.FindByValue(objUsuario.IdUsuario.ToString()).Selected = true;
            }

            // The role is compared in lower case, so users with the role "solicitante" in any
            // casing cannot switch to another user's list.
            if (objUsuario.Rol.ToLower().Equals("solicitante"))
            {
                ddlUsuario.Enabled = false;
            }

            CargarData();
        }
    }
    /// <summary>
    /// Paging rebinds the grid without re-ticking checkboxes, while keys stored from earlier pages
    /// stay in ItemsSeleccionados and are still processed by the buttons.
    /// </summary>
    public void gvw_Datos_PageIndexChanging(Object sender, GridViewPageEventArgs e)
    {
        gvw_Datos.PageIndex = e.NewPageIndex;
        CargarData();
    }
    /// <summary>
    /// Stored under the session key "Items", which ExpedientesGLC_Form also uses, so first loading
    /// either page replaces the other page's list.
    /// </summary>
    public List<String> ItemsSeleccionados
    {
        get { return Session["Items"] as List<String>; }
        set { Session["Items"] = value; }
    }
    public void Check_Clicked(Object sender, EventArgs e)
    {
        CheckBox myCheckBox = sender as CheckBox;
        GridViewRow gvr = myCheckBox.NamingContainer as GridViewRow; 
        if (myCheckBox != null)
        {
            // Key format is cell0|cell1|cell2, e.g. "15|230|7"; the button handlers read index 0
            // as the assignment id, 1 as the loan id and 2 as the user id to mail. Cells 1 and 2
            // are only hidden with CSS, so their text is still readable here.
            string item =
                gvr.Cells[0].Text +
                 "|" +
                 gvr.Cells[1].Text +
                 "|" +
                 gvr.Cells[2].Text;

            if (myCheckBox.Checked)
            {
                // The Contains check keeps duplicates out, so ticking an already stored row again
                // does not add a second copy.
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
    private void CargarData()
    {
        string palabra;
        // An empty search box becomes "%" and any other text is wrapped, e.g. "ana" becomes
        // "%ana%", before being passed to ListarAsignacion.
        if (txtPalabra.Text.Trim().Equals(string.Empty))
            palabra = "%";
        else
            palabra = "%" + txtPalabra.Text.Trim() + "%";

        DataTable dt = new AsignacionBL().ListarAsignacion(Convert.ToInt32(ddlUsuario.SelectedValue), palabra);
        gvw_Datos.DataSource = dt;
        gvw_Datos.DataBind();

    }
    private void CargarCombos()
    {
        List<Usuarios> lstUsuarios = new UsuariosBL().ListarUsuarios();
        ddlUsuario.DataSource = lstUsuarios;
        ddlUsuario.DataTextField = "Nombre";
        ddlUsuario.DataValueField = "IdUsuario";
        ddlUsuario.DataBind();
    }
    public void gvw_Datos_RowCreated(Object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow || e.Row.RowType == DataControlRowType.Header)
        {
            // Columns 1 and 2 are hidden with display:none instead of being removed, so
            // Check_Clicked can still read their text on the server.
            e.Row.Cells[1].Style.Add(HtmlTextWriterStyle.Display, "none");
            e.Row.Cells[2].Style.Add(HtmlTextWriterStyle.Display, "none");
        }
    }
    protected void btnConfirmar_Click(object sender, EventArgs e)
    {
        if (ItemsSeleccionados.Count.Equals(0))
        {

            Mensaje.MessageBox("Seleccione un registro",this);
            return;
        }

        bool messageError = false;
        bool messageErrorEmail = false;

        // Each key is processed on its own; a failure on one key does not stop the others, so some
        // records can be saved while others are not.
        foreach (var item in ItemsSeleccionados)
        {

            try
            {
                int IdPrestamo = Convert.ToInt32(item.Split('|')[1]);
                Prestamo objPrestamo = new PrestamoBL().TraerPrestamo(IdPrestamo);
                // Confirming sets the loan to AsignadoReporte and the assignment to "2", and the
                // loan takes the assignment's IdUsuario; the assignment is saved before the loan.
                objPrestamo.Estado = (int)Prestamo.EstadoPrestamo.AsignadoReporte;

                int IdAsignacion = Convert.ToInt32(item.Split('|')[0]);
                Asignacion objAsignacion = new AsignacionBL().TraerAsignacion(IdAsignacion);
                objAsignacion.Estado = "2";
                objPrestamo.IdUsuario = objAsignacion.IdUsuario;

                //actualiza asignacion
                new AsignacionBL().ActualizarAsignacion(objAsignacion);
                //actualiza prestamo
                new PrestamoBL().ActualizarPrestamo(objPrestamo);
            }
            catch (Exception)
            {
                // Any exception while loading or saving flags the batch, and continue skips the
                // mail for that key.
                messageError = true;
                continue;
            }
            
            try
            {
                int IdUsuario = Convert.ToInt32(item.Split('|')[2]); 
                Util.SendMail(IdUsuario, Constantes.AceptarSubject(), Constantes.AceptarMensaje());
            }
            catch (Exception)
            {
                // A mail failure only sets a flag; the updates already saved for that key remain.
                messageErrorEmail = true;
            }
        }

        // When any update failed, only the error box is shown and the page does not redirect, even
        // if mail errors also occurred.
        if (messageError)
        {
            Mensaje.MessageBox("Error al confirmar, consulte a su administrador",this);
            return;
        }

        if (messageErrorEmail)
        {
            Mensaje.MessageBox("Error al enviar mail", this);
        }

        Mensaje.MessageBoxRedirect(Constantes.TraerMensajeActualizacion(),this,"AceptarAsignacion.aspx");
    }
    protected void btnCancelar_Click(object sender, EventArgs e)
    {
        if (ItemsSeleccionados.Count.Equals(0))
        {
            Mensaje.MessageBox("Seleccione un registro", this);
            return;
        }

        bool messageError = false;
        bool messageErrorEmail = false;

        foreach (var item in ItemsSeleccionados)
        {
            try
            {
                int IdPrestamo = Convert.ToInt32(item.Split('|')[1]);
                Prestamo objPrestamo = new PrestamoBL().TraerPrestamo(IdPrestamo);
                // Rejecting sets the loan back to Registrado and the assignment to "3"; unlike
                // confirming, the loan's IdUsuario is left unchanged.
                objPrestamo.Estado = (int)Prestamo.EstadoPrestamo.Registrado;

                int IdAsignacion = Convert.ToInt32(item.Split('|')[0]);
                Asignacion objAsignacion = new AsignacionBL().TraerAsignacion(IdAsignacion);
                objAsignacion.Estado = "3";

                //actualiza asignacion
                new AsignacionBL().ActualizarAsignacion(objAsignacion);
                //actualiza prestamo
                new PrestamoBL().ActualizarPrestamo(objPrestamo);
            }
            catch (Exception)
            {
                messageError = true;
                continue;
            }

            try
            {
                int IdUsuario = Convert.ToInt32(item.Split('|')[2]);
                Util.SendMail(IdUsuario, Constantes.RechazarSubject(), Constantes.RechazarMensaje());
            }
            catch (Exception)
            {
                messageErrorEmail = true;
            }
        }

        if (messageError)
        {
            Mensaje.MessageBox("Error al rechazar, consulte a su administrador", this);
            return;
        }

        if (messageErrorEmail)
        {
            Mensaje.MessageBox("Error al enviar mail", this);
        }

        Mensaje.MessageBoxRedirect(Constantes.TraerMensajeActualizacion(), this, "AceptarAsignacion.aspx");
    }
    protected void btnBuscar_Click(object sender, EventArgs e)
    {
        // Clearing the selection before searching stops keys from the previous results from being
        // confirmed or rejected together with the new ones.
        ItemsSeleccionados.Clear();
        CargarData();
    }
}
