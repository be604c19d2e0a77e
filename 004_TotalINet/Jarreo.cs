/*
 * Jarreo record per station, shift, pump and product, spanning Fecha to FechaFin, with a text hour
 * and quantity and total as doubles.
 */
namespace Total.Models
{
    public class Jarreo
    {
        public int Transaccion { get; set; }
        public int Gasolinera { get; set; }
        public string Fecha { get; set; }
        public string FechaFin { get; set; }
        public string Hora { get; set; }
        public int Turno { get; set; }
        public int Bomba { get; set; }
        public int Producto { get; set; }
        public string Descripcion { get; set; }
        public double Cantidad { get; set; }
        public double Total { get; set; }
    }
}
