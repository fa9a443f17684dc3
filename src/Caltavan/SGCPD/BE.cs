/*
 * Plain entities for requests, loans, their search filter, archived documents, reassignments,
 * catalogs and the temporary attachments used by Adjuntos. They hold no logic. Db.Lista fills them
 * by property name, ignoring case, so renaming a property stops it from being filled.
 */
using System;

namespace Caltavan.SGCPD.BE
{
    public class Solicitud
    {
        public int IdSolicitud { get; set; }
        public int IdUsuario { get; set; }
        public string Usuario { get; set; }
        public int IdTramite { get; set; }
        public string Descripcion { get; set; }
        public DateTime Fecha { get; set; }
        public int Estado { get; set; }
        public string ArchivoAdjunto { get; set; }
        public int IdArchivo { get; set; }
        public int IdGerencia { get; set; }
        public string codigoDocumento { get; set; }
        public string ubicacionFisica { get; set; }
        public string Numero { get; set; }
        public string MotivoRechazo { get; set; }
    }

    public class Prestamo
    {
        /// <summary>
        /// These names label values of the plain int Estado. There is no member for 2, so casting 2
        /// gives a value with no name.
        /// </summary>
        public enum EstadoPrestamo { Registrado = 1, AsignadoReporte = 3, Vencido = 4, DevueltoSolicitante = 5 }

        public int IdPrestamo { get; set; }
        public int IdDocumento { get; set; }
        public int IdSolicitud { get; set; }
        public int IdUsuario { get; set; }
        public DateTime Fecha { get; set; }
        public int Estado { get; set; }
        public string Observaciones { get; set; }
        /// <summary>
        /// This is spelled IDArchivo here but IdArchivo elsewhere. The column lookup ignores case,
        /// so both read the same column.
        /// </summary>
        public int IDArchivo { get; set; }
        public string CodigoDocumento { get; set; }
        public string Documento { get; set; }
        public string Usuario { get; set; }
        public int Item { get; set; }
    }

    public class PrestamoBusqueda
    {
        public string CodigoDocumento { get; set; }
        public int IdArchivo { get; set; }
        public int IdUsuario { get; set; }
        public int IdArea { get; set; }
        public int IdGerencia { get; set; }
        public int IdEstado { get; set; }
    }

    public class DocumentosArchivo
    {
        public int IdDocumento { get; set; }
        public int IdArchivo { get; set; }
        public int IdGerencia { get; set; }
        public int IdEmpresa { get; set; }
        public int IdTramite { get; set; }
        public string Descripcion { get; set; }
        public string Numero { get; set; }
        public int Estado { get; set; }
        /// <summary>
        /// The odd capital in IdTIpoDocumento, also seen in TipoProceso, still matches its column,
        /// because the mapping ignores case.
        /// </summary>
        public int IdTIpoDocumento { get; set; }
        public int IdTipoProceso { get; set; }
        public string Anho { get; set; }
        /// <summary>
        /// The database holds this as text, and Db.Lista parses it into a Guid.
        /// </summary>
        public Guid IdDocumento_Temp { get; set; }
        public string CodigoDocumento { get; set; }
        public DateTime Fecha { get; set; }
        public int IdCartera { get; set; }
        public string UbicacionFisica { get; set; }
    }

    public class Asignacion
    {
        public int IdAsignacion { get; set; }
        public int IdPrestamo { get; set; }
        public int IdUsuario { get; set; }
        public int IdUsuarioOrigen { get; set; }
        /// <summary>
        /// Unlike the int Estado fields of the other entities, this Estado is text.
        /// </summary>
        public string Estado { get; set; }
        public DateTime Fecha { get; set; }
        public string Comentario { get; set; }
    }

    public class MaeArchivo
    {
        public int IdArchivo { get; set; }
        public string Descripcion { get; set; }
        public int IdGerencia { get; set; }
    }

    public class TipoDocumento
    {
        public int IdTipoDocumento { get; set; }
        public string Descripcion { get; set; }
        public int IdGerencia { get; set; }
    }

    public class TipoProceso
    {
        public int IdTIpoProceso { get; set; }
        public string Descripcion { get; set; }
    }

    public class DocumentoAdjunto_Temp
    {
        public Guid IdDocumento_Temp { get; set; }
        /// <summary>
        /// This is the full disk path that Adjuntos builds from the Ruta setting plus
        /// NombreInterno, and the download reads the file from it.
        /// </summary>
        public string Ruta { get; set; }
        /// <summary>
        /// This is the user's original file name, which the download offers as the attachment name.
        /// </summary>
        public string NombreArchivo { get; set; }
        public string NombreInterno { get; set; }
        public int IdDocumentoAdjunto { get; set; }
        public int IdDocumento { get; set; }
    }
}
