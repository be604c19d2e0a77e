/*
 * Station-level roll-up of the LogisticaCaratula figures, with no product or date; CodGasolinera
 * is a string here, unlike the int in Logistica.
 */
namespace Total.Models
{
    public class LogisticaCaratulaTotalizado
    {
        public string CodGasolinera { get; set; }
        public string Estacion { get; set; }
        public string VentasReales { get; set; }
        public string InventarioFisico { get; set; }
        public string InventarioAnterior { get; set; }
        public string InventarioContable { get; set; }
        public string Compra { get; set; }
        public string Diferencia { get; set; }
        public string Estado { get; set; }
    }
}
