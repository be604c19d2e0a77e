using System.Collections.Generic;
using Total.Data;
using Total.Models;

namespace Total.Business
{
    public class BombasBusiness
    {
        string ConnectionSringCentral;
        string ConnectionSringEstacion;
        string ConnectionSringTG;
        public BombasRepository Repository { get; set; }
        public DataRepository DataRepository { get; set; }

        public BombasBusiness()
        {
            Repository = new BombasRepository();
            DataRepository = new DataRepository();
        }

        public List<Bombas> ObtenerBombas(int gasolinera)
        {
            ConnectionSringCentral = DataRepository.ConexionCentral();
            var rta = Repository.ObtenerBomas(ConnectionSringCentral, gasolinera);
            return rta;
        }

    }
}
