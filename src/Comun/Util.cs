/*
 * Page helpers shared by the web forms. The signed-in user lives in session key "User":
 * ValidarUsuarioAcceso checks it and TraerUsuario reads it back. Drop-downs get a leading
 * placeholder, and SendMail mails a user using the configured smtp section.
 */
using System.Configuration;
using System.Net.Configuration;
using System.Net.Mail;
using System.Web;
using System.Web.UI.WebControls;
using Caltavan.Comun.BE;
using Caltavan.Comun.BL;

public class Util
{
    public static void ValidarUsuarioAcceso(string pagina)
    {
        if (HttpContext.Current.Session["User"] == null)
        {
            // Redirect ends the response, so the page stops here. The page path is URL-encoded so
            // its own query string stays inside ReturnUrl.
            HttpContext.Current.Response.Redirect("Login.aspx?ReturnUrl=" + HttpUtility.UrlEncode(pagina));
        }
    }

    public static Usuarios TraerUsuario()
    {
        return (Usuarios)HttpContext.Current.Session["User"];
    }

    public static void AgregarSeleccione(ListControl lista)
    {
        // Value "0" is what the data layer's filters read as any.
        AgregarSeleccione(lista, "<Seleccione>", "0");
    }

    public static void AgregarSeleccione(ListControl lista, string texto, string valor)
    {
        // Call this after DataBind, because binding without AppendDataBoundItems replaces existing
        // items.
        lista.Items.Insert(0, new ListItem(texto, valor));
    }

    public static void SendMail(int idUsuario, string asunto, string mensaje)
    {
        Usuarios objUsuario = new UsuariosBL().ListarUsuarios().Find(obj => obj.IdUsuario.Equals(idUsuario));
        SmtpSection smtp = (SmtpSection)ConfigurationManager.GetSection("system.net/mailSettings/smtp");
        using (SmtpClient cliente = new SmtpClient())
        using (MailMessage correo = new MailMessage(smtp.From, objUsuario.Email, asunto, mensaje))
        {
            cliente.DeliveryMethod = smtp.DeliveryMethod;
            cliente.PickupDirectoryLocation = smtp.SpecifiedPickupDirectory.PickupDirectoryLocation;
            // Host and port are copied only when configured; otherwise the client's defaults
            // apply.
            if (!string.IsNullOrEmpty(smtp.Network.Host))
            {
                cliente.Host = smtp.Network.Host;
                cliente.Port = smtp.Network.Port;
            }
            cliente.Send(correo);
        }
    }
}
