/*
 * Total per date, station and product, with int codes, the date as text and a FechaName.
 */
namespace Total.Models
{
    public class LogisticaTotalesCatalogo
    {
        public string Fecha { get; set; }
        public int CodGasolinera { get; set; }
        public string Estacion { get; set; }
        public double TotalizadoEst { get; set; }
        public string Producto { get; set; }
        public int CodProducto { get; set; }
        public string FechaName { get; set; }
    }
}
