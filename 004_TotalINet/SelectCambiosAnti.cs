/*
 * Keeps only an employee id, a movement id and MovimientoFechaCambio as a String.
 */
using System;
using System.Runtime.InteropServices.WindowsRuntime;

namespace Total.Models
{
   public class SelectCambiosAnti
    {
        public Int32 EmpleadoId { get; set; }
        public Int32 MovimientoId { get; set; }
        public String MovimientoFechaCambio { get; set; }
    }
}
