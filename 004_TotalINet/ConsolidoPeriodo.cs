/*
 * Month, station, year and total for one row, every field held as a string.
 */
namespace Total.Models
{
    public class ConsolidoPeriodo
    {
        public string Mes { get; set; }
        public string Estacion { get; set; }
        public string Ejercicio { get; set; }
        public string Total { get; set; } 
    }
}
