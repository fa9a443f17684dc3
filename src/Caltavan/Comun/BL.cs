/*
 * Read-only catalog queries, each one fixed SQL on SIA_DB that Db.Lista or Db.Uno turns into
 * entities.
 */
using System.Collections.Generic;
using Caltavan.Comun.BE;

namespace Caltavan.Comun.BL
{
    public class UsuariosBL
    {
        public List<Usuarios> ListarUsuarios()
        {
            return Db.Lista<Usuarios>("select * from usuarios order by nombre");
        }
    }

    public class AreasBL
    {
        public List<Areas> ListarAreas()
        {
            return Db.Lista<Areas>("select * from areas order by descripcion");
        }

        public Areas TraerAreas(int idArea)
        {
            // When no row has that id, this returns an empty Areas (IdArea 0, Descripcion null),
            // not null.
            return Db.Uno<Areas>("select * from areas where idarea = @p0", idArea);
        }
    }

    public class GerenciaBL
    {
        public List<Gerencia> ListarGerencia()
        {
            return Db.Lista<Gerencia>("select * from gerencia order by idgerencia");
        }
    }

    public class ParametrosBL
    {
        public List<Parametros> ListarParametrosxTipo(string tipo)
        {
            // The tipo value is sent as parameter @p0, so it is never joined into the SQL text.
            return Db.Lista<Parametros>("select * from parametros where tipo = @p0 order by valor", tipo);
        }
    }
}
