/*
 * Data access for the archive's request, loan and assignment workflow: each class wraps one table
 * or lookup list and passes SQL text plus values to Db, where the nth trailing value binds to
 * @p{n} wherever that name appears in the text. Writes go through Db.Ejecutar, single rows through
 * Db.Uno, typed lists through Db.Lista and grid sources through Db.Tabla. Grid aliases are
 * double-quoted so PostgreSQL keeps their mixed case. Optional filters are tested inside the SQL,
 * so most query text stays fixed. RevisarDocSTD chains a code lookup with
 * InsertarDocumentosArchivo.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Caltavan.Comun.BL;
using Caltavan.SGCPD.BE;

namespace Caltavan.SGCPD.BL
{
    public class SolicitudBL
    {
        /// <summary>
        /// idsolicitud and motivorechazo are not in the column list, so the database supplies the
        /// key and the reason is written only by ActualizarSolicitud.
        /// </summary>
        public void InsertarSolicitud(Solicitud obj)
        {
            Db.Ejecutar("insert into solicitud (idusuario, usuario, idtramite, descripcion, fecha, estado, archivoadjunto, idarchivo, idgerencia, codigodocumento, ubicacionfisica, numero) " +
                "values (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8, @p9, @p10, @p11)",
                obj.IdUsuario, obj.Usuario, obj.IdTramite, obj.Descripcion, obj.Fecha, obj.Estado, obj.ArchivoAdjunto, obj.IdArchivo, obj.IdGerencia, obj.codigoDocumento, obj.ubicacionFisica, obj.Numero);
        }

        public void ActualizarSolicitud(Solicitud obj)
        {
            Db.Ejecutar("update solicitud set estado = @p1, codigodocumento = @p2, motivorechazo = @p3 where idsolicitud = @p0",
                obj.IdSolicitud, obj.Estado, obj.codigoDocumento, obj.MotivoRechazo);
        }

        public Solicitud TraerSolicitud(int idSolicitud)
        {
            return Db.Uno<Solicitud>("select * from solicitud where idsolicitud = @p0", idSolicitud);
        }

        /// <summary>The requests in that estado, of that user and archive (0: any).</summary>
        public DataSet ListarSolicitudParaAtender(int estado, int idUsuario, int idArchivo)
        {
            DataSet ds = new DataSet();
            // The inner join on usuarios drops requests whose user row is missing, while the left
            // joins keep requests with no archive or gerencia and return null names. Example:
            // estado 1, idUsuario 0 and idArchivo 1 give every user's requests in state 1 for
            // archive 1, newest id first.
            ds.Tables.Add(Db.Tabla(
                "select s.idsolicitud as \"IdSolicitud\", to_char(s.fecha, 'DD/MM/YYYY') as \"Fecha\", u.nombre as \"Solicitante\", s.idtramite as \"IdTramite\", " +
                "s.descripcion as \"Descripcion\", s.archivoadjunto as \"ArchivoAdjunto\", s.codigodocumento as \"CodigoDocumento\", s.ubicacionfisica as \"UbicacionFisica\", " +
                "a.descripcion as \"Archivo\", g.descripcion as \"Gerencia\", s.idusuario as \"IdUsuario\" " +
                "from solicitud s join usuarios u on u.idusuario = s.idusuario left join maearchivo a on a.idarchivo = s.idarchivo left join gerencia g on g.idgerencia = s.idgerencia " +
                "where s.estado = @p0 and (@p1 = 0 or s.idusuario = @p1) and (@p2 = 0 or s.idarchivo = @p2) order by s.idsolicitud desc",
                estado, idUsuario, idArchivo));
            return ds;
        }

        /// <summary>The archive's documents of that gerencia and tipo, of that cartera (0: any), whose debtor (the description, names first) starts with the letter ('%': any) and contains the text.</summary>
        public DataTable BuscarExpedientesGLC(int idGerencia, int idTipoDocumento, int idCartera, string deudor, string letra)
        {
            // letra binds as @p3 and deudor as @p4, the reverse of the parameter order. Both go
            // through ilike, so case is ignored and any % or _ acts as a wildcard; an empty deudor
            // leaves '%%', which matches everything. idTipoDocumento has no 0 shortcut. Nombres is
            // the part of the description before the first ' - ', so 'A B - 9' gives 'A B'.
            return Db.Tabla(
                "select d.iddocumento as \"IdDocumento\", d.descripcion as \"Descripcion\", d.anho as \"Anho\", c.descripcion as \"Cartera\", split_part(d.descripcion, ' - ', 1) as \"Nombres\", " +
                "e.descripcion as \"Estado\", d.idtramite as \"IdTramite\", d.codigodocumento as \"CodigoDocumento\", d.ubicacionfisica as \"UbicacionFisica\" " +
                "from documentosarchivo d left join parametros c on c.tipo = 'Cartera' and c.valor = cast(d.idcartera as varchar) " +
                "left join parametros e on e.tipo = 'EstadoArchivo' and e.valor = cast(d.estado as varchar) " +
                "where (@p0 = 0 or d.idgerencia = @p0) and d.idtipodocumento = @p1 and (@p2 = 0 or d.idcartera = @p2) " +
                "and d.descripcion ilike @p3 || '%' and d.descripcion ilike '%' || @p4 || '%' order by d.descripcion",
                idGerencia, idTipoDocumento, idCartera, letra, deudor);
        }
    }

    public class PrestamoBL
    {
        /// <summary>
        /// Shared select for the typed loan methods. It ends in a space so a where or order clause
        /// can be appended. item counts the loan's asignaciones whose estado is '1'.
        /// </summary>
        private const string Consulta =
            "select p.*, d.idarchivo, d.codigodocumento, d.descripcion as documento, u.nombre as usuario, " +
            "(select count(*) from asignacion a where a.idprestamo = p.idprestamo and a.estado = '1') as item " +
            "from prestamo p join documentosarchivo d on d.iddocumento = p.iddocumento join usuarios u on u.idusuario = p.idusuario ";

        public void InsertarPrestamo(Prestamo obj)
        {
            Db.Ejecutar("insert into prestamo (iddocumento, idsolicitud, idusuario, fecha, estado, observaciones) values (@p0, @p1, @p2, @p3, @p4, @p5)",
                obj.IdDocumento, obj.IdSolicitud, obj.IdUsuario, obj.Fecha, obj.Estado, obj.Observaciones);
        }

        public void ActualizarPrestamo(Prestamo obj)
        {
            // Only the holder, state and observations change; the document, request and date keep
            // their inserted values.
            Db.Ejecutar("update prestamo set idusuario = @p1, estado = @p2, observaciones = @p3 where idprestamo = @p0",
                obj.IdPrestamo, obj.IdUsuario, obj.Estado, obj.Observaciones);
        }

        public Prestamo TraerPrestamo(int idPrestamo)
        {
            return Db.Uno<Prestamo>(Consulta + "where p.idprestamo = @p0", idPrestamo);
        }

        public List<Prestamo> ListarPrestamo()
        {
            return Db.Lista<Prestamo>(Consulta + "order by p.idprestamo desc");
        }

        /// <summary>The requester's view: loans in state 1 or 3 matching the filters (estado aside).</summary>
        public DataTable ListarPrestamosxCerrar(PrestamoBusqueda obj)
        {
            return ListarPrestamos(obj, "p.estado in (1, 3)");
        }

        /// <summary>The archive's view: the same filters plus the estado when it is not 0.</summary>
        public DataTable ListarPrestamosxCerrar2(PrestamoBusqueda obj)
        {
            // @p5 is the IdEstado value that ListarPrestamos always binds sixth; 0 lets every
            // state through.
            return ListarPrestamos(obj, "(@p5 = 0 or p.estado = @p5)");
        }

        private DataTable ListarPrestamos(PrestamoBusqueda obj, string estado)
        {
            return Db.Tabla(
                "select p.idprestamo as \"IdPrestamo\", d.codigodocumento as \"CodigoDocumento\", d.descripcion as \"Documento\", u.nombre as \"Usuario\", " +
                "e.descripcion as \"Estado\", p.iddocumento as \"IdDocumento\", to_char(p.fecha, 'DD/MM/YYYY') as \"Fecha\", p.observaciones as \"Observaciones\" " +
                "from prestamo p join documentosarchivo d on d.iddocumento = p.iddocumento join usuarios u on u.idusuario = p.idusuario " +
                "left join areas ar on ar.idarea = u.idarea left join parametros e on e.tipo = 'EstadoDevolucion' and e.valor = cast(p.estado as varchar) " +
                "where (@p0 = '' or d.codigodocumento = @p0) and (@p1 = 0 or d.idarchivo = @p1) and (@p2 = 0 or p.idusuario = @p2) " +
                "and (@p3 = 0 or u.idarea = @p3) and (@p4 = 0 or ar.idgerencia = @p4) and " + estado + " order by p.idprestamo desc",
                obj.CodigoDocumento ?? string.Empty, obj.IdArchivo, obj.IdUsuario, obj.IdArea, obj.IdGerencia, obj.IdEstado);
        }
    }

    public class DocumentosArchivoBL
    {
        /// <summary>
        /// Adds iddocumentotemp a second time under the name iddocumento_temp, which is the
        /// spelling of the IdDocumento_Temp property.
        /// </summary>
        private const string Consulta = "select *, iddocumentotemp as iddocumento_temp from documentosarchivo ";

        public List<DocumentosArchivo> ListarDocumentosArchivo()
        {
            return Db.Lista<DocumentosArchivo>(Consulta + "order by iddocumento");
        }

        public DocumentosArchivo TraerDocumentosArchivo(int idDocumento)
        {
            return Db.Uno<DocumentosArchivo>(Consulta + "where iddocumento = @p0", idDocumento);
        }

        /// <summary>The document of that code, or an empty one (IdArchivo 0).</summary>
        public DocumentosArchivo TraerDocumentosArchivoxNumero(string codigoDocumento)
        {
            // codigoDocumento must not be null, because Trim runs before the query. Only the
            // argument is trimmed, so the stored code must match it exactly.
            return Db.Uno<DocumentosArchivo>(Consulta + "where codigodocumento = @p0", codigoDocumento.Trim());
        }

        public void InsertarDocumentosArchivo(DocumentosArchivo obj)
        {
            // @p0 (IdDocumento) is supplied but not used here. The key is the current maximum plus
            // one, or 1 on an empty table; for example, with a max of 41 the row gets 42. The
            // advisory lock on the table's oid is taken before max is read, so inserts through
            // this method take turns.
            Db.Ejecutar("select pg_advisory_xact_lock('documentosarchivo'::regclass::oid::bigint); insert into documentosarchivo (iddocumento, idarchivo, idgerencia, idempresa, idtramite, descripcion, numero, estado, idtipodocumento, idtipoproceso, anho, iddocumentotemp, codigodocumento, fecha, idcartera, ubicacionfisica) " +
                "values ((select coalesce(max(iddocumento), 0) + 1 from documentosarchivo), @p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8, @p9, @p10, @p11, @p12, @p13, @p14, @p15)",
                Valores(obj));
        }

        public void ActualizarDocumentosArchivo(DocumentosArchivo obj)
        {
            // This uses the same array as the insert, so here @p0 selects the row, and every
            // listed column is overwritten.
            Db.Ejecutar("update documentosarchivo set idarchivo = @p1, idgerencia = @p2, idempresa = @p3, idtramite = @p4, descripcion = @p5, numero = @p6, estado = @p7, " +
                "idtipodocumento = @p8, idtipoproceso = @p9, anho = @p10, iddocumentotemp = @p11, codigodocumento = @p12, fecha = @p13, idcartera = @p14, ubicacionfisica = @p15 where iddocumento = @p0",
                Valores(obj));
        }

        /// <summary>The STD document enters the archive (code = the tramite id, available, central archive) unless it is there already.</summary>
        public void RevisarDocSTD(int idTramite, string asunto, string numero, DateTime fecha)
        {
            // Relies on the lookup returning an object rather than null. If a document already
            // uses the tramite id as its code, the method returns without writing.
            if (TraerDocumentosArchivoxNumero(idTramite.ToString()).IdArchivo != 0) return;
            DocumentosArchivo obj = new DocumentosArchivo();
            obj.IdArchivo = 1;
            obj.IdTramite = idTramite;
            obj.Descripcion = asunto;
            obj.Numero = numero;
            obj.Estado = 1;
            obj.Anho = fecha.Year.ToString();
            // A fresh Guid fills iddocumentotemp. ListarDocumentoAdjunto_Temp looks attachments up
            // by a Guid of this kind.
            obj.IdDocumento_Temp = Guid.NewGuid();
            obj.CodigoDocumento = idTramite.ToString();
            obj.Fecha = fecha;
            obj.UbicacionFisica = string.Empty;
            InsertarDocumentosArchivo(obj);
        }

        private object[] Valores(DocumentosArchivo obj)
        {
            // Index n binds to @pn in both the insert and the update, so this order must match
            // both column lists.
            return new object[] { obj.IdDocumento, obj.IdArchivo, obj.IdGerencia, obj.IdEmpresa, obj.IdTramite, obj.Descripcion, obj.Numero, obj.Estado,
                obj.IdTIpoDocumento, obj.IdTipoProceso, obj.Anho, obj.IdDocumento_Temp, obj.CodigoDocumento, obj.Fecha, obj.IdCartera, obj.UbicacionFisica };
        }
    }

    public class AsignacionBL
    {
        public List<Asignacion> ListarAsignacion()
        {
            return Db.Lista<Asignacion>("select * from asignacion order by idasignacion");
        }

        /// <summary>That user's pending asignaciones whose document matches the LIKE pattern.</summary>
        public DataTable ListarAsignacion(int idUsuario, string palabra)
        {
            // palabra reaches ilike unchanged, so the caller supplies the wildcards. '%acta%'
            // matches any description containing acta in any case, while an empty string matches
            // only empty descriptions.
            return Db.Tabla(
                "select a.idasignacion as \"IdAsignacion\", a.idprestamo as \"IdPrestamo\", a.idusuarioorigen as \"IdUsuarioOrigen\", d.codigodocumento as \"CodigoDocumento\", " +
                "d.descripcion as \"Documento\", o.nombre as \"UsuarioOrigen\", a.comentario as \"Comentario\", to_char(a.fecha, 'DD/MM/YYYY') as \"Fecha\" " +
                "from asignacion a join prestamo p on p.idprestamo = a.idprestamo join documentosarchivo d on d.iddocumento = p.iddocumento " +
                "join usuarios o on o.idusuario = a.idusuarioorigen where a.estado = '1' and a.idusuario = @p0 and d.descripcion ilike @p1 order by a.idasignacion desc",
                idUsuario, palabra);
        }

        public Asignacion TraerAsignacion(int idAsignacion)
        {
            return Db.Uno<Asignacion>("select * from asignacion where idasignacion = @p0", idAsignacion);
        }

        public void InsertarAsignacion(Asignacion obj)
        {
            // Estado must be '1' for the row to appear in ListarAsignacion(int, string).
            Db.Ejecutar("insert into asignacion (idprestamo, idusuario, idusuarioorigen, estado, fecha, comentario) values (@p0, @p1, @p2, @p3, @p4, @p5)",
                obj.IdPrestamo, obj.IdUsuario, obj.IdUsuarioOrigen, obj.Estado, obj.Fecha, obj.Comentario);
        }

        public void ActualizarAsignacion(Asignacion obj)
        {
            Db.Ejecutar("update asignacion set estado = @p1 where idasignacion = @p0", obj.IdAsignacion, obj.Estado);
        }
    }

    public class MaeArchivoBL
    {
        public List<MaeArchivo> ListarMaeArchivo()
        {
            return Db.Lista<MaeArchivo>("select * from maearchivo order by idarchivo");
        }
    }

    public class TipoDocumentoBL
    {
        public List<TipoDocumento> ListarTipoDocumento()
        {
            return Db.Lista<TipoDocumento>("select * from tipodocumento order by descripcion");
        }
    }

    public class TipoProcesoBL
    {
        public List<TipoProceso> ListarTipoProceso()
        {
            return Db.Lista<TipoProceso>("select * from tipoproceso order by descripcion");
        }
    }

    public class DocumentoAdjunto_TempBL
    {
        public void InsertarDocumentoAdjunto_Temp(DocumentoAdjunto_Temp obj)
        {
            // With no column list, the values follow the table's column order. The fifth slot
            // holds the computed iddocumentoadjunto: max plus one, under the same kind of lock as
            // InsertarDocumentosArchivo.
            Db.Ejecutar("select pg_advisory_xact_lock('documentoadjunto_temp'::regclass::oid::bigint); insert into documentoadjunto_temp values (@p0, @p1, @p2, @p3, (select coalesce(max(iddocumentoadjunto), 0) + 1 from documentoadjunto_temp), @p4)",
                obj.IdDocumento_Temp, obj.Ruta, obj.NombreArchivo, obj.NombreInterno, obj.IdDocumento);
        }

        public List<DocumentoAdjunto_Temp> ListarDocumentoAdjunto_Temp(Guid idDocumento_Temp)
        {
            return Db.Lista<DocumentoAdjunto_Temp>("select * from documentoadjunto_temp where iddocumento_temp = @p0 order by iddocumentoadjunto", idDocumento_Temp);
        }

        public DocumentoAdjunto_Temp TraerDocumentoAdjunto_Temp(int idDocumentoAdjunto)
        {
            return Db.Uno<DocumentoAdjunto_Temp>("select * from documentoadjunto_temp where iddocumentoadjunto = @p0", idDocumentoAdjunto);
        }

        public void EliminarDocumentoAdjunto_Temp(int idDocumentoAdjunto)
        {
            // Deletes by attachment id alone, whatever Guid group the row belongs to.
            Db.Ejecutar("delete from documentoadjunto_temp where iddocumentoadjunto = @p0", idDocumentoAdjunto);
        }
    }
}
