/*
 * Adds an array of MovimientoDetalle lines to the members of RespuestaProcedimiento.
 */
using Total.Models.Common;

namespace Total.Models
{
    public class InventarioEmpleado : RespuestaProcedimiento
    {
        public MovimientoDetalle[] movimientoDetalle { get; set; }
    }
}
