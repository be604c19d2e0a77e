/*
 * Invoice header carried as JsonItimbre.datos_factura: payment, currency, voucher type, series and
 * totals are strings, addECFD is a bool, and the tax summary nests in ImpuestosTotal.
 */
namespace Total.Models
{
    public class Datos_factura
    {
        public string FormaPago { get; set; }
        public string Version { get; set; }
        public string TipoCambio { get; set; }
        public string MetodoPago { get; set; }
        public string RegimenFiscal { get; set; }
        public string LugarExpedicion { get; set; }
        public string Moneda { get; set; }
        public string TipoDeComprobante { get; set; }
        public string condicionesDePago { get; set; }
        public string no_sucursal { get; set; }
        /// <summary>
        /// The class computes nothing; Total and SubTotal are set on their own by the caller.
        /// </summary>
        public string Total { get; set; }
        public string SubTotal { get; set; }
        public string Serie { get; set; }
        public bool addECFD { get; set; }
        public ImpuestosTotal Impuestos { get; set; }
    }
}
