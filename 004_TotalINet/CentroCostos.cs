/*
 * Cost-center record with a numeric id plus a code, description and status, all held as text.
 */
namespace Total.Models
{
    public class CentroCostos
    {
        public int CentroCostosId { get; set; }
        public string CentroCostosCodigo { get; set; }
        public string CentroCostosDescripcion { get; set; }
        public string CentroCostosEstatus { get; set; }
     
    }
}
