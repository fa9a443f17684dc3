/*
 * Plain catalog entities that Db.Lista fills by matching property names to columns, plus the names
 * of parameter types. Usuarios is Serializable, so it can be held in session state, where the
 * master page reads it.
 */
using System;

namespace Caltavan.Comun.BE
{
    [Serializable]
    public class Usuarios
    {
        public int IdUsuario { get; set; }
        public string Usuario { get; set; }
        public string Nombre { get; set; }
        public string Email { get; set; }
        public string Rol { get; set; }
        public int IdArea { get; set; }
        public int IdArchivo { get; set; }
    }

    public class Areas
    {
        public int IdArea { get; set; }
        public string Descripcion { get; set; }
        public int IdGerencia { get; set; }
    }

    public class Gerencia
    {
        public int IdGerencia { get; set; }
        public string Descripcion { get; set; }
    }

    public class Parametros
    {
        public string Tipo { get; set; }
        public string Valor { get; set; }
        public string Descripcion { get; set; }
    }

    public enum TipoParametro
    {
        EstadoDevolucion,
        EstadoArchivo,
        ESTADO
    }
}
