/*
 * Pump meter reading per station, shift and bomba: electronic and mechanical start and end
 * readings with litres for each, the electronic amount, and capture fields such as IdTabulador,
 * Campo, CapturaFinal and FechaActualizacion.
 */
using System;

namespace Total.Models
{
    public class Lectura
    {
      public int Id { get; set; }
      public int Gasolinera { get; set; }
      public int CodIsla { get; set; }
      public string Isla { get; set; }
      public int Bomba { get; set; }
      public int CodProducto { get; set; }
      public string Producto { get; set; }
      public double LecturaInicialElectronica { get; set; }
      public double LecturaFinalElectronica { get; set; }
      /// <summary>
      /// The class does not derive litres from the readings; for a start of 1200 and an end of
      /// 1500, the 300 must be set by the caller.
      /// </summary>
      public double LitrosVendidosElectronica { get; set; }
      public double LecturaInicialMecanica { get; set; }
      public double LecturaFinalMecanica { get; set; }
      public double LitrosVendidosMecanica { get; set; }
      public double ImporteLecturaElectronica { get; set; }
      public int CodigoEstacion { get; set; }
      public int Turno { get; set; }
      public string Fecha { get; set; }
      public int IdTabulador { get; set; }
      public int Campo { get; set; }
      public double DiferenciaLitros { get; set; }
      public int CapturaFinal { get; set; }
      public DateTime FechaActualizacion { get; set; }
    }
}
