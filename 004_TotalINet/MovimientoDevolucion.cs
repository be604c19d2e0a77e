/*
 * Pairs a Movimiento header with a List of MovimientoDetalle lines.
 */
using System.Collections.Generic;

namespace Total.Models
{
    public class MovimientoDevolucion
    {
        public Movimiento Movimiento { get; set; }
        public List<MovimientoDetalle> MovimientoDetalle { get; set; }


    }
}
