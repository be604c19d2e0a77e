/*
 * Response types that each extend RespuestaProcedimiento with the id or ids they return: request
 * detail, movement detail, inventory, in-transit inventory detail, or employee, year, period and
 * movement for a header change.
 */
using Total.Models.Common;

namespace Total.Models
{
    public class RespuestaSolicitud : RespuestaProcedimiento
    {
        public int SolDetalleId { get; set; }
    }
    
    public class RespuestaEliminarArticulos : RespuestaProcedimiento
    {
        public int MovimientoDetalleId { get; set; }
    }

    public class RespuestaInventarioCantidad : RespuestaProcedimiento
    {
        public int InventarioId { get; set; }
    }
    
    public class RespuestaInventarioCantidadEntrada : RespuestaProcedimiento
    {
        public int InventarioDetalleTransitoId { get; set; }
    }
    
    public class RespuestaCambioEncabezado : RespuestaProcedimiento
    {
        public int EmpleadoId { get; set; }
        public int Ejercicio { get; set; }

        public int Periodo { get; set; }
       
        public int MovimientoId { get; set; }
    }
}
