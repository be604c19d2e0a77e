/*
 * Runs two dashboard stored procedures: one returns tank rows with no filter, and the other
 * returns a single summary row for a station and tank. Each call creates and disposes a connection
 * from the connection string the caller passes in.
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
    public class DashboardRepository
    {
        public List<Dashboard> GetDashboardTanquesGral(string connectionString)
        {
            List<Dashboard> dashboardTanques = new List<Dashboard>();

            using (SqlConnection connection = new SqlConnection(connectionString))
            {
                dashboardTanques = connection.Query<Dashboard>("sp_tanques", commandType: CommandType.StoredProcedure).ToList();
            }

            return dashboardTanques;
        }

        /// <summary>
        /// Returns null when sp_consulta_dashboard yields no rows, and any rows after the first are
        /// discarded.
        /// </summary>
        public DashboardGral GetDashboardGral(string connectionString, int CodGas, int NroTanque)
        {
            DashboardGral dashboardGral = new DashboardGral();

            // The parameter names must match the ones the procedure declares, @Codgas and
            // @NroTanque.
            var parameters = new DynamicParameters();
            parameters.Add("@Codgas", CodGas, DbType.String);
            parameters.Add("@NroTanque", NroTanque, DbType.String);

            using (SqlConnection connection = new SqlConnection(connectionString))
            {
                dashboardGral = connection.Query<DashboardGral>("sp_consulta_dashboard", parameters, commandType: CommandType.StoredProcedure).FirstOrDefault();
            }

            return dashboardGral;
        }
    }
}
