/*
 * Weekly total per product and zone: week, annf, product code and zone are ints, and the total is
 * a string.
 */
namespace Total.Models
{
    public class ConsolidoSemanal
    {
        public int Semana { get; set; }
        public string TotalSemanal { get; set; }
        public int CodProducto { get; set; }
        public int annf { get; set; }
        public string Producto { get; set; }
        public int Zona { get; set; }
    }
}
