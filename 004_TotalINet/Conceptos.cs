/*
 * One line item for the conceptos list of JsonItimbre: quantity, unit value and amount are
 * strings, and its taxes nest in Impuestos.
 */
namespace Total.Models
{
    public class Conceptos
    {
        public string ClaveProdServ { get; set; } 
        public string ClaveUnidad { get; set; }
        public string NoIdentificacion { get; set; } 
        public string unidad { get; set; } 
        public string Cantidad { get; set; } 
        public string descripcion { get; set; }  
        public string ValorUnitario { get; set; }
        public string Importe { get; set; }
        public Impuestos Impuestos { get; set; }
    }
}
