/*
 * Reports bank deposits by passing a freshly read TG connection string to DepositosRepository.
 * GetDepositos works on a single date, and GetDepositosEstacion works on one station over a date
 * range. Dates stay strings and are neither parsed nor checked here, so their format is whatever
 * the repository expects.
 */
using Total.Data;
using System.Collections.Generic;
using Total.Models.Reportes;
namespace Total.Business
{
    public class DepositosBusiness
    {
        string ConnectionStringTG;
        public DataRepository DataRepository { get; set; }
        public DepositosRepository DepositosRepository { get; set; }


        public DepositosBusiness()
        {
            DataRepository = new DataRepository();
            DepositosRepository = new DepositosRepository();
        }
        public List<Depositos> GetDepositos(string fecha)
        {
            ConnectionStringTG = DataRepository.ConexionTG();
            return DepositosRepository.GetDepositos(ConnectionStringTG, fecha);
        }
        public List<DepositosEstacion> GetDepositosEstacion(int gasolinera, string fechaInicial, string fechaFinal)
        {
            ConnectionStringTG = DataRepository.ConexionTG();
            return DepositosRepository.GetDepositosEstacion(ConnectionStringTG,gasolinera, fechaInicial,  fechaFinal);
        }
    }
}
