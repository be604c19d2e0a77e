/*
 * Flattens an employee and one movement detail line into a single row: employee id and name, area,
 * company and EstacionesId with their texts, then movement, detail, request and article ids,
 * article description and quantity, type, four dates, observations and the state id with its
 * description. The region and inline comments only group these properties and add no behavior.
 */
using System;

namespace Total.Models
{
    public class RecepcionCambioEncabezado
    {
        #region Movimiento

        //SolicitudRH Info
 
        public Int32 EmpleadoId { get; set; }
        public String EmpleadoNombreCompleto { get; set; }

        public Int32 AreaId { get; set; }
        public String AreaDescripcion { get; set; }

        public Int32 EmpresaId { get; set; }
        public String EmpresaNombre { get; set; }

        public Int32 EstacionesId { get; set; }
        public String Nombre { get; set; }


        //SolicitudRH Detalle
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
        /// These three DateTime fields are non-nullable, so a row without those dates carries
        /// DateTime.MinValue rather than null.
        /// </summary>
        public DateTime MovimientoFechaAutorizada { get; set; }
        public DateTime MovimientoFechaCambio { get; set; }
        public DateTime MovimientoFechaMdiaCambio { get; set; }

        public String MovimientoDetalleObservaciones { get; set; }
        public Int32 EstadoSolicitudId { get; set; }
        public String EstadoSolicitudDescripcion { get; set; }

        #endregion
    }
}
