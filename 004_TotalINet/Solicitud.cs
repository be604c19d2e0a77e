/*
 * Holds a request header: date, employee id, state id and observations, with no request id of its
 * own.
 */
using System;


namespace Total.Models
{
   public class Solicitud
    {
        public DateTime SolicitudFecha { get; set; }
        public Int32 EmpleadoId { get; set; }
        public Int32 EstadoSolicitudId { get; set; }

        public String SolicitudObservaciones { get; set; }

    }
}
