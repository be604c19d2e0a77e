/*
 * Same fields as ConsolidoPeriodoMss plus ProductoId and Producto, giving one row per station and
 * product; the fields are redeclared here, not inherited.
 */
namespace Total.Models
{
    public class ConsolidoPeriodoMss3
    {
        public int Perido { get; set; }
        public string Mes { get; set; }
        public string Ejercicio { get; set; }
        public string VentasReales { get; set; }
        public int DiasTrabajados { get; set; }
        public int DiasTotalesMes { get; set; }
        public int CodGasolinera { get; set; }
        public string Estacion { get; set; }
        public string ProyeccionMensual { get; set; }
        public string PresupuestoTotal { get; set; }
        public string Diferencia { get; set; }
        public string PresupuestoPorcentaje { get; set; }
        public string PresupuestoPorcentaje2 { get; set; }
        public int ZonaConso { get; set; }
        /// <summary>
        /// Per-product key; as an int it reads 0 when never set.
        /// </summary>
        public int ProductoId { get; set; }
        public string Producto { get; set; }
    }
}
