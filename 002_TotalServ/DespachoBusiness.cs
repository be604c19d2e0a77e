/*
 * Retrieves dispatch data for a station. The list for one pump and a single dispatch by
 * transaction number both come through the central connection. Jarreo records for a date span come
 * through the TG connection. Each method reads its connection string from DataRepository just
 * before it delegates to DespachoRepository.
 */
using Total.Data;
using System.Collections.Generic;
using Total.Models;

namespace Total.Business
{
    public class DespachoBusiness
    {
        string ConnectionStringCentral;
        string ConnectionStringEstacion;
        string ConnectionStringTG;
        public DespachoRepository Repository { get; set; }
        public DataRepository DataRepository { get; set; }

        public DespachoBusiness()
        {
            Repository = new DespachoRepository();
            DataRepository = new DataRepository();
        }

        public List<Despacho> ObtenerDespachos(int gasolinera, int bomba)
        {
           
                ConnectionStringCentral = DataRepository.ConexionCentral();
                return Repository.ObtenerDespachos(ConnectionStringCentral, gasolinera, bomba);

               
            
        }

        public Despacho ObtenerDespacho(int gasolinera, int transaccion)
        {
            ConnectionStringCentral = DataRepository.ConexionCentral();
            return Repository.ObtenerDespacho(ConnectionStringCentral, gasolinera, transaccion);
        }

        /// <summary>
        /// Dates are forwarded as strings with no parsing or range check here. fecha and fechaFin
        /// reach the repository in that order, after the station code.
        /// </summary>
        public List<Jarreo> getJarreos(
            int codigoEstacion, 
            string fecha, 
            string fechaFin
        ){
            ConnectionStringTG = DataRepository.ConexionTG();
            return Repository.getJarreos(
                ConnectionStringTG, 
                codigoEstacion,  
                fecha, 
                fechaFin);
        }

    }
}
