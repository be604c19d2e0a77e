using Total.Data;
using System.Collections.Generic;
using Total.Models;

namespace Total.Business
{
    public class DespachoBusiness
    {
        string ConnectionSringCentral;
        string ConnectionSringEstacion;
        string ConexioTG;
        public DespachoRepository Repository { get; set; }
        public DataRepository DataRepository { get; set; }

        public DespachoBusiness()
        {
            Repository = new DespachoRepository();
            DataRepository = new DataRepository();
        }

        public List<Despacho> ObtenerDespachos(int gasolinera, int bomba)
        {
           
                ConnectionSringCentral = DataRepository.ConexionCentral();
                return Repository.ObtenerDespachos(ConnectionSringCentral, gasolinera, bomba);

               
            
        }

        public Despacho ObtenerDespacho(int gasolinera, int transaccion)
        {
            ConnectionSringCentral = DataRepository.ConexionCentral();
            return Repository.ObtenerDespacho(ConnectionSringCentral, gasolinera, transaccion);
        }

        public List<Jarreo> getJarreos(
            int codigoEstacion, 
            string fecha, 
            string fechaFin
        ){
            ConexioTG = DataRepository.ConexioTG();
            var rta = Repository.getJarreos(
                ConexioTG, 
                codigoEstacion,  
                fecha, 
                fechaFin);
            return rta;
        }

    }
}
