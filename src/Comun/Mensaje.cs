/*
 * Shows alert boxes in the browser by registering startup scripts on the page, optionally followed
 * by a redirect. Texts are escaped for JavaScript, so a quote cannot end the string. Each script
 * gets a new GUID key, so several messages on one request all register. The NoAnthem variants
 * behave the same as the plain ones.
 */
using System;
using System.Web;
using System.Web.UI;

public class Mensaje
{
    public static void MessageBox(string mensaje, Page pagina)
    {
        Script(pagina, "alert('" + HttpUtility.JavaScriptStringEncode(mensaje) + "');");
    }

    public static void MessageBoxRedirect(string mensaje, Page pagina, string url)
    {
        Script(pagina, "alert('" + HttpUtility.JavaScriptStringEncode(mensaje) + "');window.location.href='" + HttpUtility.JavaScriptStringEncode(url) + "';");
    }

    public static void MessageBoxNoAnthem(string mensaje, Page pagina)
    {
        MessageBox(mensaje, pagina);
    }

    public static void MessageBoxRedirectNoAnthem(string mensaje, Page pagina, string url)
    {
        MessageBoxRedirect(mensaje, pagina, url);
    }

    private static void Script(Page pagina, string script)
    {
        pagina.ClientScript.RegisterStartupScript(typeof(Mensaje), Guid.NewGuid().ToString(), script, true);
    }
}
