/*
 * Holds one request line: the owning request id, article id, description and integer quantity,
 * movement type id and text, date, observations and state id; it has no id of its own.
 */
using System;


namespace Total.Models
{
   public class SolicitudDetalle
    {
        public Int32 SolicitudId { get; set; }
        public Int32 ArticuloId { get; set; }
        public String SolicitudDetalleArticuloDescr { get; set; }
        public Int32 SolicitudDetalleArticuloCantidad { get; set; }
        public Int32 TipoMovimientoId { get; set; }
        public String SolicitudDetalleArticuloTipoDescr { get; set; }
        public DateTime SolicitudDetalleFecha { get; set; }

        public String SolicitudDetalleObservaciones { get; set; }

        public Int32 EstadoSolicitudId { get; set; }

    }
}
