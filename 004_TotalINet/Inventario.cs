/*
 * Adds an article id and an integer SolicitudDetalleArticuloCantidad to the members inherited from
 * RespuestaProcedimiento.
 */
using System;
using Total.Models.Common;

namespace Total.Models
{
   public class Inventario : RespuestaProcedimiento
    {
        public Int32 ArticuloId { get; set; }
        public Int32 SolicitudDetalleArticuloCantidad { get; set; }
    }
}
