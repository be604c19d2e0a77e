/*
 * Looks up the pumps of one station. The constructor creates its own pair of repositories, and
 * ObtenerBombas reads the central connection string from DataRepository on every call before
 * passing it and the station code to BombasRepository.
 */
using System.Collections.Generic;
using Total.Data;
using Total.Models;

namespace Total.Business
{
    public class BombasBusiness
    {
        string ConnectionStringCentral;
        string ConnectionStringEstacion;
        string ConnectionStringTG;
        public BombasRepository Repository { get; set; }
        public DataRepository DataRepository { get; set; }

        public BombasBusiness()
        {
            Repository = new BombasRepository();
            DataRepository = new DataRepository();
        }

        public List<Bombas> ObtenerBombas(int gasolinera)
        {
            ConnectionStringCentral = DataRepository.ConexionCentral();
            return Repository.ObtenerBombas(ConnectionStringCentral, gasolinera);
        }

    }
}
