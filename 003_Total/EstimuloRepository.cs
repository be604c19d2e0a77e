/*
 * Runs sp_consulta_estimulo for a date range with two numeric values and returns its rows as
 * Estimulo objects. The connection exists only for the duration of the call.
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
    public class EstimuloRepository
    {
        public List<Estimulo> GetVentasEstimulo(string connectionString, string fechaInicial, string fechaFinal, double estimulo87, double estimulo91)
        {
            List<Estimulo> ventas = new List<Estimulo>();

            var parameters = new DynamicParameters();
            parameters.Add("@Inicial", fechaInicial, DbType.String);
            parameters.Add("@Final", fechaFinal, DbType.String);
            // estimulo87 and estimulo91 arrive as doubles but are sent typed as DbType.Decimal.
            // The two dates go through as strings for the procedure to interpret.
            parameters.Add("@Est87", estimulo87, DbType.Decimal);
            parameters.Add("@Est91", estimulo91, DbType.Decimal);
            using (SqlConnection connection = new SqlConnection(connectionString))
            {
                ventas = connection.Query<Estimulo>("sp_consulta_estimulo", parameters, commandType: CommandType.StoredProcedure).ToList();
            }

            return ventas;
        }
    }
}
