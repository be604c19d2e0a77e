/*
 * Reads and updates Lectura rows through two stored procedures using Dapper. GetLecturas filters
 * sp_consulta_lecturas by CodigoEstacion, Fecha, Turno and IdTabulador and returns every row as a
 * list, letting any exception reach the caller. SetLecturas sends one Lectura's Bomba, CodIsla,
 * CodProducto, mechanical start and end readings and Campo to sp_actualizar_lectura. It reports
 * the first returned row in a RespuestaGenerica and turns any exception into a failed response.
 * The two methods share no state, and each opens and disposes its own connection.
 */
using Dapper;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;
using System.Linq;
using Total.Models;
using Total.Models.Respuestas.Common;
using Total.Models.Respuestas.RespuestasProc;

namespace Total.Data
{
    public class LecturaRepository
    {
        public List<Lectura> GetLecturas(string connectionString, Lectura data)
        {
            List<Lectura> result = new List<Lectura>();

            DynamicParameters param = new DynamicParameters();
            param.Add("@CodigoEstacion", data.CodigoEstacion, DbType.Int32);
            param.Add("@Fecha", data.Fecha, DbType.String);
            param.Add("@Turno", data.Turno, DbType.Int32);
            param.Add("@IdTabulador", data.IdTabulador, DbType.Int32);

            using (SqlConnection con = new SqlConnection(connectionString))
            {
                // ToList reads all rows before the using block disposes the connection. If no rows
                // match, the result is an empty list, not null.
                result = con.Query<Lectura>("sp_consulta_lecturas", param, commandType: CommandType.StoredProcedure).ToList();
            }

            return result;
        }

        /// <summary>
        /// Unlike GetLecturas, this method does not throw to its caller. Failures come back as
        /// exito false, with the exception message in mensaje.
        /// </summary>
        public RespuestaGenerica<LecturaResponse> SetLecturas(string connectionString, Lectura data)
        {
            var resul = new RespuestaGenerica<LecturaResponse>();
            try
            {
                string mensaje = "";
                DynamicParameters param = new DynamicParameters();
                param.Add("@CodigoEstacion", data.CodigoEstacion, DbType.Int32);
                param.Add("@Bomba", data.Bomba, DbType.Int32);
                param.Add("@Fecha", data.Fecha, DbType.String);
                param.Add("@Turno", data.Turno, DbType.Int32);
                param.Add("@CodIsla", data.CodIsla, DbType.Int32);
                param.Add("@CodProducto", data.CodProducto, DbType.Int32);
                param.Add("@LecturaInicialMecanica", data.LecturaInicialMecanica, DbType.Double);
                param.Add("@LecturaFinalMecanica", data.LecturaFinalMecanica, DbType.Double);
                param.Add("@Campo", data.Campo, DbType.Int32);

                using (SqlConnection con = new SqlConnection(connectionString))
                {
                    // If the procedure returns no row, resultado is null and the next line throws,
                    // which the catch below turns into a failed response.
                    var resultado = con.Query<LecturaResponse>("sp_actualizar_lectura", param, commandType: CommandType.StoredProcedure).FirstOrDefault();

                    resul.exito = resultado.Exitoso;
                    if (resultado.ErrorMensaje != null)
                    {
                        mensaje = resultado.ErrorMensaje;
                    }
                    // Mensaje takes precedence over ErrorMensaje when both are non-null. When both
                    // are null, mensaje stays the empty string.
                    if (resultado.Mensaje != null)
                    {
                        mensaje = resultado.Mensaje;

                    }
                    resul.mensaje = mensaje;
                    resul.respuesta.Add(resultado);

                }

            }
            catch (System.Exception ex)
            {
                // respuesta gets no row on failure, because the Add call is the last step in the
                // try block.
                resul.exito = false;
                resul.mensaje = ex.Message;

            }
            return resul;
        }
    }
}
