/*
 * Flattens a request detail line with employee data: employee id and name, area, company and
 * EstacionesId with their texts, then SolicitudDetalleId, request and article ids, article
 * description and integer quantity, movement type, date, observations and state id with
 * description.
 */
using System;

namespace Total.Models
{
    public class RecepcionSolicitudDetalle
    {

        #region Solicitud

        public Int32 EmpleadoId { get; set; }
        public String EmpleadoNombreCompleto { get; set; }

        public Int32 AreaId { get; set; }
        public String AreaDescripcion { get; set; }

        public Int32 EmpresaId { get; set; }
        public String EmpresaNombre { get; set; }

        public Int32 EstacionesId { get; set; }
        public String Nombre { get; set; }



        /// <summary>
        /// Uses SolicitudDetalle-prefixed names throughout, mirroring RecepcionMovimientoDetalle,
        /// so mapping between the two must rename every field.
        /// </summary>
        public Int32 SolicitudDetalleId { get; set; }
        public Int32 SolicitudId { get; set; }
        public Int32 ArticuloId { get; set; }
        public String SolicitudDetalleArticuloDescr { get; set; }
        public Int32 SolicitudDetalleArticuloCantidad { get; set; }

        public Int32 TipoMovimientoId { get; set; }
        public String SolicitudDetalleArticuloTipoDescr { get; set; }

        public DateTime SolicitudDetalleFecha { get; set; }

        public String SolicitudDetalleObservaciones { get; set; }
        public Int32 EstadoSolicitudId { get; set; }
        public String EstadoSolicitudDescripcion { get; set; }

        #endregion
    }
}
