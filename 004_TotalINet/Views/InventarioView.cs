/*
 * Flat read model of one inventory line joined with its article, warehouse, movement type and
 * request state. Stock levels are separate ints: maximum, minimum, on hand, pending purchase, in
 * transit and total in transit. None is derived from another here.
 */
namespace Total.Models.Views
{
    public class InventarioView
    {
        public int InventarioId { get; set; }
        public int ArticuloId { get; set; }
        public string ArticuloDescripcion { get; set; }
        public int InventarioMaximo { get; set; }
        public int InventarioMinimo { get; set; }
        public int InventarioExistencia { get; set; }
        public int InventarioPendienteCompra { get; set; }
        public int TipoMovimientoId { get; set; }
        public string TipoMovimientoDescripcion { get; set; }
        public int AlmacenId { get; set; }
        public string AlmacenDescripcion { get; set; }
        public int EstadoSolicitudId { get; set; }
        public string EstadoUrgencia { get; set; }
        public int InventarioTransito { get; set; }
        public int InventarioTransitoTotal { get; set; }
    }
}
