/*
 * Expense record for a station and shift: Fecha is a DateTime, station code, responsible person
 * and island are strings, and Monto is a double.
 */
using System;

namespace Total.Models
{
    public class GastosAEstacion
    {
        public DateTime Fecha { get; set; }
        public string CodEstacion { get; set; }
        public string Estacion { get; set; }
        public string DesCG { get; set; }
        public int Turno { get; set; }
        public double Monto { get; set; }
        public string Observacion { get; set; }
        public string Responsable { get; set; }
        public string Isla { get; set; }
    }
}
