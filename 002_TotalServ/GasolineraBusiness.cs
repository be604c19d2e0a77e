using System.Collections.Generic;
using Total.Data;
using Total.Models;
using Total.Models.Common;
using Total.Models.Peticiones;

namespace Total.Business
{
    public class GasolineraBusiness
    {
        string ConnectionSringTG;
        string ConnectionSringEstacion;
        string ConnectionSringCG;

        public GasolineraRepository Repository { get; set; }
        public DataRepository DataRepository { get; set; }

        public GasolineraBusiness()
        {
            Repository = new GasolineraRepository();
            DataRepository = new DataRepository();
        }

        public Estacion GetEstacion(int gasolinera)
        {
            ConnectionSringTG = DataRepository.ConexioTG();
            var rta = Repository.GetEstacion(ConnectionSringTG, gasolinera);
            return rta;
        }

        public List<Estacion> GetEstacionesCG()
        {
            ConnectionSringCG = DataRepository.ConexioTG();
            return Repository.GetEstaciones(ConnectionSringCG);
        }
        /*
        *Centro de Costos
        */
        public CentroCostos GetCC(int gasolinera)
        {
            ConnectionSringTG = DataRepository.ConexioTG();
            return Repository.GetCentroCost(ConnectionSringTG, gasolinera);
        }

        public List<CentroCostos> GetCCON()
        {
            ConnectionSringCG = DataRepository.ConexioTG();
            return Repository.GetCentroCostos(ConnectionSringCG);
        }


        public TipoCambio GetTipoDeCambio(int gasolinera)
        {
            ConnectionSringTG = DataRepository.ConexioTG();
            var rta = Repository.GetTipoDeCambio(ConnectionSringTG, gasolinera);
            return rta;
        }

        public List<Responsable> GetResponsables(int gasolinera)
        {
            ConnectionSringTG = DataRepository.ConexioTG();
            return Repository.GetResponsables(ConnectionSringTG, gasolinera);
        }
        /*
        * Islas
        */
        public List<Bombas> getIslas(int gasolinera)
        {
            ConnectionSringTG = DataRepository.ConexioTG();
            var rta = Repository.getIslas(ConnectionSringTG, gasolinera);
            return rta;
        }


        public RespuestaProcedimiento SetResponsableAsignacion(DCPeticionAsignar data)
        {
            ConnectionSringTG = DataRepository.ConexioTG();
            return Repository.SetResponsableAsignacion(ConnectionSringTG, data);
        }
        public List<Asignacion> GetAsignaciones(Asignacion data)
        {
            ConnectionSringTG = DataRepository.ConexioTG();
            return Repository.GetAsignaciones(ConnectionSringTG, data);
        }

    }
}
