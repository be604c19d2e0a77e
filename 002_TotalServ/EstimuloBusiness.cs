using Total.Data;
using System.Collections.Generic;
using Total.Models;
namespace Total.Business
{
    public class EstimuloBusines
    {
        string ConnectionSringTG;
        public DataRepository DataRepository { get; set; }
        public EstimuloRepository EstimuloRepository { get; set; }

        public EstimuloBusines() {
            DataRepository = new DataRepository();
            EstimuloRepository = new EstimuloRepository();
        }

        public List<Estimulo> GetEstimulo(string fechaInicial, string fechaFinal, double estimulo87, double estimulo91)
        {
            ConnectionSringTG = DataRepository.ConexioTG();
            var rta = EstimuloRepository.GetVentasEstimulo(ConnectionSringTG, fechaInicial,fechaFinal,estimulo87,estimulo91);
            return rta ;
        }
    }
}
