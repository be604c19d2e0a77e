/*
 * Runs read-only report queries against SQL Server through Dapper, each public method calling one
 * stored procedure and returning its rows as a typed list. Every method follows the same path: it
 * builds a DynamicParameters set from the date range and, for most methods, a station code plus a
 * filter, opens its own SqlConnection from the caller's connection string, and maps each result
 * row onto the model type by matching column names to property names. The class holds no fields,
 * so calls share no state and can be made in any order.
 */
using Dapper;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using Total.Models;
using Total.Models.Reportes;

namespace Total.Data
{
    /// <summary>
    /// Has no constructor arguments or fields; the connection string is passed on every call, so
    /// one instance can query different databases.
    /// </summary>
    public class VentasRepository
    {
        /// <summary>
        /// Returns one row per record produced by sp_consulta_ventas_dia for a single station,
        /// gasolinera, over the given date range.
        /// </summary>
        public List<VentasEstacionFecha> GetVentasEstacionFecha(string connectionString, string fechaInicial, string fechaFinal, int gasolinera)
        {
            // This empty list is replaced by the query result, so it is only what the caller would
            // see if the assignment were skipped.
            List<VentasEstacionFecha> Result = new List<VentasEstacionFecha>();
            var param = new DynamicParameters();

            // Both dates are sent as strings with no parsing here, so their format must be one the
            // stored procedure can convert; the same holds for every method below.
            param.Add("@fecha_inicial", fechaInicial, DbType.String);
            param.Add("@fecha_final", fechaFinal, DbType.String);
            // The @ names given to Add must match the procedure's parameter names exactly, or SQL
            // Server rejects the call.
            param.Add("@cod_gas", gasolinera, DbType.Int32);

            // The using block disposes the connection when the query ends or throws, so a
            // SqlException reaches the caller without leaving the connection open.
            using (IDbConnection db = new SqlConnection(connectionString))
            {
                // Dapper opens the closed connection, runs the procedure, and closes it again.
                // ToList reads every row before the connection is disposed, and a procedure that
                // returns no rows yields an empty list, not null.
                Result = db.Query<VentasEstacionFecha>("sp_consulta_ventas_dia", param, commandType: CommandType.StoredProcedure).ToList();
            } 

            return Result;
        }

        /// <summary>
        /// Takes no station code; the rows are filtered only by the date range and tipo.
        /// </summary>
        public List<VentasCredito> GetVentasCredito(string connectionString, string fechaInicial, string fechaFinal, int tipo)
        {
            List<VentasCredito> Result = new List<VentasCredito>();
            var param = new DynamicParameters();

            param.Add("@fecha_inicial", fechaInicial, DbType.String);
            param.Add("@fecha_final", fechaFinal, DbType.String);
            // tipo is declared as Int16 on the wire even though the method takes an int, so the
            // procedure receives a 16-bit parameter. GetVentasClientes sends its tipo as Int32.
            param.Add("@tipo", tipo, DbType.Int16);

            using (IDbConnection db = new SqlConnection(connectionString))
            {
                Result = db.Query<VentasCredito>("sp_consulta_credito", param, commandType: CommandType.StoredProcedure).ToList();
            }

            return Result;
        }

        /// <summary>
        /// Calls the payment-method procedure with only the two dates, so its rows are not limited
        /// to one station.
        /// </summary>
        public List<VentasFormaPago> GetVentasFormaPago(string connectionString, string fechaInicial, string fechaFinal)
        {
            List<VentasFormaPago> Result = new List<VentasFormaPago>();
            var param = new DynamicParameters();

            param.Add("@fecha_inicial", fechaInicial, DbType.String);
            param.Add("@fecha_final", fechaFinal, DbType.String);

            using (IDbConnection db = new SqlConnection(connectionString))
            {
                Result = db.Query<VentasFormaPago>("sp_consulta_ventas_forma_pago", param, commandType: CommandType.StoredProcedure).ToList();
            }

            return Result;
        }

        /// <summary>
        /// Same three parameters as GetVentasEstacionFecha, but results come from
        /// sp_consulta_tick_vales and map to TickVales.
        /// </summary>
        public List<TickVales> GetTickVales(string connectionString, string fechaInicial, string fechaFinal, int gasolinera)
        {
            List<TickVales> Result = new List<TickVales>();
            var param = new DynamicParameters();

            param.Add("@fecha_inicial", fechaInicial, DbType.String);
            param.Add("@fecha_final", fechaFinal, DbType.String);
            param.Add("@cod_gas", gasolinera, DbType.Int32);

            using (IDbConnection db = new SqlConnection(connectionString))
            {
                Result = db.Query<TickVales>("sp_consulta_tick_vales", param, commandType: CommandType.StoredProcedure).ToList();
            }

            return Result;
        }

        /// <summary>
        /// Same date and station parameters, with rows mapped onto GastosAEstacion.
        /// </summary>
        public List<GastosAEstacion> GetGastosAEstacion(string connectionString, string fechaInicial, string fechaFinal, int gasolinera)
        {
            List<GastosAEstacion> Result = new List<GastosAEstacion>();
            var param = new DynamicParameters();

            param.Add("@fecha_inicial", fechaInicial, DbType.String);
            param.Add("@fecha_final", fechaFinal, DbType.String);
            param.Add("@cod_gas", gasolinera, DbType.Int32);

            using (IDbConnection db = new SqlConnection(connectionString))
            {
                Result = db.Query<GastosAEstacion>("sp_consulta_gastos_estacion", param, commandType: CommandType.StoredProcedure).ToList();
            }

            return Result;
        }

        /// <summary>
        /// Same date and station parameters; the result type is VentasMasCien.
        /// </summary>
        public List<VentasMasCien> GetVentasMasCien(string connectionString, string fechaInicial, string fechaFinal, int gasolinera)
        {
            List<VentasMasCien> Result = new List<VentasMasCien>();
            var param = new DynamicParameters();

            param.Add("@fecha_inicial", fechaInicial, DbType.String);
            param.Add("@fecha_final", fechaFinal, DbType.String);
            param.Add("@cod_gas", gasolinera, DbType.Int32);

            using (IDbConnection db = new SqlConnection(connectionString))
            {
                Result = db.Query<VentasMasCien>("sp_consulta_mas_cien", param, commandType: CommandType.StoredProcedure).ToList();
            }

            return Result;
        }

        /// <summary>
        /// Shares the ConceptosValores row type with GetConceptosValoresTotalizado, so both
        /// procedures must return columns named after its properties.
        /// </summary>
        public List<ConceptosValores> GetConceptosValores(string connectionString, string fechaInicial, string fechaFinal, int gasolinera)
        {
            List<ConceptosValores> Result = new List<ConceptosValores>();
            var param = new DynamicParameters();

            param.Add("@fecha_inicial", fechaInicial, DbType.String);
            param.Add("@fecha_final", fechaFinal, DbType.String);
            param.Add("@cod_gas", gasolinera, DbType.Int32);

            using (IDbConnection db = new SqlConnection(connectionString))
            {
                Result = db.Query<ConceptosValores>("sp_consulta_concepto", param, commandType: CommandType.StoredProcedure).ToList();
            }

            return Result;
        }

        /// <summary>
        /// Identical parameters to GetConceptosValores; only the procedure differs, so the caller's
        /// choice between the two decides which result set is loaded.
        /// </summary>
        public List<ConceptosValores> GetConceptosValoresTotalizado(string connectionString, string fechaInicial, string fechaFinal, int gasolinera)
        {
            List<ConceptosValores> Result = new List<ConceptosValores>();
            var param = new DynamicParameters();

            param.Add("@fecha_inicial", fechaInicial, DbType.String);
            param.Add("@fecha_final", fechaFinal, DbType.String);
            param.Add("@cod_gas", gasolinera, DbType.Int32);

            using (IDbConnection db = new SqlConnection(connectionString))
            {
                Result = db.Query<ConceptosValores>("sp_consulta_concepto_totalizado", param, commandType: CommandType.StoredProcedure).ToList();
            }

            return Result;
        }

        /// <summary>
        /// Adds a tipo filter to the date and station parameters.
        /// </summary>
        public List<VentasClientes> GetVentasClientes(string connectionString, string fechaInicial, string fechaFinal, int gasolinera, int Tipo)
        {
            List<VentasClientes> Result = new List<VentasClientes>();
            var param = new DynamicParameters();

            param.Add("@fecha_inicial", fechaInicial, DbType.String);
            param.Add("@fecha_final", fechaFinal, DbType.String);
            param.Add("@cod_gas", gasolinera, DbType.Int32);
            param.Add("@tipo", Tipo, DbType.Int32);

            using (IDbConnection db = new SqlConnection(connectionString))
            {
                Result = db.Query<VentasClientes>("sp_consulta_ventas_clientes", param, commandType: CommandType.StoredProcedure).ToList();
            }

            return Result;
        }

        /// <summary>
        /// Takes a product code in addition to the station.
        /// </summary>
        public List<VentasVsDespachos> GetVentasVsDespachos(string connectionString, string fechaInicial, string fechaFinal, int gasolinera, int producto)
        {
            List<VentasVsDespachos> Result = new List<VentasVsDespachos>();
            var param = new DynamicParameters();

            param.Add("@fecha_inicial", fechaInicial, DbType.String);
            param.Add("@fecha_final", fechaFinal, DbType.String);
            param.Add("@cod_gas", gasolinera, DbType.Int32);
            // The product parameter is named @cod_producto here but @producto in
            // GetVentasFormaPagoProductos, because each name has to follow its own procedure's
            // signature.
            param.Add("@cod_producto", producto, DbType.Int32);

            using (IDbConnection db = new SqlConnection(connectionString))
            {
                Result = db.Query<VentasVsDespachos>("sp_consulta_ventas_vs_despachos", param, commandType: CommandType.StoredProcedure).ToList();
            }

            return Result;
        }

        /// <summary>
        /// Date range and station only; rows map onto VentasFormaPagoTotalizado.
        /// </summary>
        public List<VentasFormaPagoTotalizado> GetVentasFormaPagoTotalizado(string connectionString, string fechaInicial, string fechaFinal, int gasolinera)
        {
            List<VentasFormaPagoTotalizado> Result = new List<VentasFormaPagoTotalizado>();
            var param = new DynamicParameters();

            param.Add("@fecha_inicial", fechaInicial, DbType.String);
            param.Add("@fecha_final", fechaFinal, DbType.String);
            param.Add("@cod_gas", gasolinera, DbType.Int32);

            using (IDbConnection db = new SqlConnection(connectionString))
            {
                Result = db.Query<VentasFormaPagoTotalizado>("sp_consulta_formapago_tot", param, commandType: CommandType.StoredProcedure).ToList();
            }

            return Result;
        }

        /// <summary>
        /// Filters the same payment totals by product as well as station.
        /// </summary>
        public List<VentasFormaPagoProductos> GetVentasFormaPagoProductos(string connectionString, string fechaInicial, string fechaFinal, int gasolinera, int producto)
        {
            List<VentasFormaPagoProductos> Result = new List<VentasFormaPagoProductos>();
            var param = new DynamicParameters();

            param.Add("@fecha_inicial", fechaInicial, DbType.String);
            param.Add("@fecha_final", fechaFinal, DbType.String);
            param.Add("@cod_gas", gasolinera, DbType.Int32);
            param.Add("@producto", producto, DbType.Int32);

            using (IDbConnection db = new SqlConnection(connectionString))
            {
                Result = db.Query<VentasFormaPagoProductos>("sp_consulta_formaspago_tot_combustible", param, commandType: CommandType.StoredProcedure).ToList();
            }

            return Result;
        }

        /// <summary>
        /// Uses the same date and station parameters as GetVentasFormaPagoTotalizado, with
        /// sp_consulta_formaspago_tot_combustible_det as the procedure.
        /// </summary>
        public List<VentasFormaPagoDetalle> GetVentasFormaPagoDeta(string connectionString, string fechaInicial, string fechaFinal, int gasolinera)
        {
            List<VentasFormaPagoDetalle> Result = new List<VentasFormaPagoDetalle>();
            var param = new DynamicParameters();

            param.Add("@fecha_inicial", fechaInicial, DbType.String);
            param.Add("@fecha_final", fechaFinal, DbType.String);
            param.Add("@cod_gas", gasolinera, DbType.Int32);

            using (IDbConnection db = new SqlConnection(connectionString))
            {
                Result = db.Query<VentasFormaPagoDetalle>("sp_consulta_formaspago_tot_combustible_det", param, commandType: CommandType.StoredProcedure).ToList();
            }

            return Result;
        }
        /// <summary>
        /// The extra unidad argument is passed through unchanged as a string parameter, so any
        /// validation of its value has to happen in the procedure or in the caller.
        /// </summary>
        public List<VentasCombustibleProductosDetalle> GetVentasCombProd(string connectionString, string fechaInicial, string fechaFinal, int gasolinera, string unidad)
        {
            List<VentasCombustibleProductosDetalle> Result = new List<VentasCombustibleProductosDetalle>();
            var param = new DynamicParameters();

            param.Add("@fecha_inicial", fechaInicial, DbType.String);
            param.Add("@fecha_final", fechaFinal, DbType.String);
            param.Add("@cod_gas", gasolinera, DbType.Int32);
            // A null unidad is still added to the parameter set; nothing in this method replaces
            // it with a default.
            param.Add("@unidad", unidad, DbType.String);
            using (IDbConnection db = new SqlConnection(connectionString))
            {
                Result = db.Query<VentasCombustibleProductosDetalle>("sp_consulta_formaspago_tot_combustibleprod_det", param, commandType: CommandType.StoredProcedure).ToList();
            }

            return Result;
        }

        /// <summary>
        /// Despite the Conceptos prefix, this method returns VentasManuales rows, so the
        /// procedure's columns must match that type's properties.
        /// </summary>
        public List<VentasManuales> GetConceptosVManual(string connectionString, string fechaInicial, string fechaFinal, int gasolinera)
        {
            List<VentasManuales> Result = new List<VentasManuales>();
            var param = new DynamicParameters();

            param.Add("@fecha_inicial", fechaInicial, DbType.String);
            param.Add("@fecha_final", fechaFinal, DbType.String);
            param.Add("@cod_gas", gasolinera, DbType.Int32);

            using (IDbConnection db = new SqlConnection(connectionString))
            {
                // The procedure name is a literal and must be spelled exactly as it exists in the
                // database; a mismatch fails only when the call runs.
                Result = db.Query<VentasManuales>("sp_conculta_clientesmanuales", param, commandType: CommandType.StoredProcedure).ToList();
            }

            return Result;
        }

        /// <summary>
        /// Date range and station only; rows are mapped onto VentasFacturas.
        /// </summary>
        public List<VentasFacturas> GetVentasFacturas(string connectionString, string fechaInicial, string fechaFinal, int gasolinera)
        {
            List<VentasFacturas> Result = new List<VentasFacturas>();
            var param = new DynamicParameters();

            param.Add("@fecha_inicial", fechaInicial, DbType.String);
            param.Add("@fecha_final", fechaFinal, DbType.String);
            param.Add("@cod_gas", gasolinera, DbType.Int32);

            using (IDbConnection db = new SqlConnection(connectionString))
            {
                // A column with no matching property on VentasFacturas is ignored by Dapper, and a
                // property with no matching column keeps its default value.
                Result = db.Query<VentasFacturas>("sp_consulta_ventasfacturas", param, commandType: CommandType.StoredProcedure).ToList();
            }

            return Result;
        }
    }
}
