/*
 * Reads station data for a fuel-station system from SQL Server through stored procedures, using
 * Dapper to map result rows onto model objects, and records one seller assignment. Every method
 * takes the connection string from its caller, opens its own connection, runs one procedure and
 * disposes the connection before returning, so the class holds no state and calls can come in any
 * order. Single-record lookups return the first row or null when nothing comes back. List lookups
 * return an empty list when there are no rows.
 */
using System.Collections.Generic;
using Total.Models;
using Dapper;
using System.Data.SqlClient;
using System;
using System.Linq;
using System.Data;
using Total.Models.Peticiones;
using Total.Models.Common;

namespace Total.Data
{
    public  class GasolineraRepository
    {

        /// <summary>
        /// Looks up one station by its numeric code with sp_consulta_gasolinera and returns the
        /// first row, or null if the code matches nothing.
        /// </summary>
        public Estacion GetEstacion(string connectionString, int codgas)
        {

            // This instance is replaced by the query result, so callers still get null, not an
            // empty object, when no row comes back.
            Estacion estacion = new Estacion();
            var parameters = new DynamicParameters();
            // The name must match the procedure's own parameter: the station code goes in as
            // @codgas here, as @Gasolinera in other methods and as @CodigoEstacion in getIslas.
            parameters.Add("@codgas", codgas, DbType.Int32);

            using (var conn = new SqlConnection(connectionString))
            {
                // Dapper opens the closed connection for the call, and the using block disposes it
                // afterwards, even if the query throws.
                estacion = conn.Query<Estacion>("sp_consulta_gasolinera", parameters, commandType: CommandType.StoredProcedure).FirstOrDefault();
            }

            return estacion;

        }

        /// <summary>
        /// Returns every row of sp_consulta_gasolineras. The procedure takes no parameters.
        /// </summary>
        public List<Estacion> GetEstaciones(string connectionString)
        {

            List<Estacion> estaciones = new List<Estacion>();


            using (var conn = new SqlConnection(connectionString))
            {
                estaciones = conn.Query<Estacion>("sp_consulta_gasolineras", commandType: CommandType.StoredProcedure).ToList();
            }

            return estaciones;
        }

        /// <summary>
        /// Gets the cost-centre row tied to one station code, or null if there is none.
        /// </summary>
        public CentroCostos GetCentroCosto(string connectionString, int codgas)
        {

            CentroCostos centroCostos = new CentroCostos();
            var parameters = new DynamicParameters();
            parameters.Add("@codgas", codgas, DbType.Int32);

            using (var conn = new SqlConnection(connectionString))
            {
                centroCostos = conn.Query<CentroCostos>("sp_consulta_centrocostosac", parameters, commandType: CommandType.StoredProcedure).FirstOrDefault();
            }

            return centroCostos;

        }

        /// <summary>
        /// Lists all cost centres from sp_consulta_centrocostos, with no filter.
        /// </summary>
        public List<CentroCostos>GetCentroCostos(string connectionString)
        {

            List<CentroCostos> centrosCostos = new List<CentroCostos>();
            
            using (var conn = new SqlConnection(connectionString))
            {
                centrosCostos = conn.Query<CentroCostos>("sp_consulta_centrocostos", commandType: CommandType.StoredProcedure).ToList();
            }

            return centrosCostos;
        }

        /// <summary>
        /// Gets the exchange-rate row for one station with sp_consulta_tipo_cambio. Returns null
        /// when the procedure yields no row.
        /// </summary>
        public TipoCambio GetTipoDeCambio(string connectionString, int codgas)
        {
            TipoCambio tipocambio = new TipoCambio();
            var parameters = new DynamicParameters();
            parameters.Add("@Gasolinera", codgas, DbType.Int32);

            using (var conn = new SqlConnection(connectionString))
            { 
                tipocambio = conn.Query<TipoCambio>("sp_consulta_tipo_cambio", parameters, commandType: CommandType.StoredProcedure).FirstOrDefault();
            }

            return tipocambio;

        }

        /// <summary>
        /// Lists the responsible people for one station, or an empty list if there are none.
        /// </summary>
        public List<Responsable> GetResponsables(string connectionString, int codgas)
        {

            List<Responsable> responsables = new List<Responsable>();
            var parameters = new DynamicParameters();
            parameters.Add("@Gasolinera", codgas, DbType.Int32);

            using (var conn = new SqlConnection(connectionString))
            {
                responsables = conn.Query<Responsable>("sp_consulta_responsables", parameters, commandType: CommandType.StoredProcedure).ToList();
            }

            return responsables;

        }

        /// <summary>
        /// Lists the islands of one station, with each row mapped onto the Bombas model.
        /// </summary>
        public List<Bombas>getIslas(string connectionString, int gasolinera)
        { 
        var parameters = new DynamicParameters();
        parameters.Add("@CodigoEstacion", gasolinera, DbType.Int32);


            List<Bombas> islas = new List<Bombas>();

            using (var conn = new SqlConnection(connectionString))
            {
                islas = conn.Query<Bombas>("sp_consulta_Islas", parameters, commandType: CommandType.StoredProcedure).ToList();
            }

            return islas;


        }

        /// <summary>
        /// Assigns a responsible person to an island for a station, date and shift through
        /// sp_asignar_vendedor. Returns the procedure's first result row, or null if it returns
        /// none.
        /// </summary>
        public RespuestaProcedimiento SetResponsableAsignacion(string connectionString, DCPeticionAsignar data)
        {

            var parameters = new DynamicParameters();
            parameters.Add("@Gasolinera", data.Gasolinera, DbType.Int32);
            // The date is sent as text, so its format is whatever the caller put in data.Fecha.
            parameters.Add("@Fecha", data.Fecha, DbType.String);
            parameters.Add("@Turno", data.Turno, DbType.Int32);
            parameters.Add("@Isla", data.Isla, DbType.Int32);
            parameters.Add("@Responsable", data.Responsable, DbType.Int32);
            parameters.Add("@Nombre", data.Nombre, DbType.String);

            RespuestaProcedimiento respuesta;


            using (var conn = new SqlConnection(connectionString))
            {

                respuesta = conn.Query<RespuestaProcedimiento>("sp_asignar_vendedor", parameters, commandType: CommandType.StoredProcedure).FirstOrDefault();

            }

            return respuesta;



        }

        /// <summary>
        /// Only Gasolinera, Fecha and Turno are read from data, as filters for
        /// sp_consulta_Asignaciones. Its other fields are ignored.
        /// </summary>
        public List<Asignacion>GetAsignaciones(string connectionString,Asignacion data)
        {

            List<Asignacion> asignaciones = new List<Asignacion>();

            var parameters = new DynamicParameters();
            parameters.Add("@Gasolinera", data.Gasolinera, DbType.Int32);
            parameters.Add("@Fecha", data.Fecha, DbType.String);
            parameters.Add("@Turno", data.Turno, DbType.Int32);

            using (var conn = new SqlConnection(connectionString))
            {


                asignaciones = conn.Query<Asignacion>("sp_consulta_Asignaciones", parameters, commandType: CommandType.StoredProcedure).ToList();

            }

            return asignaciones;
        }
    }





   
}
