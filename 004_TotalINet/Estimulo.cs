/*
 * Per-station, per-product stimulus row: volume split into Menores_150 and Mayores_150, own
 * consumption, calibration, a quota, a volumetric figure and the resulting amount, all as doubles.
 */
namespace Total.Models
{
    public class Estimulo
    {
        public string Estacion { get; set; }
        public string Gasolinera { get; set; }
        public string FechaCorte { get; set; }
        public string PermisoCRE { get; set; }
        public string Producto { get; set; }
        public string CveProducto { get; set; }
        public double Menores_150 { get; set; }
        public double Mayores_150 { get; set; }
        public double ConsumosPropios { get; set; }
        public double Calibracion { get; set; }
        public double CuotaEstimulo { get; set; }       
        public double Volumen { get; set; }
        public double VolumenVolumetrico { get; set; }
        /// <summary>
        /// Variacion is stored next to Volumen and VolumenVolumetrico; nothing in this class
        /// computes it.
        /// </summary>
        public double Variacion { get; set; }
        public double ImporteEstimulo { get; set; }
    }
}
