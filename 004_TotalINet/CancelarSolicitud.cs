/*
 * Carries only the id of one request detail line, named SolDetalleId.
 */
using System;

namespace Total.Models
{
    public class CancelarSolicitud
    {
        public Int32 SolDetalleId { get; set; }
    }
}
