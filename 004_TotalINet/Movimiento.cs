/*
 * Holds one movement header with the same six properties as AutorizarMovimiento: id, date, request
 * and employee ids, state id and observations.
 */
using System;

namespace Total.Models
{
   public class Movimiento
    {
        public Int32 MovimientoId { get; set; }
        public DateTime MovimientoFecha { get; set; }
        public Int32 SolicitudId { get; set; }
        public Int32 EmpleadoId { get; set; }
        public Int32 EstadoSolicitudId { get; set; }
        public String MovimientoObservaciones { get; set; }
        
    }
}
