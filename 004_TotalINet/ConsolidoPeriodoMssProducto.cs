/*
 * Per-product monthly row: unlike ConsolidoPeriodoMss, the period is a string Periodo and the
 * total a string, while days stay ints.
 */
namespace Total.Models
{
    public class ConsolidoPeriodoMssProducto
    {
        public string Mes { get; set; }
        public string Estacion { get; set; }
        public string Ejercicio { get; set; }
        public string Total { get; set; }
        public int DiasTrabajados { get; set; }
        public int DiasTotalesMes { get; set; }
        public string Producto { get; set; }
        public string Periodo { get; set; }
    }
}
