/*
 * Cash slip record with MN, USD and converted amounts, exchange rate, remittance data, sealer,
 * fajillas count, person in charge and value dates. Most numbers are nullable, so unset fields
 * stay null rather than zero.
 */
using System;

namespace Total.Models
{
    public class Papeleta
    {
        public int? FolioPapeleta { get; set; }
        public int? CodigoEstacion { get; set; }
        public int? IdTipoRemision { get; set; }
        public int? Turno { get; set; }
        public decimal? TipoCambio { get; set; }
        public decimal? ImporteMN { get; set; }
        public decimal? ImporteUSD { get; set; }
        /// <summary>
        /// Converted and total MN amounts are stored fields; nothing in this class computes them
        /// from TipoCambio.
        /// </summary>
        public decimal? ImporteUSDaMN { get; set; }
        public decimal? ImporteTotalMN { get; set; }
        public int?     CodigoValor { get; set; }
        public string   DescMoneda { get; set; }
        public double? Cantidad { get; set; }
        public decimal? Monto { get; set; }
        /// <summary>
        /// IdTipoImporte and IdUsuario are plain ints, so they read 0 when unset, unlike the
        /// nullable fields.
        /// </summary>
        public int IdTipoImporte { get; set; }
        public string NumeroRemision { get; set; }
        public string Selladora { get; set; }
        public int? Fajillas { get; set; }
        public string Encargado { get; set; }
        public string FechaRegistro { get; set; }
        public DateTime FechaValores { get; set; }
        public string FechaValoresTexto { get; set; }
        public int IdUsuario { get; set; }
        public string Descripcion { get; set; }
    }
}
