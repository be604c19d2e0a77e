/*
 * Holds Ejercicio and Periodo, an article id and description, and five String values:
 * InventarioMaximo, InventarioMinimo, StockCambio, StockMinimo and StockMaximo.
 */
using System;

namespace Total.Models
{
   public class SelectCambiosCompras
    {
        public Int32 Ejercicio { get; set; }
        public Int32 Periodo { get; set; }
        public Int32 ArticuloId { get; set; }
        public String MovimientoDetalleArticuloDescr { get; set; }
        public String InventarioMaximo { get; set; }
        public String InventarioMinimo { get; set; }
        public String StockCambio { get; set; }
        public String StockMinimo { get; set; }
        public String StockMaximo { get; set; }
    }
}
