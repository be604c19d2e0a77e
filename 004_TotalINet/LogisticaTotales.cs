/*
 * Station sales total for a date, as a DateTime plus a text FechaName.
 */
using System;

namespace Total.Models
{
    public class LogisticaTotales
    {
        public DateTime Fecha { get; set; }
        public string FechaName { get; set; }
        public string Estacion { get; set; }
        public double VentasTotales { get; set; }
    }
}
