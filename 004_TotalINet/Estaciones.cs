/*
 * Pairs an EstacionesId with its EstacionesNombre text.
 */
using System;

namespace Total.Models
{
   public class Estaciones
    {
        public Int32 EstacionesId { get; set; }
        public String EstacionesNombre { get; set; }
    }
}
