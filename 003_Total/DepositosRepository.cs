/*
 * Fetches deposit reports through two stored procedures: one for a single date, and one for a
 * station over a date range. Dates are passed as strings, so their format has to be one the
 * procedures accept. Each call opens and disposes its own connection.
 */
using Dapper;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using Total.Models.Reportes;

namespace Total.Data
{
    public class DepositosRepository
    {
        public List<Depositos> GetDepositos(string connectionString, string fecha)
        {
            List<Depositos> depositos = new List<Depositos>();

            // The catch block rethrows with a bare throw, so a database error reaches the caller
            // with its original stack trace, and no list is returned on failure.
            try
            {
                var parameters = new DynamicParameters();
                parameters.Add("@fecha", fecha, DbType.String);
                using (SqlConnection connection = new SqlConnection(connectionString))
                {
                    depositos = connection.Query<Depositos>("sp_consulta_depositos", parameters, commandType: CommandType.StoredProcedure).ToList();
                }
            }
            catch (Exception)
            {
                throw;
            }

            return depositos;
        }

        public List<DepositosEstacion> GetDepositosEstacion(string connectionString, int gasolinera, string fechaInicial, string fechaFinal)
        {
            List<DepositosEstacion> depositos = new List<DepositosEstacion>();

            var parameters = new DynamicParameters();
            parameters.Add("@fecha_inicial", fechaInicial, DbType.String);
            parameters.Add("@fecha_final", fechaFinal, DbType.String);
            // The station code is sent as Int32, while both dates go through unchanged for the
            // procedure to parse. The result is an empty list when the procedure returns no rows.
            parameters.Add("@cod_gas", gasolinera, DbType.Int32);
            using (SqlConnection connection = new SqlConnection(connectionString))
            {
                depositos = connection.Query<DepositosEstacion>("sp_estaciones_depositos", parameters, commandType: CommandType.StoredProcedure).ToList();
            }

            return depositos;
        }
    }
}
