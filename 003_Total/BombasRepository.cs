/*
 * Lists the pumps of one station as one row per distinct pair of pump number and island code, read
 * with Dapper on a connection that is opened and disposed inside the call.
 */
using Dapper;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using Total.Models;

namespace Total.Data
{
    public class BombasRepository
    {
        public List<Bombas> ObtenerBombas(string connectionString, int gasolinera)
        {
            List<Bombas> bombas = new List<Bombas>();

            // Descripcion casts nro to CHAR(2), so pump 3 becomes "Bomba 3 " with a trailing
            // space. GROUP BY merges rows that share the same nro and codisl.
            string query = @"
            SELECT nro 'NoBomba' 
	            , 'Bomba ' + CAST(nro AS CHAR(2)) 'Descripcion'
	            , codisl 'CodigoIsla'
            FROM bombas WHERE codgas = @gasolinera
            GROUP BY nro, codisl";

            using (SqlConnection connection = new SqlConnection(connectionString))
            {
                bombas = connection.Query<Bombas>(query, new { gasolinera }).ToList();
            }

            return bombas;
        }
    }
}
