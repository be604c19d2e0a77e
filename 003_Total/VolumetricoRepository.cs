/*
 * Runs the stored procedure sp_volumetricos_pendientes through Dapper and returns its rows mapped
 * to VolumetricoPendiente objects.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using Dapper;
using Total.Models;

namespace Total.Data
{
    public class VolumetricoRepository
    {
        public List<VolumetricoPendiente> GetVolumetricosPendientes(string connectionString)
        {
            var resultado = new List<VolumetricoPendiente>();
            // Dapper opens the closed connection for the query; the using block disposes it
            // afterward.
            using (var conexion = new SqlConnection(connectionString))
            {
                // ToList materializes every row before the connection is disposed.
                resultado = conexion
                    .Query<VolumetricoPendiente>("sp_volumetricos_pendientes", commandType: CommandType.StoredProcedure)
                    .ToList();
            }
            return resultado;
        }
    }
}
