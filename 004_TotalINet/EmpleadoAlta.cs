/*
 * Employee-creation result: the shared outcome fields plus new identifiers and counts.
 */
using Total.Models.Common;

namespace Total.Models
{
    public class EmpleadoAlta : RespuestaProcedimiento
    {
        public int EmpleadoId { get; set; }
        public int SolicitudDetalleArticuloCantidad { get; set; }
    }
}
