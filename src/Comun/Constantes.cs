/*
 * Fixed Spanish user messages and mail subjects and bodies, each returned by a static method. It
 * also holds the administrador role name and the upload folder, read from the Ruta app setting.
 */
using System.Configuration;

public class Constantes
{
    public static string TraerMensajeInsercion() { return "Registro insertado correctamente"; }
    public static string TraerMensajeActualizacion() { return "Registro actualizado correctamente"; }
    public static string TraerMensajeEliminacion() { return "Registro eliminado correctamente"; }
    public static string TraerMensajeError() { return "Ocurrio un error, consulte a su administrador"; }
    public static string DenegarMensaje() { return "SGCPD - Solicitud de prestamo rechazada"; }
    public static string AtenderSubject() { return "SGCPD - Solicitud de prestamo atendida"; }
    public static string AsignarSubject() { return "SGCPD - Prestamo reasignado"; }
    public static string AsignarMensaje() { return "Se le ha reasignado un prestamo, ingrese a Aceptar Asignacion para confirmarlo."; }
    public static string AceptarSubject() { return "SGCPD - Reasignacion aceptada"; }
    public static string AceptarMensaje() { return "La reasignacion del prestamo ha sido aceptada."; }
    public static string RechazarSubject() { return "SGCPD - Reasignacion rechazada"; }
    public static string RechazarMensaje() { return "La reasignacion del prestamo ha sido rechazada."; }
    public static string RolAdministrador() { return "administrador"; }
    /// <summary>
    /// The setting is read on every call. Adjuntos appends the file name with no separator, so the
    /// value must end with a path separator.
    /// </summary>
    public static string Ruta() { return ConfigurationManager.AppSettings["Ruta"]; }
}
