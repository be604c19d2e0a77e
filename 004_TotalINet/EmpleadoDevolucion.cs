/*
 * Holds a movement id and request id with the employee's id and full name, an EstacionesId with
 * its Nombre, and an integer gasolinera value.
 */
using System;

namespace Total.Models
{
    public class EmpleadoDevolucion
    {

        public Int32 MovimientoId { get; set; }
        public Int32 SolicitudId { get; set; }
        public Int32 EmpleadoId { get; set; }
        public String EmpleadoNombreCompleto { get; set; }

        public Int32 EstacionesId { get; set; }
        public String Nombre { get; set; }

        public Int32 gasolinera { get; set; }
    }
}
