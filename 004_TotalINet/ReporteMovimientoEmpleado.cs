/*
 * Flat report row joining the employee (id, name, area text, company id and name, Nombre) with one
 * movement detail line: ids, article description and quantity, type, date, observations, state,
 * three more DateTime fields and two article cost values.
 */
using System;

namespace Total.Models
{
    public class ReporteMovimientoEmpleado
    {

        public Int32 EmpleadoId { get; set; }
        public String EmpleadoNombreCompleto { get; set; }

        public String AreaDescripcion { get; set; }

        public Int32 EmpresaId { get; set; }
        public String EmpresaNombre { get; set; }

        public String Nombre { get; set; }


        public Int32 MovimientoDetalleId { get; set; }
        public Int32 SolicitudId { get; set; }
        public Int32 ArticuloId { get; set; }
        public String MovimientoDetalleArticuloDescr { get; set; }
        public Int32 MovimientoDetalleArticuloCantidad { get; set; }

        public Int32 TipoMovimientoId { get; set; }
        public String MovimientoDetalleArticuloTipoDescr { get; set; }

        public DateTime MovimientoDetalleFecha { get; set; }

        public String MovimientoDetalleObservaciones { get; set; }
        public Int32 EstadoSolicitudId { get; set; }
        public String EstadoSolicitudDescripcion { get; set; }

        public DateTime MovimientoDetalleFechaCambio { get; set; }
        public DateTime MovimientoDetalleFechaMdiaCambio { get; set; }
        public DateTime MovimientoDetalleFechaBaja { get; set; }
        /// <summary>
        /// ArticuloCostoProm and ArticuloCostoUlt are Strings, so their formatting comes from
        /// whatever fills them and any sum over them needs parsing.
        /// </summary>
        public String ArticuloCostoProm { get; set; }

        public String ArticuloCostoUlt { get; set; }

    }
}
