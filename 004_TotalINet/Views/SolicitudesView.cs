/*
 * Flat read model of a request joined with the employee's full name, the state description and a
 * station. The station appears both as EstacionesId and as a separate lowercase gasolinera int.
 */
using System;
using Total.Models.Common;

namespace Total.Models.Views
{
    public class SolicitudesView
    {
        public int SolicitudId { get; set; }
        public DateTime SolicitudFecha { get; set; }
        public int EmpleadoId { get; set; }
        public int EstadoSolicitudId { get; set; }
        public string SolicitudObservaciones { get; set; }
        public string EmpleadoNombreCompleto { get; set; }
        public string EstadoSolicitudDescripcion { get; set; }
        public int EstacionesId { get; set; }
        public string Nombre { get; set; }
        public int gasolinera { get; set; }

    }
}
