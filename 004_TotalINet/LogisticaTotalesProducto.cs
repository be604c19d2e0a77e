/*
 * Total per date, station and product; here the date is a DateTime and the total a double.
 */
using System;

namespace Total.Models
{
    public class LogisticaTotalesProducto
    {
        public DateTime Fecha { get;  set; }
        public string Estacion { get; set; }
        public string Producto { get; set; }
        public double TotalizadoEst { get; set; }
    }
}
