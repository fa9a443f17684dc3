/*
 * Master page that shows the signed-in user's Nombre, or nothing when Session User is not a
 * Usuarios. Content pages fill its path label through SetMapPath.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using Caltavan.Comun.BE;

public partial class MasterPages_Logon : MasterPage
{
    protected Label lblMapPath;
    protected Label lblUsuario;

    protected void Page_Load(object sender, EventArgs e)
    {
        Usuarios objUsuario = Session["User"] as Usuarios;
        lblUsuario.Text = objUsuario == null ? string.Empty : objUsuario.Nombre;
    }

    public void SetMapPath(string ruta)
    {
        lblMapPath.Text = ruta;
    }
}
