/*
 * Gets stimulus sales for a date range. GetEstimulo reads the TG connection string, then passes
 * the range and the two values estimulo87 and estimulo91 unchanged to
 * EstimuloRepository.GetVentasEstimulo.
 */
using Total.Data;
using System.Collections.Generic;
using Total.Models;
namespace Total.Business
{
    public class EstimuloBusiness
    {
        string ConnectionStringTG;
        public DataRepository DataRepository { get; set; }
        public EstimuloRepository EstimuloRepository { get; set; }

        public EstimuloBusiness() {
            DataRepository = new DataRepository();
            EstimuloRepository = new EstimuloRepository();
        }

        public List<Estimulo> GetEstimulo(string fechaInicial, string fechaFinal, double estimulo87, double estimulo91)
        {
            ConnectionStringTG = DataRepository.ConexionTG();
            return EstimuloRepository.GetVentasEstimulo(ConnectionStringTG, fechaInicial,fechaFinal,estimulo87,estimulo91);
        }
    }
}
