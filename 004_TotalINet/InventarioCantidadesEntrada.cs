/*
 * Carries one inventory entry: transit detail, inventory, article and movement type ids, entry
 * date and integer quantity, an AlmacenId with its description, a ProveedorId, and NoOrden and
 * NoFactura.
 */
using System;

namespace Total.Models
{
    public class InventarioCantidadesEntrada
    {
        public Int32 InventarioDetalleTransitoId { get; set; }
        public Int32 InventarioId { get; set; }
        public Int32 ArticuloId { get; set; }
        public Int32 TipoMovimientoId { get; set; }
        public DateTime InventarioDetalleEntradaFecha { get; set; }
        public Int32 InventarioDetalleEntradaCantidad { get; set; }
        public Int32 AlmacenId { get; set; }
        public String AlmacenDescripcion { get; set; }
        public Int32 ProveedorId { get; set; }
        /// <summary>
        /// NoOrden and NoFactura are Strings, so leading zeros or letters are kept as given.
        /// </summary>
        public String NoOrden { get; set; }
        public String NoFactura { get; set; }
    }
}
