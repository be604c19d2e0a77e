/*
 * Carries one movement line: the movement, request and article ids, the article description, an
 * integer quantity, the movement type id and text, its date, observations and a state id.
 */
using System;

namespace Total.Models
{
    public class AutorizarMovimientoDetalle
    {

        public Int32 MovimientoId { get; set; }
        public Int32 SolicitudId { get; set; }
        public Int32 ArticuloId { get; set; }
        public String MovimientoDetalleArticuloDescr { get; set; }
        public Int32 MovimientoDetalleArticuloCantidad { get; set; }
        public Int32 TipoMovimientoId { get; set; }
        public String MovimientoDetalleArticuloTipoDescr { get; set; }
        public DateTime MovimientoDetalleFecha { get; set; }

        public String MovimientoDetalleObservaciones { get; set; }

        public Int32 EstadoSolicitudId { get; set; }
    }
}
