/*
 * Runs SQL Server stored procedures through Dapper for user login, password changes, profile
 * permissions and the module, submodule and view hierarchy, plus an error log. Each method takes
 * the connection string from its caller and builds a DynamicParameters set whose names must match
 * the procedure's parameters. It then opens a fresh connection in a using block and maps the
 * returned rows to a model. The class holds no state, so its methods can be called in any order.
 * Only CambiarPassword and GuardarBitacoraErrores catch exceptions; every other method lets
 * database errors reach its caller.
 */
using Dapper;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using Total.Models;
using Total.Models.Common;

namespace Total.Data
{
    public class SeguridadRepository
    {
        public Datos_usuario Login(string connectionString, string Usuario, string Password)
        {
            // The new object is always overwritten below, so when the procedure returns no row
            // FirstOrDefault makes the result null, not an empty Datos_usuario; callers must
            // null-check to detect a failed login.
            var resultado = new Datos_usuario();
            var parametros = new DynamicParameters();
            parametros.Add("@Usuario", Usuario, DbType.String);
            parametros.Add("@Password", Password, DbType.String);

            // Dapper opens the closed connection for the query and the using block disposes it, so
            // no connection outlives the call.
            using (SqlConnection db = new SqlConnection(connectionString))
            {
                resultado = db
                    .Query<Datos_usuario>("sp_usuario_login", parametros, commandType: CommandType.StoredProcedure).FirstOrDefault();
            }
            return resultado;
        }
        public bool CambiarPassword(string connectionString, int Id, string Password)
        {
            // False covers three cases alike: the procedure returned false, it returned no row, or
            // an exception was thrown; callers cannot tell them apart.
            var resultado = false;
            try
            {
                var parametros = new DynamicParameters();
                parametros.Add("@IdUsuario", Id, DbType.String);
                parametros.Add("@Password", Password, DbType.String);

                using (SqlConnection db = new SqlConnection(connectionString))
                {
                    resultado = db
                        .Query<bool>("sp_cambiar_password", parametros, commandType: CommandType.StoredProcedure).FirstOrDefault();
                }
            }
            catch (Exception)
            {
                resultado = false;
            }    
            return resultado;
        }
        public List<MenuPermisos> GetMenuPermisos(string connectionString, int? IdPerfil, bool Permisos, bool NuevoPerfil = false)
        {
            // The assignment below always replaces this list; ToList yields an empty list, never
            // null, when the procedure returns no rows.
            var respuesta = new List<MenuPermisos>();
            var parametros = new DynamicParameters();
            // A null IdPerfil is sent as a database NULL rather than being left out, so the
            // procedure always receives all three parameters.
            parametros.Add("@IdPerfil", IdPerfil, DbType.Int32);
            parametros.Add("@Permisos", Permisos, DbType.Boolean);
            parametros.Add("@NuevoPerfil", NuevoPerfil, DbType.Boolean);

            using (SqlConnection db = new SqlConnection(connectionString))
            {
                respuesta = db
                    .Query<MenuPermisos>("sp_menu_permisos", parametros, commandType: CommandType.StoredProcedure).ToList();
            }
            return respuesta;
        }
        /// <summary>
        /// Takes the same nine inputs as SetPerfil but calls a different procedure and maps its
        /// first row to RespuestaProcedimiento; a missing row gives null.
        /// </summary>
        public RespuestaProcedimiento SetPermisos(string connectionString, int IdPerfil, string NombrePerfil, bool SuperUser, bool AdminUser, bool PermiteConsultarUnaEstacion, bool PermiteConsultarMultiplesEstaciones, bool PermiteConsultarTodasEstaciones, string XMLPermisos)
        {
            var resultado = new RespuestaProcedimiento();
            var parametros = new DynamicParameters();
            parametros.Add("@IdPerfil", IdPerfil, DbType.Int32);
            parametros.Add("@NombrePerfil", NombrePerfil, DbType.String);
            parametros.Add("@SuperUser", SuperUser, DbType.Boolean);
            parametros.Add("@AdminUser", AdminUser, DbType.Boolean);
            parametros.Add("@PermiteConsultarUnaEstacion", PermiteConsultarUnaEstacion, DbType.Boolean);
            parametros.Add("@PermiteConsultarMultiplesEstaciones", PermiteConsultarMultiplesEstaciones, DbType.Boolean);
            parametros.Add("@PermiteConsultarTodasEstaciones", PermiteConsultarTodasEstaciones, DbType.Boolean);
            // Passed as DbType.Xml, so SQL Server must parse the string as XML and rejects it if
            // it is not well formed.
            parametros.Add("@XMLPermisos", XMLPermisos, DbType.Xml);

            using (SqlConnection db = new SqlConnection(connectionString))
            {
                resultado = db
                    .Query<RespuestaProcedimiento>("sp_actualizar_menu_permisos", parametros, commandType: CommandType.StoredProcedure).FirstOrDefault();
            }
            return resultado;
        }
        /// <summary>
        /// Sends the same parameter set as SetPermisos to sp_guardar_perfil, and the first returned
        /// row is read as RespuestaPerfil, or null if there is none.
        /// </summary>
        public RespuestaPerfil SetPerfil(string connectionString, int IdPerfil, string NombrePerfil, bool SuperUser, bool AdminUser, bool PermiteConsultarUnaEstacion, bool PermiteConsultarMultiplesEstaciones, bool PermiteConsultarTodasEstaciones, string XMLPermisos)
        {
            var resultado = new RespuestaPerfil();
            var parametros = new DynamicParameters();
            parametros.Add("@IdPerfil", IdPerfil, DbType.Int32);
            parametros.Add("@NombrePerfil", NombrePerfil, DbType.String);
            parametros.Add("@SuperUser", SuperUser, DbType.Boolean);
            parametros.Add("@AdminUser", AdminUser, DbType.Boolean);
            parametros.Add("@PermiteConsultarUnaEstacion", PermiteConsultarUnaEstacion, DbType.Boolean);
            parametros.Add("@PermiteConsultarMultiplesEstaciones", PermiteConsultarMultiplesEstaciones, DbType.Boolean);
            parametros.Add("@PermiteConsultarTodasEstaciones", PermiteConsultarTodasEstaciones, DbType.Boolean);
            parametros.Add("@XMLPermisos", XMLPermisos, DbType.Xml);

            using (SqlConnection db = new SqlConnection(connectionString))
            {
                resultado = db
                    .Query<RespuestaPerfil>("sp_guardar_perfil", parametros, commandType: CommandType.StoredProcedure).FirstOrDefault();
            }
            return resultado;
        }
        /// <summary>
        /// IdModulo is optional; when omitted it reaches the procedure as NULL, and any narrowing
        /// of the result by module is left entirely to the procedure.
        /// </summary>
        public List<Modulo> GetModulos(string connectionString, int IdPerfil, int? IdModulo = null)
        {
            var resultado = new List<Modulo>();
            var parametros = new DynamicParameters();
            parametros.Add("@IdPerfil", IdPerfil, DbType.Int32);
            parametros.Add("@IdModulo", IdModulo, DbType.Int32);

            using (SqlConnection db = new SqlConnection(connectionString))
            {
                resultado = db
                    .Query<Modulo>("sp_consulta_modulos", parametros, commandType: CommandType.StoredProcedure).ToList();
            }
            return resultado;
        }
        public List<SubModulo> GetSubModulos(string connectionString, int IdPerfil, int? IdModulo = null, int? IdSubModulo = null)
        {
            var resultado = new List<SubModulo>();
            var parametros = new DynamicParameters();
            parametros.Add("@IdPerfil", IdPerfil, DbType.Int32);
            parametros.Add("@IdModulo", IdModulo, DbType.Int32);
            parametros.Add("@IdSubModulo", IdSubModulo, DbType.Int32);

            using (SqlConnection db = new SqlConnection(connectionString))
            {
                resultado = db
                    .Query<SubModulo>("sp_consulta_submodulos", parametros, commandType: CommandType.StoredProcedure).ToList();
            }
            return resultado;
        }
        /// <summary>
        /// Follows the same pattern as GetModulos: IdPerfil is always sent, and a null IdVista is
        /// passed through as NULL, leaving any filtering to sp_consulta_vistas.
        /// </summary>
        public List<Vista> GetVistas(string connectionString, int IdPerfil, int? IdVista = null)
        {
            var resultado = new List<Vista>();
            var parametros = new DynamicParameters();
            parametros.Add("@IdPerfil", IdPerfil, DbType.Int32);
            parametros.Add("@IdVista", IdVista, DbType.Int32);

            using (SqlConnection db = new SqlConnection(connectionString))
            {
                resultado = db
                    .Query<Vista>("sp_consulta_vistas", parametros, commandType: CommandType.StoredProcedure).ToList();
            }
            return resultado;
        }
        /// <summary>
        /// IdModulo comes last with a null default so callers can omit it; whatever the procedure
        /// does with a NULL id versus a given one happens inside sp_guardar_modulo.
        /// </summary>
        public RespuestaModulo SetModulo(string connectionString, string Nombre, int? IdModulo = null)
        {
            var resultado = new RespuestaModulo();
            var parametros = new DynamicParameters();
            parametros.Add("@IdModulo", IdModulo, DbType.Int32);
            parametros.Add("@Nombre", Nombre, DbType.String);
            
            using (SqlConnection db = new SqlConnection(connectionString))
            {
                resultado = db
                    .Query<RespuestaModulo>("sp_guardar_modulo", parametros, commandType: CommandType.StoredProcedure).FirstOrDefault();
            }
            return resultado;
        }
        /// <summary>
        /// IdModulo is required and IdSubModulo optional; all four values go to
        /// sp_guardar_submodulo, and its first row becomes the returned RespuestaSubModulo, or null
        /// when no row comes back.
        /// </summary>
        public RespuestaSubModulo SetSubModulo(string connectionString, string Nombre, int IdModulo, string RouteURL, int? IdSubModulo = null)
        {
            var resultado = new RespuestaSubModulo();
            var parametros = new DynamicParameters();
            parametros.Add("@IdSubModulo", IdSubModulo, DbType.Int32);
            parametros.Add("@Nombre", Nombre, DbType.String);
            parametros.Add("@IdModulo", IdModulo, DbType.Int32);
            parametros.Add("@RouteURL", RouteURL, DbType.String);

            using (SqlConnection db = new SqlConnection(connectionString))
            {
                resultado = db
                    .Query<RespuestaSubModulo>("sp_guardar_submodulo", parametros, commandType: CommandType.StoredProcedure).FirstOrDefault();
            }
            return resultado;
        }
        /// <summary>
        /// Both parent ids are required while IdVista is optional; the first row from
        /// sp_guardar_vista maps to RespuestaVista, or null when no row comes back.
        /// </summary>
        public RespuestaVista SetVista(string connectionString, string Nombre, int IdModulo, int IdSubModulo, string RouteURL, int? IdVista = null)
        {
            var resultado = new RespuestaVista();
            var parametros = new DynamicParameters();
            parametros.Add("@IdVista", IdVista, DbType.Int32);
            parametros.Add("@Nombre", Nombre, DbType.String);
            parametros.Add("@IdModulo", IdModulo, DbType.Int32);
            parametros.Add("@IdSubModulo", IdSubModulo, DbType.Int32);
            parametros.Add("@RouteURL", RouteURL, DbType.String);

            using (SqlConnection db = new SqlConnection(connectionString))
            {
                resultado = db
                    .Query<RespuestaVista>("sp_guardar_vista", parametros, commandType: CommandType.StoredProcedure).FirstOrDefault();
            }
            return resultado;
        }
        /// <summary>
        /// Writes one entry to the error log through sp_guardar_bitacora_errores and returns
        /// nothing, so callers cannot learn whether the entry was stored.
        /// </summary>
        public void GuardarBitacoraErrores(string connectionString, string Proceso, string MensajeError, string Excepcion, string StackTrace)
        {
            try
            {
                var parametros = new DynamicParameters();
                parametros.Add("@Proceso", Proceso, DbType.String);
                parametros.Add("@MensajeError", MensajeError, DbType.String);
                parametros.Add("@Excepcion", Excepcion, DbType.String);
                parametros.Add("@StackTrace", StackTrace, DbType.String);

                using (SqlConnection db = new SqlConnection(connectionString))
                {
                    // The untyped Query returns dynamic rows that are discarded; the call is made
                    // only for its side effect in the database.
                    db
                    .Query("sp_guardar_bitacora_errores", parametros, commandType: CommandType.StoredProcedure).FirstOrDefault();
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
