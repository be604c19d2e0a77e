/*
 * Row and filter shapes for deposit and sales reports. Depositos spreads one station's day across
 * four shift columns held as strings. DepositosEstacion instead gives one row per shift, with
 * amounts split by currency and payment kind as doubles. PeticionDepositosEstacion is the filter
 * that pairs a station with a string date range. The remaining classes hold credit, client and
 * manually entered sales rows.
 */
using System;
using Total.Models.Common;

namespace Total.Models.Reportes
{
   public class Depositos
   {
       public int CodigoGasolinera { get; set; }
       public string ClaveEstacion { get; set; }
       public string Gasolinera { get; set; }
       public string Fecha { get; set; }
       public string Turno1 { get; set; }
       public string Turno2 { get; set; }
       public string Turno3 { get; set; }
       public string Turno4 { get; set; }
       
   }

    public class DepositosEstacion
    {
        public int CodigoGasolinera { get; set; }
        public string Gasolinera { get; set; }
        public string Fecha { get; set; }
        public string Turno { get; set; }
        public double Dolares { get; set; }
        public double Dolares2 { get; set; }
        public double MN { get; set; }
        public double Morralla { get; set; }
        public double Cheques { get; set; }
    }

    public class PeticionDepositosEstacion
    {
        public int Gasolinera { get; set; }
        public string FechaInicial { get; set; }
        public string FechaFinal { get; set; }
    }

    /// <summary>
    /// Litros, Cantidad and Monto are doubles, so sums over many rows can carry small binary
    /// rounding differences.
    /// </summary>
    public class VentasCredito
    {
        public int Cliente { get; set; }
        public string Nombre { get; set; }
        public string Tipo { get; set; }
        public double Litros { get; set; }
        public double Cantidad { get; set; }
        public double Monto { get; set; }
    }

    /// <summary>
    /// Fecha here is a DateTime, while the other report rows in this file keep dates as strings.
    /// </summary>
    public class VentasClientes
    {
        public DateTime Fecha { get; set; }
        public string CodCliente { get; set; }
        public string Estacion { get; set; }
        public string Cliente { get; set; }
        public string Producto { get; set; }
        public double Litros { get; set; }
        public double Monto { get; set; }
        public string TipoDescripcion { get; set; }
        public string Tipo { get; set; }
    }

    /// <summary>
    /// Every field except CantidadLitros and Monto is a string, including numeric-looking ones such
    /// as Precio, NumBomba and CodProducto. Any arithmetic on them must parse the text first.
    /// </summary>
    public class VentasManuales
    {
        public string Despacho { get; set; }
        public string CodEstacion { get; set; }
        public string Estacion { get; set; }
        public string NumBomba { get; set; }
        public string Fecha { get; set; }
        public string HoraDespacho { get; set; }
        public string Turno { get; set; }
        public string CodProducto { get; set; }
        public string Producto { get; set; }
        public double CantidadLitros { get; set; }
        public double Monto { get; set; }
        public string CodCliente { get; set; }
        public string NumVehiculo { get; set; }
        public string Tarjeta { get; set; }
        public string TipoMovimiento { get; set; }
        public string Chofer { get; set; }
        public string Precio { get; set; }
        public string Referencia { get; set; }        
        public string satuid { get; set; }
        public string satrfc { get; set; }
    }

}
