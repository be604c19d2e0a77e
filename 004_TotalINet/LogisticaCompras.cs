/*
 * One purchase per station and product: supplier RFC and name, reference, folio, quantity, price,
 * subtotal, iva, ieps and total, all as strings.
 */
namespace Total.Models
{
    public class LogisticaCompras
    {
        public string Fecha { get; set; }
        /// <summary>
        /// Named CodGasolineras with a trailing s, unlike CodGasolinera elsewhere, so mapping by
        /// name must use this spelling.
        /// </summary>
        public int    CodGasolineras{ get; set; }
        public string Estacion { get; set; }
        public string Producto { get; set; }
        public int    CodProducto{ get; set; }
        public string RFC { get; set; }
        public string CantidadCompra { get; set; }
        /// <summary>
        /// Turno is a string here, while most other models hold it as an int.
        /// </summary>
        public string Turno { get; set; }
        public string CodOpr{ get; set; }
        public string Proveedor { get; set; }
        public string Referencia { get; set; }
        public string Folio { get; set; }
        public string Cantidad { get; set; }
        public string Precio { get; set; }
        public string Subtotal { get; set; }
        public string iva { get; set; }
        public string ieps { get; set; }
        public string Total { get; set; }
    }
}
