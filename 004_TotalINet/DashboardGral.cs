/*
 * Tank reading row with volume, water, temperature, capacity levels and a percentage. Volumen and
 * the three totals are doubles and the rest decimals; C# has no implicit conversion between the
 * two, so mixing them needs explicit casts.
 */
namespace Total.Models
{
    public class DashboardGral
    {
        public int Transaccion { get; set; }
        /// <summary>
        /// Unlike Dashboard, CodGas and NroTanque are strings in this class.
        /// </summary>
        public string CodGas { get; set; }
        public string NroTanque { get; set; }
        public string Estacion { get; set; }
        public int CodTanque { get; set; }
        public double Volumen { get; set; }
        public decimal VolumenCxT { get; set; }
        public decimal Agua { get; set; }
        public decimal Temperatura { get; set; }
        public string Fecha { get; set; }
        public int CodProducto { get; set; }
        public string Producto { get; set; }
        public decimal CapacidadMax { get; set; }
        public decimal CapacidadOcu { get; set; }
        public decimal CapacidadOpe { get; set; }
        public decimal CapacidadUti { get; set; }
        public decimal CapacidadFon { get; set; }
        public decimal VolMinimo { get; set; }
        public decimal Porcentaje { get; set; }
        /// <summary>
        /// These three totals use lower-camel names, so name-based mapping must match the casing.
        /// </summary>
        public double totalMaxima { get; set; }
        public double totalSper { get; set; }
        public double totalDiesel { get; set; }
    }
}
