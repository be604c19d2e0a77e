using Total.Data;
using System.Collections.Generic;
using Total.Models.Reportes;
namespace Total.Business
{
    public class DepositosBusiness
    {
        string ConnectionSringTG;
        public DataRepository DataRepository { get; set; }
        public DepositosRepository DepositosRepository { get; set; }


        public DepositosBusiness()
        {
            DataRepository = new DataRepository();
            DepositosRepository = new DepositosRepository();
        }
        public List<Depositos> GetDepositos(string fecha)
        {
            ConnectionSringTG = DataRepository.ConexioTG();
            var rta = DepositosRepository.GetDepositos(ConnectionSringTG, fecha);
            return rta;
        }
        public List<DepositosEstacion> GetDepositosEstacion(int gasolinera, string fechaInicial, string fechaFinal)
        {
            ConnectionSringTG = DataRepository.ConexioTG();
            var rta = DepositosRepository.GetDepositosEstacion(ConnectionSringTG,gasolinera, fechaInicial,  fechaFinal);
            return rta;
        }
    }
}
