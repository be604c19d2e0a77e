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

        public RespuestaGenerica<LealtadResponse> SetClientes(string connectionString, int cod, string den, string dom, string col, string del, string ciu, string est, int tel, string rfc, int codext, int CodVal)
        {
            var resul = new RespuestaGenerica<LealtadResponse>();
            try
            {
                string mensaje = "";
                DynamicParameters param = new DynamicParameters();
                param.Add("@cod", cod, DbType.Int32, null, null, null, null);
                param.Add("@den", den, DbType.String, null, null, null, null);
                param.Add("@dom", dom, DbType.String, null, null, null, null);
                param.Add("@col", col, DbType.String, null, null, null, null);
                param.Add("@del", del, DbType.String, null, null, null, null);
                param.Add("@ciu", ciu, DbType.String, null, null, null, null);
                param.Add("@est", est, DbType.String, null, null, null, null);
                param.Add("@tel", tel, DbType.String, null, null, null, null);
                param.Add("@rfc", rfc, DbType.String, null, null, null, null);
                param.Add("@codext", codext, DbType.Int32, null, null, null, null);
                param.Add("@CodVal", CodVal, DbType.Int32, null, null, null, null);

                using (SqlConnection con = new SqlConnection(connectionString))
                {
                    var query = con.Query<LealtadResponse>("sp_guardar_lealtad_clientes", param, commandType: CommandType.StoredProcedure).FirstOrDefault();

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
            catch (Exception ex)
            {
                resul.exito = false;
                resul.mensaje = ex.Message;

            }
            return resul;
        }

        #endregion
    }
}
