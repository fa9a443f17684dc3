/*
 * Searches and lists documents of the STD database, sending each query through Db.TablaDe or
 * Db.Escalar on STD_DB. NumReg, ListarBusqueda and ListarBusqueda2 share the Filtro clause and
 * pass the same eleven values in the same order as @p0 to @p10. NumReg therefore counts exactly
 * the rows that ListarBusqueda pages through.
 */
using System;
using System.Data;
using Caltavan.Comun.BL;

namespace Caltavan.SGCPD.BL
{
    /// <summary>Reads the STD (the document-tracking system) on STD_DB. Empty text and 0 mean no filter; the dates are SQL fragments.</summary>
    public class TramiteBL
    {
        /// <summary>
        /// The aliases are quoted so that PostgreSQL keeps their case, since callers look the
        /// DataTable columns up by these names. The idtramite column comes out as
        /// CodigoDocumentoInterno, and the entry date as DD/MM/YYYY text.
        /// </summary>
        private const string Columnas =
            "select d.idtramite as \"CodigoDocumentoInterno\", to_char(d.fechaingreso, 'DD/MM/YYYY') as \"FechaIngreso\", d.numeroregistro as \"NumeroRegistro\", " +
            "d.idarea as \"IdArea\", d.idusuario as \"IdUsuario\", d.asunto as \"Asunto\", d.documentoexterno as \"DocumentoExterno\", d.documentointerno as \"DocumentoInterno\" ";

        public DataTable ListarAreas()
        {
            return Std("select idarea as \"Idarea\", descripcion as \"Descripcion\" from area order by descripcion");
        }

        public DataTable ListarProcesos()
        {
            return Std("select idproceso as \"IDPROCESO\", descripcion as \"DESCRIPCION\" from proceso order by descripcion");
        }

        public DataTable ListarUsuariosxProceso(int idProceso)
        {
            // An idProceso of 0 lists every user; any other value keeps only that proceso's users.
            return Std("select idusuario as \"IDUSUARIO\", descripcion as \"Descripcion\" from usuario where (@p0 = 0 or idproceso = @p0) order by descripcion", idProceso);
        }

        public DataTable ListarEstadoDocumento()
        {
            return Std("select idestado as \"IdEstado\", descripcion as \"Descripcion\" from estado order by idestado");
        }

        public DataTable ListarPrioridad()
        {
            return Std("select idprioridad as \"IdPrioridad\", descripcion as \"Descripcion\" from prioridad order by idprioridad");
        }

        public DataTable ListarTipoEmpresa()
        {
            return Std("select idtipo as \"IdTipo\", descripcion as \"Descripcion\" from tipoempresa order by idtipo");
        }

        /// <summary>The empresas of that tipo and estado ("T": any) whose DESCRIPCION or CODIGO contains the text.</summary>
        public DataTable ListarEmpresas(int idTipo, string campo, string estado, string texto)
        {
            // A campo of CODIGO searches codigo, and any other value searches descripcion. Only
            // the column is uppercased, so texto must already be in upper case: LIMA matches Lima
            // Norte, but lima matches nothing. A null texto goes as NULL and matches no row.
            return Std("select idempresa as \"IdEmpresa\", descripcion as \"Descripcion\", codigo as \"Codigo\" from empresa " +
                "where idtipo = @p0 and (@p1 = 'T' or estado = @p1) and upper(" + (campo == "CODIGO" ? "codigo" : "descripcion") + ") like '%' || @p2 || '%' order by descripcion",
                idTipo, estado, texto);
        }

        public int NumReg(int idArea, int idUsuario, int idProceso, string numeroRegistro, string docInterno, string docExterno, int idPrioridad, int idEmpresa,
            string asunto, string codigoBarras, string fechaDesde, string fechaHasta, string idEstado)
        {
            // count(*) comes back as a bigint, and Convert.ToInt32 narrows it to an int.
            return Convert.ToInt32(Db.Escalar("STD_DB", "select count(*) " + Filtro(fechaDesde, fechaHasta),
                idArea, idUsuario, idProceso, numeroRegistro, docInterno, docExterno, idPrioridad, idEmpresa, asunto, codigoBarras, idEstado));
        }

        /// <summary>The rows numbered desde..hasta of the search that NumReg counts.</summary>
        public DataTable ListarBusqueda(int idArea, int idUsuario, int idProceso, string numeroRegistro, string docInterno, string docExterno, int idPrioridad, int idEmpresa,
            string asunto, string codigoBarras, string fechaDesde, string fechaHasta, string idEstado, int desde, int hasta)
        {
            // row_number numbers the filtered rows from 1 in idtramite order, and the bounds are
            // inclusive. With pages of ten, desde 11 and hasta 20 give the second page. desde and
            // hasta bind to @p11 and @p12, after the eleven filter values.
            return Std("select * from (" + Columnas + ", row_number() over (order by d.idtramite) as fila " + Filtro(fechaDesde, fechaHasta) + ") t where fila between @p11 and @p12 order by fila",
                idArea, idUsuario, idProceso, numeroRegistro, docInterno, docExterno, idPrioridad, idEmpresa, asunto, codigoBarras, idEstado, desde, hasta);
        }

        public DataTable ListarBusqueda2(int idArea, int idUsuario, int idProceso, string numeroRegistro, string docInterno, string docExterno, int idPrioridad, int idEmpresa,
            string asunto, string codigoBarras, string fechaDesde, string fechaHasta, string idEstado)
        {
            return Std(Columnas + Filtro(fechaDesde, fechaHasta) + " order by d.idtramite",
                idArea, idUsuario, idProceso, numeroRegistro, docInterno, docExterno, idPrioridad, idEmpresa, asunto, codigoBarras, idEstado);
        }

        /// <summary>The STD documents whose id starts with the code.</summary>
        public DataTable ListarDocumentos(string codigo)
        {
            return Std("select d.codigobarras as \"CodigoBarras\", d.numeroregistro as \"NumeroRegistro\", d.idtramite as \"IdTramite\", d.asunto as \"Asunto\" " +
                "from documento d where cast(d.idtramite as varchar) like @p0 || '%' order by d.idtramite", codigo.Trim());
        }

        public DataTable ListarDescargas(string idTramite)
        {
            return Std("select iddescarga as \"IdDescarga\", idtramite as \"IdTramite\", nombrearchivo as \"NombreArchivo\", ruta as \"Ruta\" " +
                "from descarga where cast(idtramite as varchar) = @p0 order by iddescarga", idTramite);
        }

        private static string Filtro(string fechaDesde, string fechaHasta)
        {
            // Each optional test has the form (@pN = empty or 0, or column matches), so a single
            // fixed SQL text serves every mix of filters. asunto has no such switch: an empty
            // value gives like '%%', which drops rows whose asunto is NULL. An idEstado of '0'
            // means any state. A null string filter makes its test NULL and returns no rows. The
            // dates are pasted in as SQL, and the range includes fechaDesde but excludes
            // fechaHasta.
            return "from documento d where (@p0 = 0 or d.idarea = @p0) and (@p1 = 0 or d.idusuario = @p1) and (@p2 = 0 or d.idproceso = @p2) " +
                "and (@p3 = '' or d.numeroregistro = @p3) and (@p4 = '' or d.documentointerno ilike '%' || @p4 || '%') and (@p5 = '' or d.documentoexterno ilike '%' || @p5 || '%') " +
                "and (@p6 = 0 or d.idprioridad = @p6) and (@p7 = 0 or d.idempresa = @p7) and upper(d.asunto) like '%' || @p8 || '%' and (@p9 = '' or d.codigobarras = @p9) " +
                "and (@p10 = '0' or cast(d.idestado as varchar) = @p10) and d.fechaingreso >= " + fechaDesde + " and d.fechaingreso < " + fechaHasta;
        }

        private static DataTable Std(string sql, params object[] valores)
        {
            return Db.TablaDe("STD_DB", sql, valores);
        }
    }
}
