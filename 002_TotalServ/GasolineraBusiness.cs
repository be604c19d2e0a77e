/*
 * Station-level queries and updates over GasolineraRepository, covering station records, cost
 * centers, exchange rate, responsible staff, islands and staff assignments. Every method reads the
 * TG connection string from DataRepository when called and stores it in a field. It then passes
 * that string and the caller's arguments to a matching repository method. Nothing is cached
 * between calls.
 */
using System.Collections.Generic;
using Total.Data;
using Total.Models;
using Total.Models.Common;
using Total.Models.Peticiones;

namespace Total.Business
{
    public class GasolineraBusiness
    {
        string ConnectionStringTG;
        string ConnectionStringEstacion;
        string ConnectionStringCG;

        public GasolineraRepository Repository { get; set; }
        public DataRepository DataRepository { get; set; }

        public GasolineraBusiness()
        {
            Repository = new GasolineraRepository();
            DataRepository = new DataRepository();
        }

        public Estacion GetEstacion(int gasolinera)
        {
            ConnectionStringTG = DataRepository.ConexionTG();
            return Repository.GetEstacion(ConnectionStringTG, gasolinera);
        }

        /// <summary>
        /// Unlike GetEstacion, this takes no station code and returns whatever list GetEstaciones
        /// yields.
        /// </summary>
        public List<Estacion> GetEstacionesCG()
        {
            ConnectionStringCG = DataRepository.ConexionTG();
            return Repository.GetEstaciones(ConnectionStringCG);
        }
        /*
        *Centro de Costos
        */
        public CentroCostos GetCentroCosto(int gasolinera)
        {
            ConnectionStringTG = DataRepository.ConexionTG();
            return Repository.GetCentroCosto(ConnectionStringTG, gasolinera);
        }

        public List<CentroCostos> GetCentroCostos()
        {
            ConnectionStringCG = DataRepository.ConexionTG();
            return Repository.GetCentroCostos(ConnectionStringCG);
        }


        public TipoCambio GetTipoDeCambio(int gasolinera)
        {
            ConnectionStringTG = DataRepository.ConexionTG();
            return Repository.GetTipoDeCambio(ConnectionStringTG, gasolinera);
        }

        public List<Responsable> GetResponsables(int gasolinera)
        {
            ConnectionStringTG = DataRepository.ConexionTG();
            return Repository.GetResponsables(ConnectionStringTG, gasolinera);
        }
        /*
        * Islas
        */
        public List<Bombas> getIslas(int gasolinera)
        {
            ConnectionStringTG = DataRepository.ConexionTG();
            return Repository.getIslas(ConnectionStringTG, gasolinera);
        }


        /// <summary>
        /// The request object goes to the repository without any validation here, and the caller
        /// reads the outcome from the returned RespuestaProcedimiento.
        /// </summary>
        public RespuestaProcedimiento SetResponsableAsignacion(DCPeticionAsignar data)
        {
            ConnectionStringTG = DataRepository.ConexionTG();
            return Repository.SetResponsableAsignacion(ConnectionStringTG, data);
        }
        /// <summary>
        /// An Asignacion instance acts as the query filter and is passed whole to the repository.
        /// </summary>
        public List<Asignacion> GetAsignaciones(Asignacion data)
        {
            ConnectionStringTG = DataRepository.ConexionTG();
            return Repository.GetAsignaciones(ConnectionStringTG, data);
        }

    }
}
