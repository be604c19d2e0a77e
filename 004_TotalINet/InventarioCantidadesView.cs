/*
 * Holds one inventory line with InventarioMaximo, InventarioMinimo, InventarioExistencia and
 * InventarioPendienteCompra all as Int32, next to the inventory and article ids, article
 * description, movement type, AlmacenId with description and state id.
 */
using System;

namespace Total.Models
{
    public class InventarioCantidadesView
    {
        public Int32 InventarioId { get; set; }
        public Int32 ArticuloId { get; set; }
        public String ArticuloDescripcion { get; set; }
        public Int32 InventarioMaximo { get; set; }
        public Int32 InventarioMinimo { get; set; }
        public Int32 InventarioExistencia { get; set; }
        public Int32 InventarioPendienteCompra { get; set; }
        
        public Int32 TipoMovimientoId { get; set; }
        public String TipoMovimientoDescripcion { get; set; }


        public Int32 AlmacenId { get; set; }
        public String AlmacenDescripcion { get; set; }
        public Int32 EstadoSolicitudId { get; set; }



    }
}
