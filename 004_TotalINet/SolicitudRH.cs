/*
 * Pairs one Solicitud header with a List of SolicitudDetalle lines.
 */
using System.Collections.Generic;

namespace Total.Models
{
    public class SolicitudRH
    {
        public Solicitud Solicitud { get; set; }
        public List<SolicitudDetalle> SolicitudDetalle { get; set; }
    }
}
