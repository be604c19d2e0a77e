/*
 * Holds a movement type's id and description, with its TipoMovimientoNaturaleza and status as
 * Strings.
 */
using System;

namespace Total.Models
{
   public class TipoMovimiento
    {
        public Int32 TipoMovimientoId { get; set; }
        public String TipoMovimientoDescripcion { get; set; }
        public String TipoMovimientoNaturaleza { get; set; }
        public String TipoMovimientoEstatus { get; set; }
    }
}
