/*
 * Carries one in-transit entry without a detail id: inventory, article and movement type ids, a
 * date, an integer quantity and a state id.
 */
using System;

namespace Total.Models
{
    public class InventarioCantidadesTransito
    {
        public Int32 InventarioId { get; set; }
        public Int32 ArticuloId { get; set; }
        public Int32 TipoMovimientoId { get; set; }
        public DateTime InventarioDetalleTransitoFecha { get; set; }
        public Int32 InventarioDetalleTransitoCantidad { get; set; }
        public Int32 EstadoSolicitudId { get; set; }
    }
}
