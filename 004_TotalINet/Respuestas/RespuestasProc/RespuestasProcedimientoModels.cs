/*
 * Result types for stored operations. Each extends RespuestaProcedimiento's success flag and
 * messages with the one or two values a caller needs next, such as a slip folio, an article id
 * with its stock, a tabulator id or a product code.
 */
using Total.Models.Common;

namespace Total.Models.Respuestas.RespuestasProc
{
    public class LealtadResponse : RespuestaProcedimiento
    {
        public int cod { get; set; }
    }

    public class PapeletaResponse : RespuestaProcedimiento
    {
        public int FolioPapeleta { get; set; }
    }

    public class InventarioResponse : RespuestaProcedimiento
    {
        public int ArticuloId { get; set; }
    }

    public class InventarioExistenciaResponse : RespuestaProcedimiento
    {
        public int ArticuloId { get; set; }
        public int Existencia { get; set; }
    }

    public class TabuladorResponse : RespuestaProcedimiento
    {
        public int Id { get; set; }
    }

    public class LecturaResponse : RespuestaProcedimiento
    {
        public int CodProducto { get; set; }
    }

}
