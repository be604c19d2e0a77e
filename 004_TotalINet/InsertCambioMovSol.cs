/*
 * Flattens a movement header and one of its detail lines into a single object: employee id and
 * name, area, company and cost center ids and texts, movement, detail, request and article ids,
 * quantity, movement type, five dates, observations at both levels and the state id with its
 * description.
 */
using System;

namespace Total.Models
{
   public class InsertCambioMovSol
    {
        public Int32 EmpleadoId { get; set; }
        public String EmpleadoNombreCompleto { get; set; }

        public Int32 AreaId { get; set; }
        public String Area { get; set; }

        public Int32 EmpresaId { get; set; }
        public String Empresa { get; set; }

        public Int32 CentroCostosId { get; set; }
        public String CentroCostos { get; set; }

        public Int32 MovimientoId { get; set; }
        public Int32 MovimientoDetalleId { get; set; }
        public Int32 SolicitudId { get; set; }
        public Int32 ArticuloId { get; set; }
        public String MovimientoDetalleArticuloDescr { get; set; }
        public Int32 MovimientoDetalleArticuloCantidad { get; set; }

        public Int32 TipoMovimientoId { get; set; }
        public String MovimientoDetalleArticuloTipoDescr { get; set; }

        public DateTime MovimientoDetalleFecha { get; set; }
        /// <summary>
        /// These four DateTime fields, like MovimientoDetalleFecha, are non-nullable, so any that
        /// is not filled stays at DateTime.MinValue.
        /// </summary>
        public DateTime MovimientoFechaAutorizada { get; set; }
        public DateTime MovimientoFechaCambio { get; set; }
        public DateTime MovimientoFechaMdiaCambio { get; set; }
        public DateTime MovimientoFecha { get; set; }

        public String MovimientoDetalleObservaciones { get; set; }
        public Int32 EstadoSolicitudId { get; set; }
        public String EstadoSolicitudDescripcion { get; set; }
        public String MovimientoObservaciones { get; set; }

    }
}
