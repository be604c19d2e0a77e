/*
 * Holds a PuestoId and its text description.
 */
using System;


namespace Total.Models
{
   public class Puesto
    {
        public Int32 PuestoId { get; set; }
        public String PuestoDescripcion { get; set; }
    }
}
