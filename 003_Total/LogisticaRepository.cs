/*
 * Runs SQL Server stored procedures through Dapper to fetch logistics report data, and returns the
 * rows as typed lists. Each public method follows the same path. It puts its arguments into a
 * DynamicParameters set, opens a fresh SqlConnection from the connection string it is given, calls
 * one named procedure, and maps the rows to model objects by column name. The class keeps no state
 * between calls, so the methods can be called in any order and from separate requests. Dates
 * travel as strings, so the database procedure is what parses them and decides what a valid range
 * is.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Dapper;
using System.Data.SqlClient;
using Total.Models;

namespace Total.Data
{
    /// <summary>
    /// The repository has no fields and no constructor logic: every method takes the connection
    /// string as an argument, so one instance can be shared or a new one created per call without
    /// difference in behavior.
    /// </summary>
    public class LogisticaRepository
    {
        /// <summary>
        /// Returns the rows of sp_consulta_logistica_cat for a date range, station code, product
        /// and shift; Dapper fills Logistica properties whose names match result columns, ignores
        /// unmatched columns, and yields an empty list rather than null when the procedure returns
        /// no rows.
        /// </summary>
        public List<Logistica> GetLogisticas(string connectionString, string fechaInicial, string fechaFinal, int gasolinera, int producto, int turno)
        {
            List<Logistica> lstLogistica = new List<Logistica>();
            var parameters = new DynamicParameters();
            // Both dates are bound as DbType.String, not as date types, so any format the caller
            // passes reaches the procedure unchanged and must be one its conversion accepts; a bad
            // string fails on the server, not here.
            parameters.Add("@fecha_inicial", fechaInicial, DbType.String);
            parameters.Add("@fecha_final", fechaFinal, DbType.String);
            // For stored procedure calls Dapper binds parameters by name, so the "@cod_gas",
            // "@producto" and "@turno" names must match the procedure's declared parameters
            // exactly; the order of Add calls does not matter.
            parameters.Add("@cod_gas", gasolinera, DbType.Int32);
            parameters.Add("@producto", producto, DbType.Int32);
            parameters.Add("@turno", turno, DbType.Int32);
            // A new connection is created per call and disposed by the using block, which returns
            // it to the ADO.NET pool; Dapper opens the closed connection itself before running the
            // command.
            using (var db = new System.Data.SqlClient.SqlConnection(connectionString))
            {
                // ToList runs inside the using block so every row is read into memory before the
                // connection is disposed, and it turns Dapper's IEnumerable result into the
                // List<Logistica> the method returns; any SqlException propagates to the caller.
                lstLogistica = db.Query<Logistica>("sp_consulta_logistica_cat", parameters, commandType: CommandType.StoredProcedure).ToList();
            }

            return lstLogistica;
        }

        /// <summary>
        /// Same filters as GetLogisticas minus the product, calling sp_consulta_logistica_tota and
        /// mapping rows to LogisticaTotales.
        /// </summary>
        public List<LogisticaTotales> GetLogisticasTotal(string connectionString, string fechaInicial, string fechaFinal, int gasolinera, int turno)
        {
            List<LogisticaTotales> lstLogistica = new List<LogisticaTotales>();
            var parameters = new DynamicParameters();
            parameters.Add("@fecha_inicial", fechaInicial, DbType.String);
            parameters.Add("@fecha_final", fechaFinal, DbType.String);
            parameters.Add("@cod_gas", gasolinera, DbType.Int32);
            parameters.Add("@turno", turno, DbType.Int32);
            using (var db = new System.Data.SqlClient.SqlConnection(connectionString))
            {
                lstLogistica = db.Query<LogisticaTotales>("sp_consulta_logistica_tota", parameters, commandType: CommandType.StoredProcedure).ToList();
            }

            return lstLogistica;
        }
        /// <summary>
        /// Filters only by date range and station code and maps to the same LogisticaTotales type
        /// as GetLogisticasTotal, so callers can render both results with the same code even though
        /// they come from different procedures.
        /// </summary>
        public List<LogisticaTotales> GetLogisticasTotalOperador(string connectionString, string fechaInicial, string fechaFinal, int gasolinera)
        {
            List<LogisticaTotales> lstLogistica = new List<LogisticaTotales>();
            var parameters = new DynamicParameters();
            parameters.Add("@fecha_inicial", fechaInicial, DbType.String);
            parameters.Add("@fecha_final", fechaFinal, DbType.String);
            parameters.Add("@cod_gas", gasolinera, DbType.Int32);
            using (var db = new System.Data.SqlClient.SqlConnection(connectionString))
            {
                lstLogistica = db.Query<LogisticaTotales>("sp_consulta_logistica_operador", parameters, commandType: CommandType.StoredProcedure).ToList();
            }

            return lstLogistica;
        }
        public List<LogisticaTotalesCatalogo> GetLogisticasTotalCat(string connectionString, string fechaInicial, string fechaFinal, int gasolinera,int productotmr, int turno)
        {
            List<LogisticaTotalesCatalogo> lstLogistica = new List<LogisticaTotalesCatalogo>();
            var parameters = new DynamicParameters();
            parameters.Add("@fecha_inicial", fechaInicial, DbType.String);
            parameters.Add("@fecha_final", fechaFinal, DbType.String);
            parameters.Add("@cod_gas", gasolinera, DbType.Int32);
            parameters.Add("@productotmr", productotmr, DbType.Int32);
            parameters.Add("@turno", turno, DbType.Int32);
            using (var db = new System.Data.SqlClient.SqlConnection(connectionString))
            {
                lstLogistica = db.Query<LogisticaTotalesCatalogo>("sp_consulta_logistica_cat_prod", parameters, commandType: CommandType.StoredProcedure).ToList();
            }

            return lstLogistica;
        }
        public List<LogisticaTotalesCatalogo> GetLogisticasTotalCatTSP(string connectionString, string fechaInicial, string fechaFinal, int gasolinera, int productotsp, int turno)
        {
            List<LogisticaTotalesCatalogo> lstLogistica = new List<LogisticaTotalesCatalogo>();
            var parameters = new DynamicParameters();
            parameters.Add("@fecha_inicial", fechaInicial, DbType.String);
            parameters.Add("@fecha_final", fechaFinal, DbType.String);
            parameters.Add("@cod_gas", gasolinera, DbType.Int32);
            parameters.Add("@producto", productotsp, DbType.Int32);
            parameters.Add("@turno", turno, DbType.Int32);
            using (var db = new System.Data.SqlClient.SqlConnection(connectionString))
            {
                lstLogistica = db.Query<LogisticaTotalesCatalogo>("sp_consulta_logistica_cat_prod_tsp", parameters, commandType: CommandType.StoredProcedure).ToList();
            }

            return lstLogistica;
        }
        /// <summary>
        /// Same as GetLogisticasTotalCatTSP except that it calls sp_consulta_logistica_cat_prod_ds;
        /// the three catalog methods differ only in procedure name and product parameter name.
        /// </summary>
        public List<LogisticaTotalesCatalogo> GetLogisticasTotalCatDS(string connectionString, string fechaInicial, string fechaFinal, int gasolinera, int productods, int turno)
        {
            List<LogisticaTotalesCatalogo> lstLogistica = new List<LogisticaTotalesCatalogo>();
            var parameters = new DynamicParameters();
            parameters.Add("@fecha_inicial", fechaInicial, DbType.String);
            parameters.Add("@fecha_final", fechaFinal, DbType.String);
            parameters.Add("@cod_gas", gasolinera, DbType.Int32);
            parameters.Add("@producto", productods, DbType.Int32);
            parameters.Add("@turno", turno, DbType.Int32);
            using (var db = new System.Data.SqlClient.SqlConnection(connectionString))
            {
                lstLogistica = db.Query<LogisticaTotalesCatalogo>("sp_consulta_logistica_cat_prod_ds", parameters, commandType: CommandType.StoredProcedure).ToList();
            }

            return lstLogistica;
        }
        /// <summary>
        /// Uses the full five-filter set (dates, station, product, shift) against
        /// sp_consulta_logistica_periodo_prodms and maps to ConsolidoPeriodoMssProducto.
        /// </summary>
        public List<ConsolidoPeriodoMssProducto> GetLogisticasTotalCatPRODUCTO(string connectionString, string fechaInicial, string fechaFinal, int gasolinera, int producto, int turno)
        {
            List<ConsolidoPeriodoMssProducto> lstLogistica = new List<ConsolidoPeriodoMssProducto>();
            var parameters = new DynamicParameters();
            parameters.Add("@fecha_inicial", fechaInicial, DbType.String);
            parameters.Add("@fecha_final", fechaFinal, DbType.String);
            parameters.Add("@cod_gas", gasolinera, DbType.Int32);
            parameters.Add("@producto", producto, DbType.Int32);
            parameters.Add("@turno", turno, DbType.Int32);
            using (var db = new System.Data.SqlClient.SqlConnection(connectionString))
            {
                lstLogistica = db.Query<ConsolidoPeriodoMssProducto>("sp_consulta_logistica_periodo_prodms", parameters, commandType: CommandType.StoredProcedure).ToList();
            }

            return lstLogistica;
        }

        /// <summary>
        /// Calls the same procedure as GetLogisticasTotalCat but passes only the date range and
        /// maps rows to LogisticaTotalesProducto, so any change to that procedure's parameters or
        /// result columns affects both methods.
        /// </summary>
        public List<LogisticaTotalesProducto> GetLogisticasTotalProdu(string connectionString, string fechaInicial, string fechaFinal)
        {
            List<LogisticaTotalesProducto> lstLogistica = new List<LogisticaTotalesProducto>();
            var parameters = new DynamicParameters();
            parameters.Add("@fecha_inicial", fechaInicial, DbType.String);
            parameters.Add("@fecha_final", fechaFinal, DbType.String);
            using (var db = new System.Data.SqlClient.SqlConnection(connectionString))
            {
                lstLogistica = db.Query<LogisticaTotalesProducto>("sp_consulta_logistica_cat_prod", parameters, commandType: CommandType.StoredProcedure).ToList();
            }

            return lstLogistica;
        }

        /// <summary>
        /// Purchases query: dates, station and product, with no shift filter, against
        /// sp_consulta_logistica_comprasfac.
        /// </summary>
        public List<LogisticaCompras> GetLogisticasCompras(string connectionString, string fechaInicial, string fechaFinal, int gasolinera, int producto)
        {
            List<LogisticaCompras> lstLogistica = new List<LogisticaCompras>();
            var parameters = new DynamicParameters();
            parameters.Add("@fecha_inicial", fechaInicial, DbType.String);
            parameters.Add("@fecha_final", fechaFinal, DbType.String);
            parameters.Add("@cod_gas", gasolinera, DbType.Int32);
            parameters.Add("@producto", producto, DbType.Int32);
            using (var db = new System.Data.SqlClient.SqlConnection(connectionString))
            {
                lstLogistica = db.Query<LogisticaCompras>("sp_consulta_logistica_comprasfac", parameters, commandType: CommandType.StoredProcedure).ToList();
            }

            return lstLogistica;
        }
        /// <summary>
        /// The argument order here is turno before gasolinera, the reverse of GetLogisticasTotal;
        /// both are int, so a caller that swaps them still compiles and silently sends the shift as
        /// the station code.
        /// </summary>
        public List<ConsolidoPeriodo> GetLogisticasTotalPeriodo(string connectionString, string fechaInicial, string fechaFinal, int turno, int gasolinera)
        {
            List<ConsolidoPeriodo> lstLogistica = new List<ConsolidoPeriodo>();
            var parameters = new DynamicParameters();
            parameters.Add("@fecha_inicial", fechaInicial, DbType.String);
            parameters.Add("@fecha_final", fechaFinal, DbType.String);
            parameters.Add("@turno", turno, DbType.Int32);
            parameters.Add("@cod_gas", gasolinera, DbType.Int32);
            using (var db = new System.Data.SqlClient.SqlConnection(connectionString))
            {
                lstLogistica = db.Query<ConsolidoPeriodo>("sp_consulta_logistica_periodo", parameters, commandType: CommandType.StoredProcedure).ToList();
            }

            return lstLogistica;
        }
        /// <summary>
        /// Returns ConsolidoPeriodoMss rows from sp_consulta_logistica_periodo_proyms, using the
        /// same dates, shift and station filters as GetLogisticasTotalPeriodo.
        /// </summary>
        public List<ConsolidoPeriodoMss> GetLogisticasTotalPeriodoMs(string connectionString, string fechaInicial, string fechaFinal, int turno, int gasolinera)
        {
            List<ConsolidoPeriodoMss> lstLogistica = new List<ConsolidoPeriodoMss>();
            var parameters = new DynamicParameters();
            parameters.Add("@fecha_inicial", fechaInicial, DbType.String);
            parameters.Add("@fecha_final", fechaFinal, DbType.String);
            parameters.Add("@turno", turno, DbType.Int32);
            parameters.Add("@cod_gas", gasolinera, DbType.Int32);
            using (var db = new System.Data.SqlClient.SqlConnection(connectionString))
            {
                lstLogistica = db.Query<ConsolidoPeriodoMss>("sp_consulta_logistica_periodo_proyms", parameters, commandType: CommandType.StoredProcedure).ToList();
            }

            return lstLogistica;
        }

        /// <summary>
        /// Takes the same arguments and returns the same ConsolidoPeriodoMss type as
        /// GetLogisticasTotalPeriodoMs, so the two results are interchangeable to callers; only the
        /// procedure, sp_consulta_logistica_totalizado_consi, differs.
        /// </summary>
        public List<ConsolidoPeriodoMss> GetLogisticasTotalPeriodoMsTOTALIZADO(string connectionString, string fechaInicial, string fechaFinal, int turno, int gasolinera)
        {
            List<ConsolidoPeriodoMss> lstLogistica = new List<ConsolidoPeriodoMss>();
            var parameters = new DynamicParameters();
            parameters.Add("@fecha_inicial", fechaInicial, DbType.String);
            parameters.Add("@fecha_final", fechaFinal, DbType.String);
            parameters.Add("@turno", turno, DbType.Int32);
            parameters.Add("@cod_gas", gasolinera, DbType.Int32);
            using (var db = new System.Data.SqlClient.SqlConnection(connectionString))
            {
                lstLogistica = db.Query<ConsolidoPeriodoMss>("sp_consulta_logistica_totalizado_consi", parameters, commandType: CommandType.StoredProcedure).ToList();
            }

            return lstLogistica;
        }

        /// <summary>
        /// Unlike the other period methods it sends no station code: the filters are dates, shift
        /// and product, against sp_consulta_logistica_totalizado_consi_tm.
        /// </summary>
        public List<ConsolidoPeriodoMss3> GetLogisticasTotalPeriodoMsTOTALIZADOTM(string connectionString, string fechaInicial, string fechaFinal, int turno, int producto)
        {
            List<ConsolidoPeriodoMss3> lstLogistica = new List<ConsolidoPeriodoMss3>();
            var parameters = new DynamicParameters();
            parameters.Add("@fecha_inicial", fechaInicial, DbType.String);
            parameters.Add("@fecha_final", fechaFinal, DbType.String);
            parameters.Add("@turno", turno, DbType.Int32);
            parameters.Add("@producto", producto, DbType.Int32);
            using (var db = new System.Data.SqlClient.SqlConnection(connectionString))
            {
                lstLogistica = db.Query<ConsolidoPeriodoMss3>("sp_consulta_logistica_totalizado_consi_tm", parameters, commandType: CommandType.StoredProcedure).ToList();
            }

            return lstLogistica;
        }

        public List<ConsolidoPeriodoMss3> GetLogisticasTotalPeriodoMs3(string connectionString, string fechaInicial, string fechaFinal, int turno, int gasolinera, int productotmr)
        {
            List<ConsolidoPeriodoMss3> lstLogistica = new List<ConsolidoPeriodoMss3>();
            var parameters = new DynamicParameters();
            parameters.Add("@fecha_inicial", fechaInicial, DbType.String);
            parameters.Add("@fecha_final", fechaFinal, DbType.String);
            parameters.Add("@turno", turno, DbType.Int32);
            parameters.Add("@cod_gas", gasolinera, DbType.Int32);
            parameters.Add("@producto", productotmr, DbType.Int32);
            using (var db = new System.Data.SqlClient.SqlConnection(connectionString))
            {
                lstLogistica = db.Query<ConsolidoPeriodoMss3>("sp_consulta_logistica_periodo_prod_ms", parameters, commandType: CommandType.StoredProcedure).ToList();
            }

            return lstLogistica;
        }
        /// <summary>
        /// The variant of GetLogisticasTotalPeriodoMs3 that calls
        /// sp_consulta_logistica_periodo_prod_ms_tsp.
        /// </summary>
        public List<ConsolidoPeriodoMss3> GetLogisticasTotalPeriodotsp(string connectionString, string fechaInicial, string fechaFinal, int turno, int gasolinera, int productotsp)
        {
            List<ConsolidoPeriodoMss3> lstLogistica = new List<ConsolidoPeriodoMss3>();
            var parameters = new DynamicParameters();
            parameters.Add("@fecha_inicial", fechaInicial, DbType.String);
            parameters.Add("@fecha_final", fechaFinal, DbType.String);
            parameters.Add("@turno", turno, DbType.Int32);
            parameters.Add("@cod_gas", gasolinera, DbType.Int32);
            parameters.Add("@producto", productotsp, DbType.Int32);
            using (var db = new System.Data.SqlClient.SqlConnection(connectionString))
            {
                lstLogistica = db.Query<ConsolidoPeriodoMss3>("sp_consulta_logistica_periodo_prod_ms_tsp", parameters, commandType: CommandType.StoredProcedure).ToList();
            }

            return lstLogistica;
        }
        /// <summary>
        /// The variant of GetLogisticasTotalPeriodoMs3 that calls
        /// sp_consulta_logistica_periodo_prod_ms_ds.
        /// </summary>
        public List<ConsolidoPeriodoMss3> GetLogisticasTotalPeriodoDS(string connectionString, string fechaInicial, string fechaFinal, int turno, int gasolinera, int productods)
        {
            List<ConsolidoPeriodoMss3> lstLogistica = new List<ConsolidoPeriodoMss3>();
            var parameters = new DynamicParameters();
            parameters.Add("@fecha_inicial", fechaInicial, DbType.String);
            parameters.Add("@fecha_final", fechaFinal, DbType.String);
            parameters.Add("@turno", turno, DbType.Int32);
            parameters.Add("@cod_gas", gasolinera, DbType.Int32);
            parameters.Add("@producto", productods, DbType.Int32);
            using (var db = new System.Data.SqlClient.SqlConnection(connectionString))
            {

                lstLogistica = db.Query<ConsolidoPeriodoMss3>("sp_consulta_logistica_periodo_prod_ms_ds", parameters, commandType: CommandType.StoredProcedure).ToList();
            }

            return lstLogistica;
        }
        /// <summary>
        /// Weekly consolidation: dates, shift and product with no station code, mapped to
        /// ConsolidoSemanal from sp_consulta_logistica_semanal.
        /// </summary>
        public List<ConsolidoSemanal> GetLogisticasSemanal(string connectionString, string fechaInicial, string fechaFinal, int turno, int producto)
        {
            List<ConsolidoSemanal> lstLogistica = new List<ConsolidoSemanal>();
            var parameters = new DynamicParameters();
            parameters.Add("@fecha_inicial", fechaInicial, DbType.String);
            parameters.Add("@fecha_final", fechaFinal, DbType.String);
            parameters.Add("@turno", turno, DbType.Int32);
            parameters.Add("@producto", producto, DbType.Int32);
            using (var db = new System.Data.SqlClient.SqlConnection(connectionString))
            {
                lstLogistica = db.Query<ConsolidoSemanal>("sp_consulta_logistica_semanal", parameters, commandType: CommandType.StoredProcedure).ToList();
            }

            return lstLogistica;
        }
        /// <summary>
        /// Cover-sheet query filtered by dates, station and product, returning LogisticaCaratula
        /// rows from sp_consulta_logistica_caratula.
        /// </summary>
        public List<LogisticaCaratula> GetLogisticasCaratula(string connectionString, string fechaInicial, string fechaFinal, int gasolinera, int producto)
        {
            List<LogisticaCaratula> lstLogistica = new List<LogisticaCaratula>();
            var parameters = new DynamicParameters();
            parameters.Add("@fecha_inicial", fechaInicial, DbType.String);
            parameters.Add("@fecha_final", fechaFinal, DbType.String);
            parameters.Add("@cod_gas", gasolinera, DbType.Int32);
            parameters.Add("@producto", producto, DbType.Int32);
            using (var db = new System.Data.SqlClient.SqlConnection(connectionString))
            {
                lstLogistica = db.Query<LogisticaCaratula>("sp_consulta_logistica_caratula", parameters, commandType: CommandType.StoredProcedure).ToList();
            }

            return lstLogistica;
        }
       
        /// <summary>
        /// Takes the same filters as GetLogisticasCaratula but maps to LogisticaCaratulaTotalizado,
        /// so the totalized procedure's columns must match that type's property names.
        /// </summary>
        public List<LogisticaCaratulaTotalizado> GetLogisticasCaratulaTotalizado(string connectionString, string fechaInicial, string fechaFinal, int gasolinera, int producto)
        {
            List<LogisticaCaratulaTotalizado> lstLogistica = new List<LogisticaCaratulaTotalizado>();
            var parameters = new DynamicParameters();
            parameters.Add("@fecha_inicial", fechaInicial, DbType.String);
            parameters.Add("@fecha_final", fechaFinal, DbType.String);
            parameters.Add("@cod_gas", gasolinera, DbType.Int32);
            parameters.Add("@producto", producto, DbType.Int32);
            using (var db = new System.Data.SqlClient.SqlConnection(connectionString))
            {
                lstLogistica = db.Query<LogisticaCaratulaTotalizado>("sp_consulta_logistica_caratula_totalizado", parameters, commandType: CommandType.StoredProcedure).ToList();
            }

            return lstLogistica;
        }

        /// <summary>
        /// Reuses the LogisticaCaratula type for sp_consulta_logistica_caratula_dif, so that
        /// procedure must return columns named like the cover-sheet query for the properties to be
        /// filled; unmatched properties keep their default values.
        /// </summary>
        public List<LogisticaCaratula> GetLogisticasCaratulaDiferencia(string connectionString, string fechaInicial, string fechaFinal, int gasolinera, int producto)
        {
            List<LogisticaCaratula> lstLogistica = new List<LogisticaCaratula>();
            var parameters = new DynamicParameters();
            parameters.Add("@fecha_inicial", fechaInicial, DbType.String);
            parameters.Add("@fecha_final", fechaFinal, DbType.String);
            parameters.Add("@cod_gas", gasolinera, DbType.Int32);
            parameters.Add("@producto", producto, DbType.Int32);
            using (var db = new System.Data.SqlClient.SqlConnection(connectionString))
            {
                lstLogistica = db.Query<LogisticaCaratula>("sp_consulta_logistica_caratula_dif", parameters, commandType: CommandType.StoredProcedure).ToList();
            }

            return lstLogistica;
        }

        /// <summary>
        /// Tank inventory for one date and station, read from sp_consulta_dasreporte; it is the
        /// only method here wrapped in a try block.
        /// </summary>
        public List<InventariosTanques> GetInventarioTan(string connectionString, string fecha, int gasolinera)
        {
            List<InventariosTanques> lstLogistica = new List<InventariosTanques>();
            try
            {
                var parameters = new DynamicParameters();
                // The single date is sent under the "@fecha_inicial" name, so the procedure treats
                // it as its starting date parameter; there is no end-date argument to pair with
                // it.
                parameters.Add("@fecha_inicial", fecha, DbType.String);
                parameters.Add("@cod_gas", gasolinera, DbType.Int32);
                using (var db = new System.Data.SqlClient.SqlConnection(connectionString))
                {
                    lstLogistica = db.Query<InventariosTanques>("sp_consulta_dasreporte", parameters, commandType: CommandType.StoredProcedure).ToList();
                }
            }
            catch (Exception)
            {
                // A bare throw rethrows the caught exception with its original stack trace, so
                // callers receive the same exception they would get without the try block.
                throw;
            }
            return lstLogistica;
        }
    }

}
