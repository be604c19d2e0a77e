/*
 * Reads and writes papeleta records in SQL Server through stored procedures, using Dapper to map
 * result rows onto model classes. Each method opens its own SqlConnection from the caller's
 * connection string, binds named parameters, runs one procedure and disposes the connection when
 * the using block ends. The two save methods wrap the first returned row in a RespuestaGenerica
 * with a success flag and a message, and turn exceptions into a failed response instead of
 * throwing. The query methods return a list or a single view and let exceptions reach the caller.
 * No state is kept between calls.
 */
using Dapper;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using Total.Models;
using Total.Models.Common;
using Total.Models.Respuestas.Common;
using Total.Models.Respuestas.RespuestasProc;
using Total.Models.Views;

namespace Total.Data
{
    public class PapeletaRepository
    {
        /// <summary>
        /// Returns the value rows for one station, shift and date as mapped by the procedure, or an
        /// empty list when it yields no rows; fecha is sent as text, so it arrives in whatever form
        /// the caller passes.
        /// </summary>
        public List<Papeleta> GetRegistrosPapeletas(string connectionString, string fecha, int turno, int gasolinera)
        {
            List<Papeleta> papeletas = new List<Papeleta>();

            DynamicParameters parametros = new DynamicParameters();
            parametros.Add("@Fecha", fecha, DbType.String);
            parametros.Add("@Turno", turno, DbType.Int32);
            parametros.Add("@CodigoEstacion", gasolinera, DbType.Int32);

            using (var db = new SqlConnection(connectionString))
            {
                papeletas = db.Query<Papeleta>("sp_consulta_papeleta_valores", parametros, commandType: CommandType.StoredProcedure).ToList();
            }
            return papeletas;
        }

        public RespuestaGenerica<PapeletaResponse> SetPapeleta(string connectionString, int codigoEstacion, int IdTipoImporte, string numeroRemision, int turno, decimal tipoCambio, string encargado, string selladora,
            int fajillas, string fechaRegistro, string fechaValores, int IdUsuario, string Descripcion)
        {
            RespuestaGenerica<PapeletaResponse> respuesta = new RespuestaGenerica<PapeletaResponse>();
            try
            {
                string mensaje = "";
                DynamicParameters parametros = new DynamicParameters();
                parametros.Add("@CodigoEstacion", codigoEstacion, DbType.Int32);                
                parametros.Add("@IdTipoImporte", IdTipoImporte, DbType.Int32);                
                parametros.Add("@NumeroRemision", numeroRemision, DbType.String);                
                parametros.Add("@Turno", turno, DbType.Int32);                
                parametros.Add("@TipoCambio", tipoCambio, DbType.Decimal);                
                parametros.Add("@Encargado", encargado, DbType.String);                
                parametros.Add("@Selladora", selladora, DbType.String);                
                parametros.Add("@Fajillas", fajillas, DbType.Int32);                
                parametros.Add("@FechaValores", fechaValores, DbType.String);                
                parametros.Add("IdUsuario", IdUsuario, DbType.Int32);
                
                using (var db = new SqlConnection(connectionString))
                {
                    // Only the first row the procedure returns is used; if it returns none, result
                    // is null, the property read below throws, and the catch reports failure with
                    // that exception's message.
                    var result = db.Query<PapeletaResponse>("sp_guardar_papeleta", parametros, commandType: CommandType.StoredProcedure).FirstOrDefault();
                    
                    // The success flag comes from the procedure's own result row, not from whether
                    // the call ran without error.
                    respuesta.exito = result.Exitoso;

                    // ErrorMensaje takes precedence over Mensaje. For example, a row with
                    // ErrorMensaje "duplicado" and Mensaje "ok" yields "duplicado", and a row with
                    // both null leaves the message as the empty string.
                    if (result.ErrorMensaje != null)
                    {
                        mensaje = result.ErrorMensaje;
                    }
                    else if (result.Mensaje != null)
                    {
                        mensaje = result.Mensaje;
                    }
                    
                    respuesta.mensaje = mensaje;
                    
                    // The whole result row is kept in the response list, so callers can read
                    // fields beyond the flag and message.
                    respuesta.respuesta.Add(result);
                }

            }
            catch (Exception ex)
            {
                // On any exception the response list gets no row from this call, and only the flag
                // and the exception text describe the outcome.
                respuesta.exito = false;
                respuesta.mensaje = ex.Message;
            }
            return respuesta;
        }

        public PapeletasView GetPapeleta(string connectionString, int FolioPapeleta)
        {
            PapeletasView papeleta = new PapeletasView();
            try
            {

                DynamicParameters parametros = new DynamicParameters();
                parametros.Add("@FolioPapeleta", FolioPapeleta, DbType.Int32);

                using (var db = new SqlConnection(connectionString))
                {
                    // FirstOrDefault replaces the empty instance created above, so this returns
                    // null when no papeleta has the given folio.
                    papeleta = db.Query<PapeletasView>("sp_consulta_papeleta", parametros, commandType: CommandType.StoredProcedure).FirstOrDefault();                    
                }

            }
            catch (Exception)
            {
                throw;
            }
            return papeleta;
        }

        /// <summary>
        /// folio and turno are nullable; a missing value is bound as a database null rather than
        /// being left out of the parameter set.
        /// </summary>
        public List<PapeletasView> GetPapeletasReimpresion(string connectionString, int codigoEstacion, int? FolioPapeleta, int? turno, DateTime fechaInicio, DateTime fechaFin)
        {
            List<PapeletasView> papeletas = new List<PapeletasView>();
            try
            {

                DynamicParameters parametros = new DynamicParameters();
                parametros.Add("@CodigoEstacion", codigoEstacion, DbType.Int32);
                parametros.Add("@FolioPapeleta", FolioPapeleta, DbType.Int32);
                parametros.Add("@Turno", turno, DbType.Int32);
                // Date drops the time part, so both bounds are sent as midnight. For example, a
                // fechaFin of 17:45 on some day is sent as 00:00 of that same day.
                parametros.Add("@FechaInicio", fechaInicio.Date, DbType.DateTime);
                parametros.Add("@FechaFin", fechaFin.Date, DbType.DateTime);

                using (var db = new SqlConnection(connectionString))
                {
                    papeletas = db.Query<PapeletasView>("sp_consulta_papeletas", parametros, commandType: CommandType.StoredProcedure).ToList();
                }

            }
            catch (Exception)
            {
                throw;
            }
            return papeletas;
        }
        public List<TipoImporte> GetTiposImporte(string connectionString)
        {
            List<TipoImporte> tipoImporte = new List<TipoImporte>();
            try
            {

                using (var db = new SqlConnection(connectionString))
                {
                    // Takes no parameters and returns every row the procedure yields, or an empty
                    // list.
                    tipoImporte = db.Query<TipoImporte>("sp_consultar_tipos_importe", commandType: CommandType.StoredProcedure).ToList();
                }

            }
            catch (Exception)
            {
                throw;
            }
            return tipoImporte;
        }

        /// <summary>
        /// Stores a remision number and notes against an existing folio through the reprint
        /// procedure and reports the outcome in the same wrapper as SetPapeleta.
        /// </summary>
        public RespuestaGenerica<RespuestaProcedimiento> SetPapeletaRemision(string connectionString, int folioPapeleta, string numeroRemision, string notas)
        {
            RespuestaGenerica<RespuestaProcedimiento> respuesta = new RespuestaGenerica<RespuestaProcedimiento>();
            try
            {
                string mensaje = "";
                DynamicParameters parametros = new DynamicParameters();
                parametros.Add("@FolioPapeleta", folioPapeleta, DbType.Int32);
                parametros.Add("@NumeroRemision", numeroRemision, DbType.String);
                parametros.Add("@Notas", notas, DbType.String);
                using (var db = new SqlConnection(connectionString))
                {
                    var result = db.Query<RespuestaProcedimiento>("sp_guardar_papeleta_reimpresion", parametros, commandType: CommandType.StoredProcedure).FirstOrDefault();
                    
                    respuesta.exito = result.Exitoso;

                    // Unlike SetPapeleta, only ErrorMensaje is read here, so a call that returns
                    // no error text leaves the message empty even when it succeeds.
                    if (result.ErrorMensaje != null)
                    {
                        mensaje = result.ErrorMensaje;
                    }
                                        
                    respuesta.mensaje = mensaje;
                    
                    respuesta.respuesta.Add(result);
                }

            }
            catch (Exception ex)
            {
                // Failures are returned rather than thrown, so callers must check exito instead of
                // relying on an exception.
                respuesta.exito = false;
                respuesta.mensaje = ex.Message;
            }
            return respuesta;
        }

    }
}
