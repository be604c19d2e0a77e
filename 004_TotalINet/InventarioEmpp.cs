using Total.Models.Common;

namespace Total.Models
{
    public class InventarioEmpp : RespuestaProcedimiento
    {
        public MovimientoDetalle[] movimientoDetalle { get; set; }
    }
}
