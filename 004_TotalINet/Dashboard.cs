/*
 * Compact station, product and tank key, with int codes and text names.
 */
namespace Total.Models
{
    public class Dashboard
    {
        public int CodGas { get; set; }
        public string Estacion { get; set; }
        public int CodProducto { get; set; }
        public string Producto { get; set; }
        public int NroTanque { get; set; }
    }
}
