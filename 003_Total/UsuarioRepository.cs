/*
 * Wraps user, profile and station stored procedures in Dapper calls. Each method packs its
 * arguments into typed DynamicParameters, opens a new SqlConnection from the caller's connection
 * string, runs one procedure and maps its rows onto model objects. No state is kept between calls,
 * so the methods can be called in any order, and each connection is disposed when its using block
 * ends. List methods return every row, while single-item methods keep only the first row or null.
 */
using Dapper;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using Total.Models;

namespace Total.Data
{
    public class UsuarioRepository
    {
       
        /// <summary>
        /// Obtiene la lista de usuarios
        /// </summary>
        public List<Datos_usuario> GetUsuarios(string connectionString, int IdUsuarioLogeado, string Nombre)
        {
            // This empty list is only a placeholder, because the query result replaces it before
            // it is returned.
            List<Datos_usuario> datos_usuarios = new List<Datos_usuario>();

            var parameters = new DynamicParameters();
            parameters.Add("@IdUsuarioLogeado", IdUsuarioLogeado, System.Data.DbType.Int32);
            parameters.Add("@Nombre", Nombre, System.Data.DbType.String);

            using (var conn = new SqlConnection(connectionString))
            {
                // An empty result set gives an empty list, not null, so callers can loop over it
                // without checking.
                datos_usuarios = conn.Query<Datos_usuario>("sp_usuarios", parameters, commandType: System.Data.CommandType.StoredProcedure).ToList();
            }
            return datos_usuarios;
        }

        /// <summary>
        /// Obtiene la lista de perfiles
        /// </summary>
        public List<Perfil> GetPerfiles(string connectionString, int? IdUsuarioLogeado, int? IdPerfil)
        {
            List<Perfil> perfiles = new List<Perfil>();

            var parameters = new DynamicParameters();
            // Both ids are nullable, and Dapper sends a null value as a database NULL, so the
            // procedure receives NULL rather than zero.
            parameters.Add("@IdUsuarioLogeado", IdUsuarioLogeado, System.Data.DbType.Int32);
            parameters.Add("@IdPerfil", IdPerfil, System.Data.DbType.Int32);

            using (var conn = new SqlConnection(connectionString))
            {
                perfiles = conn.Query<Perfil>("sp_perfiles", parameters, commandType: System.Data.CommandType.StoredProcedure).ToList();
            }
            return perfiles;
        }

        /// <summary>
        /// Obtiene el usuario dependiendo del Id
        /// </summary>
        public Datos_usuario GetUsuario(string connectionString, int Id)
        {
            // This instance is overwritten by FirstOrDefault below. If Id matches no row, the
            // caller gets null, not an empty Datos_usuario.
            Datos_usuario datos_usuario = new Datos_usuario();

            var parameters = new DynamicParameters();
            parameters.Add("@IdUsuario", Id, System.Data.DbType.Int32);

            using (var conn = new SqlConnection(connectionString))
            {
                // Only the first row is kept. Any extra rows the procedure returns are ignored.
                datos_usuario = conn.Query<Datos_usuario>("sp_usuario", parameters, commandType: System.Data.CommandType.StoredProcedure).FirstOrDefault();
            }
            return datos_usuario;
        }

        /// <summary>
        /// Guarda o crea un nuevo usuario
        /// </summary>
        public Datos_usuario SetUsuario(string connectionString, Datos_usuario datos_usuario)
        {
            Datos_usuario datos_usuario_ = new Datos_usuario();

            var parameters = new DynamicParameters();
            parameters.Add("@Id", datos_usuario.Id, System.Data.DbType.Int32);
            parameters.Add("@Usuario", datos_usuario.Usuario, System.Data.DbType.String);
            parameters.Add("@Nombre", datos_usuario.Nombre, System.Data.DbType.String);
            // The @Password value comes from the PasswordText property and is sent as a Unicode
            // string.
            parameters.Add("@Password", datos_usuario.PasswordText, System.Data.DbType.String);
            parameters.Add("@Estatus", datos_usuario.Estatus, System.Data.DbType.Boolean);
            parameters.Add("@IdPerfil", datos_usuario.IdPerfil, System.Data.DbType.Int32);

            using (var conn = new SqlConnection(connectionString))
            {
                // The row that the save procedure returns is mapped back. If it returns no row,
                // null is the result.
                datos_usuario_ = conn.Query<Datos_usuario>("sp_guardar_usuario", parameters, commandType: System.Data.CommandType.StoredProcedure).FirstOrDefault();
            }

            return datos_usuario_;
        }


        /// <summary>
        /// Guarda las gasolineras del usuario
        /// </summary>
        public UsuarioEstaciones SetUsuarioEstacion(string connectionString,int IdUsuario, string XMLUsuarioEstaciones)
        {
            UsuarioEstaciones usuarioEstaciones = new UsuarioEstaciones();

            var parameters = new DynamicParameters();
            parameters.Add("@IdUsuario", IdUsuario, System.Data.DbType.Int32);
            // The caller's XML string is sent under the name @XMLGasolineras as an xml-typed
            // parameter. Text that is not well-formed XML fails when the server converts it.
            parameters.Add("@XMLGasolineras", XMLUsuarioEstaciones, System.Data.DbType.Xml);
            
            using (var conn = new SqlConnection(connectionString))
            {
                // Only the first returned row becomes the UsuarioEstaciones result. Null is
                // returned when there is none.
                usuarioEstaciones = conn.Query<UsuarioEstaciones>("sp_guardar_usuario_estacion", parameters, commandType: System.Data.CommandType.StoredProcedure).FirstOrDefault();
            }

            return usuarioEstaciones;

        }


        /// <summary>
        /// Consulta las estaciones de de un usuario
        /// </summary>
        public List<UsuarioEstacion> GetUsuarioEstacion(string connectionString, int IdUsuario)
        {
            List<UsuarioEstacion> usuarioEstaciones = new List<UsuarioEstacion>();

            var parameters = new DynamicParameters();
            parameters.Add("@IdUsuario", IdUsuario, System.Data.DbType.Int32);

            using (var conn = new SqlConnection(connectionString))
            {
                // A user with no stations yields an empty list. Each row is mapped by column name
                // onto UsuarioEstacion.
                usuarioEstaciones = conn.Query<UsuarioEstacion>("sp_consulta_usuario_estacion", parameters, commandType: System.Data.CommandType.StoredProcedure).ToList();
            }

            return usuarioEstaciones;



        }

    }
}
