/*
 * Invoice nearing its due date for a client: Serie and Folio are ints, dates are text, and Saldo
 * is a double.
 */
namespace Total.Models
{
    public class FacturasAVencer
    {
        public string Descripcion { get; set; }
        public int Codigo { get; set; }
        public string Cliente { get; set; }
        public int Serie { get; set; }
        public int Folio { get; set; }
        public string Fecha { get; set; }
        public string Vencimiento { get; set; }
        public double Saldo { get; set; }
    }
}
