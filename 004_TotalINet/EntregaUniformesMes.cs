/*
 * Flat row combining a request id and date, the employee's id and name, EstacionesId with Nombre,
 * company id and name, a movement line's article description, quantity and date, a state
 * description and a gasolinera integer.
 */
using System;

namespace Total.Models
{
    public class EntregaUniformesMes
    {


        public Int32 SolicitudId { get; set; }
        public Int32 EmpleadoId { get; set; }
        public String EmpleadoNombreCompleto { get; set; }

        public Int32 EstacionesId { get; set; }
        public String Nombre { get; set; }


        public Int32 EmpresaId { get; set; }
        public String EmpresaNombre { get; set; }

        public String MovimientoDetalleArticuloDescr { get; set; }
        public Int32 MovimientoDetalleArticuloCantidad { get; set; }
        public String EstadoSolicitudDescripcion { get; set; }
        public DateTime SolicitudFecha { get; set; }
        public DateTime MovimientoDetalleFecha { get; set; }
        public Int32 gasolinera { get; set; }
    }
}
