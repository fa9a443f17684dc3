/*
 * A thin Npgsql helper. Each call opens its own connection from web.config, builds a command whose
 * values bind to @p0, @p1 and so on, runs it, and closes the connection when the using block ends.
 * Tabla, TablaDe, Escalar and Ejecutar give back the raw table, the scalar or the affected-row
 * count, while Lista maps rows onto entities and Uno keeps the first.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Reflection;
using Npgsql;

namespace Caltavan.Comun.BL
{
    /// <summary>Runs the BL classes' SQL on a connection string of web.config (SIA_DB unless named); the values go in as @p0, @p1...</summary>
    internal static class Db
    {
        public static DataTable Tabla(string sql, params object[] valores)
        {
            return TablaDe("SIA_DB", sql, valores);
        }

        public static DataTable TablaDe(string conexion, string sql, params object[] valores)
        {
            using (NpgsqlConnection cn = Conexion(conexion))
            {
                DataTable dt = new DataTable();
                new NpgsqlDataAdapter(Comando(cn, sql, valores)).Fill(dt);
                return dt;
            }
        }

        public static object Escalar(string conexion, string sql, params object[] valores)
        {
            using (NpgsqlConnection cn = Conexion(conexion))
            {
                return Comando(cn, sql, valores).ExecuteScalar();
            }
        }

        public static int Ejecutar(string sql, params object[] valores)
        {
            using (NpgsqlConnection cn = Conexion("SIA_DB"))
            {
                return Comando(cn, sql, valores).ExecuteNonQuery();
            }
        }

        /// <summary>One entity a row: each property takes the column of its name, case aside.</summary>
        public static List<T> Lista<T>(string sql, params object[] valores) where T : new()
        {
            List<T> lista = new List<T>();
            foreach (DataRow fila in Tabla(sql, valores).Rows)
            {
                T obj = new T();
                foreach (PropertyInfo p in typeof(T).GetProperties())
                {
                    // A property with no matching column, or whose value is NULL, keeps its
                    // default; an int property, for example, stays 0.
                    if (!fila.Table.Columns.Contains(p.Name) || fila[p.Name] == DBNull.Value) continue;
                    object valor = fila[p.Name];
                    // A Guid is parsed from the column's text because Convert.ChangeType cannot
                    // produce one. Any other type goes through ChangeType, so a value that cannot
                    // be converted throws.
                    p.SetValue(obj, p.PropertyType == typeof(Guid) ? new Guid(valor.ToString()) : Convert.ChangeType(valor, p.PropertyType));
                }
                lista.Add(obj);
            }
            return lista;
        }

        /// <summary>The first entity of the query, or an empty one when there is none.</summary>
        public static T Uno<T>(string sql, params object[] valores) where T : new()
        {
            List<T> lista = Lista<T>(sql, valores);
            return lista.Count > 0 ? lista[0] : new T();
        }

        private static NpgsqlConnection Conexion(string nombre)
        {
            // A name missing from web.config makes the ConnectionStrings indexer return null, and
            // reading ConnectionString from it then throws NullReferenceException.
            NpgsqlConnection cn = new NpgsqlConnection(ConfigurationManager.ConnectionStrings[nombre].ConnectionString);
            cn.Open();
            return cn;
        }

        private static NpgsqlCommand Comando(NpgsqlConnection cn, string sql, object[] valores)
        {
            NpgsqlCommand cmd = new NpgsqlCommand(sql, cn);
            for (int i = 0; i < valores.Length; i++)
            {
                // A Guid is sent as its hyphenated text and null as DBNull, so SQL sees NULL. The
                // index fixes the name: the third value binds to @p2.
                object valor = valores[i] is Guid ? valores[i].ToString() : valores[i];
                cmd.Parameters.AddWithValue("p" + i, valor ?? DBNull.Value);
            }
            return cmd;
        }
    }
}
