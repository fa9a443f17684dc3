// Sign-in stand-in: the intranet's sign-in can't be had here, so a user of the usuarios table signs in
// by his user name alone (no password); Util.ValidarUsuarioAcceso sends visitors here.
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using Caltavan.Comun.BE;
using Caltavan.Comun.BL;

public partial class Login_Form : Page
{
    protected TextBox txtUsuario;

    protected void btnIngresar_Click(object sender, EventArgs e)
    {
        // Name match ignores case and surrounding spaces.
        Usuarios objUsuario = new UsuariosBL().ListarUsuarios().Find(obj => obj.Usuario.Equals(txtUsuario.Text.Trim(), StringComparison.OrdinalIgnoreCase));
        if (objUsuario == null)
        {
            Mensaje.MessageBox("Usuario no existe", this);
            return;
        }
        Session["User"] = objUsuario;
        string returnUrl = Request.QueryString["ReturnUrl"];
        Uri destino;
        // ReturnUrl is followed only when it resolves against this request to the same host and
        // port. Otherwise the default page is used.
        if (returnUrl == null || !Uri.TryCreate(Request.Url, returnUrl, out destino) || destino.Authority != Request.Url.Authority)
        {
            returnUrl = "SolicitudPrestamo.aspx";
        }
        Response.Redirect(returnUrl);
    }
}
