/*
 * Pairs one Movimiento header with an array of MovimientoDetalle lines.
 */
namespace Total.Models
{
    public class MovimientoCambioSolicitud
    {
        public Movimiento movimiento { get; set; }
        public MovimientoDetalle[] movimientoDetalle { get; set; }
    }
}
