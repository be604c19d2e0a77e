/*
 * Sends eleven values to the stored procedure sp_guardar_lealtad_clientes through Dapper and wraps
 * the first row it returns in a RespuestaGenerica with a success flag and one message. Any
 * exception raised along the way is caught and turned into a failed response carrying the
 * exception text, so callers read exito instead of catching.
 */
using Dapper;
using System.Data;
using System.Data.SqlClient; 
using System.Linq;
using System;
using Total.Models;
using Total.Models.Respuestas.Common;
using Total.Models.Respuestas.RespuestasProc;
namespace Total.Data
{
    public class LealtadRepository
    {

        #region SetClientes

        /// <summary>
        /// The connection string is passed on every call, and each call creates and disposes its
        /// own connection.
        /// </summary>
        public RespuestaGenerica<LealtadResponse> SetClientes(string connectionString, int cod, string den, string dom, string col, string del, string ciu, string est, int tel, string rfc, int codext, int CodVal)
        {
            var resul = new RespuestaGenerica<LealtadResponse>();
            try
            {
                string mensaje = "";
                DynamicParameters param = new DynamicParameters();
                param.Add("@cod", cod, DbType.Int32);
                param.Add("@den", den, DbType.String);
                param.Add("@dom", dom, DbType.String);
                param.Add("@col", col, DbType.String);
                param.Add("@del", del, DbType.String);
                param.Add("@ciu", ciu, DbType.String);
                param.Add("@est", est, DbType.String);
                param.Add("@tel", tel, DbType.String);
                param.Add("@rfc", rfc, DbType.String);
                param.Add("@codext", codext, DbType.Int32);
                param.Add("@CodVal", CodVal, DbType.Int32);

                using (SqlConnection con = new SqlConnection(connectionString))
                {
                    // Only the first returned row is used. If the procedure returns no row,
                    // resultado is null, the next line throws, and the catch reports that
                    // exception's message.
                    var resultado = con.Query<LealtadResponse>("sp_guardar_lealtad_clientes", param, commandType: CommandType.StoredProcedure).FirstOrDefault();

                    resul.exito = resultado.Exitoso;
                    if (resultado.ErrorMensaje != null)
                    {
                        mensaje = resultado.ErrorMensaje;
                    }
                    // Mensaje is checked after ErrorMensaje, so it wins when both are set:
                    // ErrorMensaje "x" and Mensaje "ok" give "ok". If neither is set, mensaje
                    // stays empty.
                    if (resultado.Mensaje != null)
                    {
                        mensaje = resultado.Mensaje;

                    }
                    resul.mensaje = mensaje;
                    resul.respuesta.Add(resultado);

                }

            }
            catch (Exception ex)
            {
                // Nothing is added to respuesta on failure, because the Add call comes last in the
                // try block.
                resul.exito = false;
                resul.mensaje = ex.Message;

            }
            return resul;
        }

        #endregion
    }
}
