/*
 * Same fields and types as ConceptosValores, declared as a separate class with no inheritance
 * between the two.
 */
namespace Total.Models
{
    public class ConceptosValoresTotalizado
    {
        public int CodEstacion { get; set; }
        public string Fecha { get; set; }
        public string Estacion { get; set; }
        public int Turno { get; set; }
        public string Tipo { get; set; }
        public string Concepto { get; set; }
        public double Total { get; set; }
    }
}
