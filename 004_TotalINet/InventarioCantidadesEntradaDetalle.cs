/*
 * Extends a transit detail row (ids, date, integer quantity) with the article description, the
 * movement type text and an AlmacenId with its description.
 */
using System;

namespace Total.Models
{
    public class InventarioCantidadesEntradaDetalle
    {
        public Int32 InventarioDetalleTransitoId { get; set; }
        public Int32 InventarioId { get; set; }
        public Int32 ArticuloId { get; set; }
        public Int32 TipoMovimientoId { get; set; }
        public DateTime InventarioDetalleTransitoFecha { get; set; }
        public Int32 InventarioDetalleTransitoCantidad { get; set; }

        public String ArticuloDescripcion { get; set; }
        /// <summary>
        /// These three amounts are Strings here, while InventarioCantidadesView holds them as
        /// Int32, so moving values between the two needs a conversion.
        /// </summary>
        public String InventarioMaximo { get; set; }
        public String InventarioExistencia { get; set; }
        public String InventarioPendienteCompra { get; set; }

        public String TipoMovimientoDescripcion { get; set; }

        
        public Int32 AlmacenId { get; set; }
        public String AlmacenDescripcion { get; set; }
    }
}
