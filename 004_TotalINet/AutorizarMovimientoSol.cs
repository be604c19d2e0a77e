/*
 * Pairs one AutorizarMovimiento header with a list of AutorizarMovimientoDetalle lines; both stay
 * null until assigned.
 */
using System.Collections.Generic;

namespace Total.Models
{
    public class AutorizarMovimientoSol
    {
        public AutorizarMovimiento movimiento { get ; set; }
        public List<AutorizarMovimientoDetalle> movimientoDetalle { get; set; }
    }
}
