/*
 * Holds a request id, its date and the employee id.
 */
using System;

namespace Total.Models
{
   public class RecepcionSolicitud
    {
        public Int32 SolicitudId { get; set; }
        public DateTime SolicitudFecha { get; set; }
        public Int32 EmpleadoId { get; set; }

    }
}
