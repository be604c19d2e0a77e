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
            param.Add("@CodigoEstacion", data.CodigoEstacion, DbType.Int32, null, null, null, null);
            param.Add("@Fecha", data.Fecha, DbType.String, null, null, null, null);
            param.Add("@Turno", data.Turno, DbType.Int32, null, null, null, null);
            param.Add("@IdTabulador", data.IdTabulador, DbType.Int32, null, null, null, null);

            using (SqlConnection con = new SqlConnection(connectionString))
            {
                result = con.Query<Lectura>("sp_consulta_lecturas", param, commandType: CommandType.StoredProcedure).ToList();
            }

            return result;
        }

        public RespuestaGenerica<LecturaResponse> SetLecturas(string connectionString, Lectura data)
        {
            var resul = new RespuestaGenerica<LecturaResponse>();
            try
            {
                string mensaje = "";
                DynamicParameters param = new DynamicParameters();
                param.Add("@CodigoEstacion", data.CodigoEstacion, DbType.Int32, null, null, null, null);
                param.Add("@Bomba", data.Bomba, DbType.Int32, null, null, null, null);
                param.Add("@Fecha", data.Fecha, DbType.String, null, null, null, null);
                param.Add("@Turno", data.Turno, DbType.Int32, null, null, null, null);
                param.Add("@CodIsla", data.CodIsla, DbType.Int32, null, null, null, null);
                param.Add("@CodProducto", data.CodProducto, DbType.Int32, null, null, null, null);
                param.Add("@LecturaInicialMecanica", data.LecturaInicialMecanica, DbType.Double, null, null, null, null);
                param.Add("@LecturaFinalMecanica", data.LecturaFinalMecanica, DbType.Double, null, null, null, null);
                param.Add("@Campo", data.Campo, DbType.Int32, null, null, null, null);

                using (SqlConnection con = new SqlConnection(connectionString))
                {
                    var query = con.Query<LecturaResponse>("sp_actualizar_lectura", param, commandType: CommandType.StoredProcedure).FirstOrDefault();

                    resul.exito = query.Exitoso;
                    if (query.ErrorMensaje != null)
                    {
                        mensaje = query.ErrorMensaje;
                    }
                    if (query.Mensaje != null)
                    {
                        mensaje = query.Mensaje;

                    }
                    resul.mensaje = mensaje;
                    resul.respuesta.Add(query);

                }

            }
            catch (System.Exception ex)
            {
                resul.exito = false;
                resul.mensaje = ex.Message;

            }
            return resul;
        }
    }
}
