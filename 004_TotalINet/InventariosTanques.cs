/*
 * Tank inventory summary per station and product; capacity, volume, percentage, days of inventory,
 * average and state are all strings, so sorting or math needs parsing first.
 */
namespace Total.Models
{
    public class InventariosTanques
    {      
        public int CodigoGasolinera { get; set; }
        public string Estacion { get; set; }
        public string CodProd { get; set; }
        public string Producto { get; set; }
        public string CapacidadOpe { get; set; }
        public string Volumen { get; set; }
        public string TotalizadoEst { get; set; }
        public string Porcentaje { get; set; }
        public string DiasInventario { get; set; }
        public string Promedio { get; set; }
        public string Estado { get; set; }
    }
}
