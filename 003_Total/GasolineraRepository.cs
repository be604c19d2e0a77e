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

        public Estacion GetEstacion(string connectionString, int codgas)
        {

            Estacion estacion = new Estacion();
            var parameters = new DynamicParameters();
            parameters.Add("@codgas", codgas, DbType.Int32);

            using (var conn = new SqlConnection(connectionString))
            {
                estacion = conn.Query<Estacion>("sp_consulta_gasolinera", parameters, null, true, null, CommandType.StoredProcedure).FirstOrDefault();
            }

            return estacion;

        }

        public List<Estacion> GetEstaciones(string connectionString)
        {

            List<Estacion> objeto = new List<Estacion>();
            var parameters = new DynamicParameters();


            using (var conn = new SqlConnection(connectionString))
            {
                objeto = conn.Query<Estacion>("sp_consulta_gasolineras", null, null, true, null, CommandType.StoredProcedure).ToList();
            }

            return objeto;
        }

        public CentroCostos GetCentroCosto(string connectionString, int codgas)
        {

            CentroCostos objeto = new CentroCostos();
            var parameters = new DynamicParameters();
            parameters.Add("@codgas", codgas, DbType.Int32);

            using (var conn = new SqlConnection(connectionString))
            {
                objeto = conn.Query<CentroCostos>("sp_consulta_centrocostosac", parameters, null, true, null, CommandType.StoredProcedure).FirstOrDefault();
            }

            return objeto;

        }

        public List<CentroCostos>GetCentroCostos(string connectionString)
        {

            List<CentroCostos> objeto = new List<CentroCostos>();
            var parameters = new DynamicParameters();        
            
            using (var conn = new SqlConnection(connectionString))
            {
                objeto = conn.Query<CentroCostos>("sp_consulta_centrocostos", null, null, true, null, CommandType.StoredProcedure).ToList();
            }

            return objeto;
        }

        public TipoCambio GetTipoDeCambio(string connectionString, int codgas)
        {
            TipoCambio tipocambio = new TipoCambio();
            var parameters = new DynamicParameters();
            parameters.Add("@Gasolinera", codgas, DbType.Int32);

            using (var conn = new SqlConnection(connectionString))
            { 
                tipocambio = conn.Query<TipoCambio>("sp_consulta_tipo_cambio", parameters, null, true, null, CommandType.StoredProcedure).FirstOrDefault();
            }

            return tipocambio;

        }

        public List<Responsable> GetResponsables(string connectionString, int codgas)
        {

            List<Responsable> objeto = new List<Responsable>();
            var parameters = new DynamicParameters();
            parameters.Add("@Gasolinera", codgas, DbType.Int32);

            using (var conn = new SqlConnection(connectionString))
            {
                objeto = conn.Query<Responsable>("sp_consulta_responsables", parameters, null, true, null, CommandType.StoredProcedure).ToList();
            }

            return objeto;

        }

        public List<Bombas>getIslas(string connectionString, int gasolinera)
        { 
        var parameters = new DynamicParameters();
        parameters.Add("@CodigoEstacion", gasolinera, DbType.Int32);


            List<Bombas> bombas = new List<Bombas>();

            using (var conn = new SqlConnection(connectionString))
            {
                bombas = conn.Query<Bombas>("sp_consulta_Islas", parameters, null, true, null, CommandType.StoredProcedure).ToList();
            }

            return bombas;


        }

        public RespuestaProcedimiento SetResponsableAsignacion(string connectionString, DCPeticionAsignar data)
        {

            var parameters = new DynamicParameters();
            parameters.Add("@Gasolinera", data.Gasolinera, DbType.Int32);
            parameters.Add("@Fecha", data.Fecha, DbType.String);
            parameters.Add("@Turno", data.Turno, DbType.Int32);
            parameters.Add("@Isla", data.Isla, DbType.Int32);
            parameters.Add("@Responsable", data.Responsable, DbType.Int32);
            parameters.Add("@Nombre", data.Nombre, DbType.String);

            RespuestaProcedimiento rsata;


            using (var conn = new SqlConnection(connectionString))
            {

                rsata = conn.Query<RespuestaProcedimiento>("sp_asignar_vendedor", parameters, null, true, null, CommandType.StoredProcedure).FirstOrDefault();

            }

            return rsata;



        }

        public List<Asignacion>GetAsignaciones(string connectionString,Asignacion data)
        {

            List<Asignacion> asignaciones = new List<Asignacion>();

            var parameters = new DynamicParameters();
            parameters.Add("@Gasolinera", data.Gasolinera, DbType.Int32);
            parameters.Add("@Fecha", data.Fecha, DbType.String);
            parameters.Add("@Turno", data.Turno, DbType.Int32);

            using (var conn = new SqlConnection(connectionString))
            {


                asignaciones = conn.Query<Asignacion>("sp_consulta_Asignaciones", parameters, null, true, null, CommandType.StoredProcedure).ToList();

            }

            return asignaciones;
        }
    }





   
}
