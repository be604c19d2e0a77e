/*
 * Holds Ejercicio and Periodo integers, an employee id and name, an integer Cambios, gasolinera
 * and Nombre, and a movement id with its MovimientoFechaCambio kept as text.
 */
using System;

namespace Total.Models
{
    public class SelectCambios
    {
        public Int32 Ejercicio { get; set; }
        public Int32 Periodo { get; set; }
        public Int32 EmpleadoId { get; set; }
        public String EmpleadoNombreCompleto { get; set; }
        public Int32 Cambios { get; set; }
        public Int32 gasolinera { get; set; }
        public String Nombre { get; set; }
        public Int32 MovimientoId { get; set; }
        public String MovimientoFechaCambio { get; set; }

    }
}
