/*
 * Holds the outcome of producing an invoice. CodigoError and Error carry an error code and
 * message, and the other fields hold the stamped document's data as text: amounts, date, series
 * and folio, seals, certificate numbers, issuer and receiver fields, and QR content. It also links
 * the Cliente, the Estacion and the Despacho items.
 */
using System.Collections.Generic;

namespace Total.Models
{
    public class Factura
    {
        public int CodigoError { get; set; }
        public string Error { get; set; }
        public string UUID { get; set; }
        /// <summary>
        /// Total, Subtotal and Impuestos are strings, so any arithmetic must parse them first.
        /// </summary>
        public string Total { get; set; }
        public string Subtotal { get; set; }
        public string Impuestos { get; set; }
        public string FechaFactura { get; set; }
        public string Serie { get; set; }
        public string Folio { get; set; }
        public string TipoComprobante { get; set; }
        public string Certificado { get; set; }
        public string FormaPago { get; set; }
        public string LugarExpedicion { get; set; }
        public string MetodoPago { get; set; }
        public string NoCertificado { get; set; }
        public string SelloDigitalEmisor { get; set; }
        public string FechaTimbrado { get; set; }
        public string NoCertificadoSAT { get; set; }
        public string SelloCFD { get; set; }
        public string SelloSAT { get; set; }
        public string RfcEmisor { get; set; }
        public string NombreEmisor { get; set; }
        public string RegimenFiscalEmisor { get; set; }
        public string RfcReceptor { get; set; }
        public string NombreReceptor { get; set; }
        public string UsoCfdi { get; set; }
        public string Qr { get; set; }
        public Cliente Cliente { get; set; }
        public Estacion Gasolinera { get; set; }
        /// <summary>
        /// Starts as an empty list so that items can be added without a null check.
        /// </summary>
        public List<Despacho> Despachos { get; set; } = new List<Despacho>();
    }
}
