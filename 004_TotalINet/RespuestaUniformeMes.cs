/*
 * Procedure response carrying a text date range and a station code.
 */
using Total.Models.Common;

namespace Total.Models
{
    public class RespuestaUniformeMes: RespuestaProcedimiento
    {
        public string FechaInicial { get; set; }
        public string FechaFinal { get; set; }
        public int Gasolinera { get; set; }
    }
}
