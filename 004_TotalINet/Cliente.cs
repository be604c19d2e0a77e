/*
 * Holds the customer data that an invoice refers to: tax fields (RFC, UsoCFDI), the address split
 * into parts, an e-mail, a numeric Saldo, an optional Tarjeta that is null when absent, and a
 * linked Vehiculo.
 */
namespace Total.Models
{
    public class Cliente
    {
        public int Id { get; set; }
        public string UsoCFDI { get; set; }
        public string Nombre { get; set; }
        public string RFC { get; set; }
        public string Calle { get; set; }
        public string NoExterior { get; set; }
        public string NoInterior { get; set; }
        public string Colonia { get; set; }
        public string Municipio { get; set; }
        public string Estado { get; set; }
        public string Pais { get; set; }
        public string CodigoPostal { get; set; }
        public string Correo { get; set; }
        public double Saldo { get; set; }
        public int? Tarjeta { get; set; }
        public Vehiculo Vehiculo { get; set; }
    }
}
