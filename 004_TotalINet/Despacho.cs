/*
 * One fuel dispatch with what is needed to bill it: product keys, quantity and price, IVA and IEPS
 * tax parts, subtotal and total, payment form, customer, card and shift. Amounts are doubles, so
 * sums can carry binary rounding error.
 */
namespace Total.Models
{
    public class Despacho
    {
        public int Transaccion { get; set; }
        public int Gasolinera { get; set; }
        public string DespachoCG { get; set; }
        /// <summary>
        /// FechaCG and HoraCG are ints, kept apart from the text Fecha; their layout comes from
        /// whoever fills them.
        /// </summary>
        public int FechaCG { get; set; }
        public int HoraCG { get; set; }
        public string Fecha { get; set; }
        public int Bomba { get; set; }
        public int Producto { get; set; }
        public string ClaveProdServ { get; set; }  
        public string ClaveUnidad { get; set; } 
        public double Cantidad { get; set; } 
        public string Descripcion { get; set; } 
        public double ValorUnitario { get; set; }
        public double Precio { get; set; } 
        public string ClaveIVA { get; set; } 
        public string TipoFactorIva { get; set; } 
        public double TasaIVA { get; set; } 
        public double ImporteIVA { get; set; }
        /// <summary>
        /// IEPS carries a base and CuotaIEPS, while IVA carries a rate TasaIVA; each tax has its
        /// own clave and factor type.
        /// </summary>
        public double BaseIEPS { get; set; } 
        public string ClaveIEPS { get; set; } 
        public string TipoFactorIEPS { get; set; }
        public double CuotaIEPS { get; set; } 
        public double ImporteIEPS { get; set; }
        public double SubTotal { get; set; }
        public double Total { get; set; }
        public string ClaveFormaPago { get; set; } 
        public string FormaPago { get; set; } 
        public string Tipo { get; set; }
        public int CodigoCliente { get; set; }
        public int Tarjeta { get; set; }
        public int Turno { get; set; }
        public string ImporteEnLetras { get; set; }
    }
}
