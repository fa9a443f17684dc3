/*
 * Sends a rejection notice for a request and then changes that request's stored state. On first
 * load a dropdown is filled with every user and preselected from the "Solicitante" query value.
 * Clicking Button1 reads "IdTramite", "Descripcion" and "Id" from the query string, mails the
 * composed text to the user chosen in the dropdown, and then loads, updates and saves the request.
 * The mail and the update sit in separate try blocks, so a mail failure does not stop the update.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Caltavan.SGCPD.BE;
using Caltavan.SGCPD.BL;
using Caltavan.Comun.BE;
using Caltavan.Comun.BL;
public partial class DenegarSolicitud_Form : System.Web.UI.Page
{
    SolicitudBL objSolicitudBL;
    Solicitud objSolicitud;
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            // Filling the list only on the first request lets postbacks keep the items and the
            // user's chosen entry from ViewState.
            CargarUsuario();
        }
        // This runs on every request, postbacks included.
        Master.SetMapPath("Prestamos > Denegar Solicitud");
    }

    private void CargarUsuario()
    {
        UsuariosBL objUsuariosBL = new UsuariosBL();
        List<Usuarios> lista = objUsuariosBL.ListarUsuarios();
        ddlUsuario.DataSource = lista;
        ddlUsuario.DataTextField = "Nombre";
        ddlUsuario.DataValueField = "IdUsuario";
        ddlUsuario.DataBind();

        // The page needs "Solicitante" in the query string, and its value must match one of the
        // bound IdUsuario values.
        string CadSol = this.Page.Request.QueryString["Solicitante"].ToString();
        
        ddlUsuario.SelectedValue = CadSol;
    }
    protected void Button2_Click(object sender, EventArgs e)
    {
        Response.Redirect("AtenderSolicitudes.aspx");
    }
    protected void Button1_Click(object sender, EventArgs e)
    {
        try
        {
            String mensaje;
            mensaje = txtMessage.Text;
            String idtramite;            
            idtramite = this.Page.Request.QueryString["IdTramite"].ToString();
            String desc;
            desc = this.Page.Request.QueryString["Descripcion"].ToString();
            // An IdTramite of "0" names the file by its description; for example, Descripcion=X
            // gives "La solicitud del expediente [X] ha sido rechazado. " then a carriage return
            // and the typed text.
            if (idtramite == "0") { mensaje = "La solicitud del expediente [" + desc + "] ha sido " + "rechazado. " + "\r" + mensaje; }
            else mensaje = "La solicitud del registro [" + idtramite + "] ha sido " + "rechazado. " + "\r" + mensaje;
            // The recipient is whichever user is selected now, not necessarily the original
            // requester.
            Util.SendMail(Convert.ToInt32(ddlUsuario.SelectedValue), Constantes.DenegarMensaje(), mensaje);
        }
        catch (Exception ex)
        {
            Mensaje.MessageBoxNoAnthem("Error al enviar mail", this);
        }
        // This block runs whether or not the mail was sent; on success it shows the update message
        // and redirects to AtenderSolicitudes.aspx.
        try
        {           

            objSolicitud = new SolicitudBL().TraerSolicitud(Convert.ToInt32(this.Page.Request.QueryString["Id"].ToString()));
            objSolicitud.Estado = 3;
            new SolicitudBL().ActualizarSolicitud(objSolicitud);

            Mensaje.MessageBoxRedirectNoAnthem(Constantes.TraerMensajeActualizacion(), this, "AtenderSolicitudes.aspx");
        }
        catch (Exception ex)
        {
            Mensaje.MessageBox("Error al cambiar de estado", this);
        }

    }
}
