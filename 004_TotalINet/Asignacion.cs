/*
 * Data holder pairing the integer codes Gasolinera, Turno, Isla and Responsable with a text Fecha
 * and a DateTime FechaAsignacion.
 */
using System;

namespace Total.Models
{
    public class Asignacion
    {
        public int   Gasolinera {get; set; }
        public string   Fecha {get; set;}
        public int    Turno {get; set; }
        public int    Isla {get; set;}
        public int Responsable { get; set; }
        public string Nombre { get; set; }
        public DateTime FechaAsignacion { get; set; }
    }
}
