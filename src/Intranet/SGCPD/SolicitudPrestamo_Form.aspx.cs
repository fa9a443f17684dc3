/*
 * Registers a loan request for an archive. On first load it fills the user, Gerencia and archive
 * lists and preselects the logged-in user and the Gerencia of that user's area, locking both for
 * the solicitante role. Button1_Click checks that the tramite id is numeric, builds a Solicitud in
 * state 1 stamped with the current time and a new GUID attachment key, stores it and redirects to
 * SolicitudPrestamo.aspx.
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
using Caltavan.Comun.BL;
using Caltavan.Comun.BE;

public partial class SolicitudPrestamo_Form : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // The session user supplies the default selected user once the lists are bound.
        Usuarios objUsuarios = (Usuarios)HttpContext.Current.Session["User"];
        Util.ValidarUsuarioAcceso("SolicitudPrestamo.aspx");

        Master.SetMapPath("Solicitudes > Registrar Solicitud");
        if (!IsPostBack)
        {
            CargarCombos();

            ddlUsuarios.SelectedValue = objUsuarios.IdUsuario.ToString();
        }

    }

    private void CargarCombos()
    {
        ddlUsuarios.DataTextField = "Nombre";
        ddlUsuarios.DataValueField = "IdUsuario";
        ddlUsuarios.DataSource = new UsuariosBL().ListarUsuarios();
        ddlUsuarios.DataBind();
        Util.AgregarSeleccione(ddlUsuarios);
        Usuarios objUsu = Util.TraerUsuario();
        // The role comparison ignores case; a solicitante cannot change the requesting user.
        if (objUsu.Rol.ToLower().Equals("solicitante"))
        {
            ddlUsuarios.Enabled = false;
        }

        ddlGerencia.DataSource = new GerenciaBL().ListarGerencia();
        ddlGerencia.DataTextField = "Descripcion";
        ddlGerencia.DataValueField = "IdGerencia";
        ddlGerencia.DataBind();
        Util.AgregarSeleccione(ddlGerencia);

        // Gerencia is preselected from the area of the user returned by Util.TraerUsuario, if that
        // Gerencia is in the list.
        Areas objArea = new AreasBL().TraerAreas(objUsu.IdArea);
        if (ddlGerencia.Items.FindByValue(objArea.IdGerencia.ToString()) != null)
        {
            ddlGerencia.Items.FindByValue(objArea.IdGerencia.ToString()).Selected = true;
        }
        if (objUsu.Rol.ToLower().Equals("solicitante"))
        {
            ddlGerencia.Enabled = false;
        }

        CargarArchivo();
    }

    /// <summary>
    /// Unlike the document form, this archive list is not filtered by Gerencia, and
    /// AgregarSeleccione is always called.
    /// </summary>
    private void CargarArchivo()
    {
        MaeArchivoBL objMaeArchivoBL = new MaeArchivoBL();
        List<MaeArchivo> lstMaeArchivo = objMaeArchivoBL.ListarMaeArchivo();

        ddlArchivo.DataSource = lstMaeArchivo;
        ddlArchivo.DataTextField = "Descripcion";
        ddlArchivo.DataValueField = "IdArchivo";
        ddlArchivo.DataBind();
        Util.AgregarSeleccione(ddlArchivo);
    }


    protected void Button1_Click(object sender, EventArgs e)
    {
        // An empty tramite id becomes "0"; the conversion below serves only as a check, and a
        // non-numeric value stops the save with a message.
        txtIdTramite.Text = txtIdTramite.Text.Equals(string.Empty) ? "0" : txtIdTramite.Text;
        try
        {

            int varInt = Convert.ToInt32(txtIdTramite.Text);
        }
        catch (Exception)
        {
            Mensaje.MessageBox("El id tramite debe de ser numerico, revise", this);
            return;
        }
        Solicitud objSolicitud = new Solicitud();

        Guid idArchivo = Guid.NewGuid();

        // A new GUID string serves as the request's attachment key.
        objSolicitud.ArchivoAdjunto = idArchivo.ToString();
        objSolicitud.Descripcion = txtDescripcion.Text;
        // Newline characters in the description become spaces.
        objSolicitud.Descripcion = objSolicitud.Descripcion.Replace("\n", " ");
        objSolicitud.Estado = 1;
        objSolicitud.Fecha = DateTime.Now;
        objSolicitud.IdTramite = Convert.ToInt32(txtIdTramite.Text);
        objSolicitud.IdUsuario = Convert.ToInt32(ddlUsuarios.SelectedValue);
        objSolicitud.IdArchivo = Convert.ToInt32(ddlArchivo.SelectedValue);
        objSolicitud.IdGerencia = Convert.ToInt32(ddlGerencia.SelectedValue);
        new SolicitudBL().InsertarSolicitud(objSolicitud);

        Mensaje.MessageBoxRedirect(Constantes.TraerMensajeInsercion(), this, "SolicitudPrestamo.aspx");
    }
}
