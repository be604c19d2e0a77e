using System.Collections.Generic;

namespace Total.Models
{
    public class MovimientoDetalleDevss
    {
        public Movimiento Movimiento { get; set; }
        public List<MovimientoDetalle> MovimientoDetalle { get; set; }


    }
}
