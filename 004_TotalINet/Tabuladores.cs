/*
 * Data shapes for station cash tabulation and for the sales, dispatch, voucher, tax and catalog
 * rows read around it. Tabulador is the aggregate: a header with station, shift, dates, status and
 * totals, plus lists of detail lines, denominations, collections, meter readings, client
 * dispatches, assignments and dollar sales. Those rows share keys such as IdRecolecta,
 * CodigoValor, Turno and station codes. TabuladorGral pairs one TabuladorInsValores entry with its
 * dispatch rows. Money is double in most classes and decimal in a few, and dates are both DateTime
 * and string, so values moving between classes need conversion.
 */
using System;
using System.Collections.Generic;
using Total.Models.Common;

namespace Total.Models
{
    /// <summary>
    /// None of the list properties is initialized, so a new Tabulador has null Detalle,
    /// Denominacion, Recolectas and the other lists until a caller assigns them.
    /// </summary>
    public class Tabulador
    {
        public int Id { get; set; }
        public int CodigoEstacion { get; set; }
        public string Nombre { get; set; }
        public DateTime FechaTabular { get; set; }
        public int Turno { get; set; }
        public string Usuario { get; set; }
        /// <summary>
        /// Total and the TotalFajillas, TotalDenominaciones and recolectar totals are plain stored
        /// values. Nothing here recomputes them from the lists, so code that edits Detalle or
        /// Denominacion must update them too.
        /// </summary>
        public double Total { get; set; }
        public int Estatus { get; set; }
        public DateTime FechaCreacion { get; set; }
        public DateTime FechaCierre { get; set; }
        public List<TabuladorDetalle> Detalle { get; set; }
        public List<TabuladorDenominacion> Denominacion { get; set; }
        public double TotalFajillas { get; set; }
        public double TotalFajillasDLLS { get; set; }
        public double TotalDenominaciones { get; set; }
        /// <summary>
        /// LimiteRecolecta is only stored; no code in this class compares any total against it.
        /// </summary>
        public double LimiteRecolecta { get; set; }
        public List<TabuladorRecolectas> Recolectas { get; set; }
        /// <summary>
        /// Go by the element types, not the property names: Ventas holds TabuladorVentasMecanicas
        /// rows, Mecanicas holds TabuladorVentasElectronicas rows, and Lecturas holds
        /// TabuladorVentasDolares rows.
        /// </summary>
        public List<TabuladorVentasMecanicas> Ventas { get; set; }
        public List<TabuladorVentasElectronicas> Mecanicas { get; set; }
        public List<DespachosDetalleClientes> Cliente { get; set; }
        public double TotalFajillasRecolectar { get; set; }
        public double TotalFajillasRecolectarDLLS { get; set; }
        public List<Asignacion> Asignaciones { get; set; }
        public List<TabuladorVentasDolares> Lecturas { get; set; }
    }


    /// <summary>
    /// One counted value line of a tabulation, keyed by Id and Secuencial and tied to an island, a
    /// collection through IdRecolecta, a dispatch and a value code. Monto, TipoCambio and Valor are
    /// separate doubles, and no relation between them is computed here.
    /// </summary>
    public class TabuladorDetalle
    {
        public int Id { get; set; }
        public int Secuencial { get; set; }
        public int IdIsla { get; set; }
        public int CodigoValor { get; set; }
        public int Cantidad { get; set; }
        public double Monto { get; set; }
        public string Moneda { get; set; }
        public double TipoCambio { get; set; }
        public double Valor { get; set; }
        public DateTime Fecha { get; set; }
        public int Estatus { get; set; }
        public string Usuario { get; set; }
        public DateTime FechaCambio { get; set; }
        public string UsuarioCambio { get; set; }
        /// <summary>
        /// Isla and CodigoValorDescripcion are display text kept beside the numeric IdIsla and
        /// CodigoValor keys.
        /// </summary>
        public string Isla { get; set; }
        public string CodigoValorDescripcion { get; set; }
        public int Efectivo { get; set; }
        public int IdRecolecta { get; set; }
        public int Despacho { get; set; }
        public int Turno { get; set; }
        public int Estacion { get; set; }
        public int CodigoEstacion { get; set; }
    }

    /// <summary>
    /// String-typed subset of TabuladorDetalle's keys and date; each value must be parsed before it
    /// can fill the typed class.
    /// </summary>
    public class TabuladorDetalleDTO
    {
        public string Id { get; set; }
        public string Secuencial { get; set; }
        public string IdIsla { get; set; }
        public string Fecha { get; set; }
        public string CodigoEstacion { get; set; }
    }

    /// <summary>
    /// One denomination count. Total is stored beside Cantidad, Valor and TipoCambio rather than
    /// derived, so whoever fills the object keeps Total consistent with the count.
    /// </summary>
    public class TabuladorDenominacion
    {
        public int Id { get; set; }
        public int Denominacion { get; set; }
        public int Cantidad { get; set; }
        public double Valor { get; set; }
        public double Total { get; set; }
        public int Estatus { get; set; }
        public string Descripcion { get; set; }
        public int Tipo { get; set; }
        public string Moneda { get; set; }
        public string UsuarioCambio { get; set; }
        public double TipoCambio { get; set; }
        public int IdRecolecta { get; set; }
    }

    /// <summary>
    /// One collection made during a tabulation, linked back through IdTabulador. It shares
    /// IdRecolecta with TabuladorDetalle and TabuladorDenominacion, whose rows carry the same key.
    /// </summary>
    public class TabuladorRecolectas
    {
        public int IdRecolecta { get; set; }
        public int IdTabulador { get; set; }
        public string Descripcion { get; set; }
        public double Total { get; set; }
        public DateTime Fecha { get; set; }
        public int Estatus { get; set; }
        public int CodigoValor { get; set; }
    }

    /// <summary>
    /// Dispatch row carrying both codes and display descriptions for product and station. Cantidad,
    /// Monto and Litros are separate doubles.
    /// </summary>
    public class TabuladorDespachos
    {
        public string Fecha { get; set; }
        public int Despacho { get; set; }
        public int Turno { get; set; }
        public double Cantidad { get; set; }
        public double Monto { get; set; }
        public int Producto { get; set; }
        public int Gasolinera { get; set; }
        public double Litros { get; set; }
        public string ProductoDesc { get; set; }
        public string GasolineraDesc { get; set; }
    }


    public class TabuladorButton
    {
        public int ValorCodigo { get; set; }
        public string ValorDescripcion { get; set; }
        public string ValorTarj { get; set; }
    }

    public class TabuladorEstaciones
    {
        public int EstacionId { get; set; }
        public string EstacionDescripcion { get; set; }
    }

    /// <summary>
    /// Each island carries its EstacionId, so a flat list of islands can be filtered per station.
    /// </summary>
    public class TabuladorIsla
    {
        public int EstacionId { get; set; }
        public int IslaId { get; set; }
        public string IslaDescripcion { get; set; }
    }

    /// <summary>
    /// Input for recording one value entry: user, station, shift, island, value code, currency and
    /// exchange rate. CodigoValor is an int, while CodigoTar, CodigoRut and ValorInternoTarj are
    /// strings.
    /// </summary>
    public class TabuladorInsValores
    {
        public int Id { get; set; }
        public int Isla { get; set; }
        public string CodigoTar { get; set; }
        public string CodigoRut { get; set; }
        public int CodigoValor { get; set; }
        public string Usuario { get; set; }
        public int CodigoEstacion { get; set; }
        public int Secuencial { get; set; }
        public string Moneda { get; set; }
        public int Turno { get; set; }
        public double TipoCambio { get; set; }
        public string ValorInternoTarj { get; set; }
    }

    /// <summary>
    /// Unlike TabuladorDespachos, Turno is a string here, so converting between the two dispatch
    /// shapes needs parsing.
    /// </summary>
    public class TabuladorInsValoresDespachos
    {
        public int Id { get; set; }
        public int Despacho { get; set; }
        public double Cantidad { get; set; }
        public string Fecha { get; set; }
        public double Monto { get; set; }
        public int Producto { get; set; }
        public string Turno { get; set; }
        public double Litros { get; set; }
    }

    /// <summary>
    /// Groups one TabuladorInsValores entry with its dispatch rows; neither property is
    /// initialized, so both start null.
    /// </summary>
    public class TabuladorGral
    {
        public TabuladorInsValores datosusuario { get; set; }
        public List<TabuladorInsValoresDespachos> finalvalores { get; set; }
    }

    /// <summary>
    /// Client dispatch row that uses decimal amounts. The fields ending in Det repeat station,
    /// island, amount, date and shift as a second set beside the header fields, so both sets must
    /// be filled separately.
    /// </summary>
    public class DespachosDetalleClientes
    {
        public string Fecha { get; set; }
        public int Codigo { get; set; }
        public string Estacion { get; set; }
        public int Turno { get; set; }
        public decimal Monto { get; set; }
        public decimal Cantidad { get; set; }
        public string CodCliente { get; set; }
        public string Cliente { get; set; }
        public string Valor { get; set; }
        public string ValorDescripcion { get; set; }
        public int CodigoIsla { get; set; }
        public int CodEstacionDet { get; set; }
        public int CodigoIslaDet { get; set; }
        public decimal MontoDet { get; set; }
        public string FechaDet { get; set; }
        public int TurnoDet { get; set; }
        public string Estado { get; set; }
    }

    /// <summary>
    /// VentasReales is a string rather than a number, so totals over these rows require parsing
    /// first.
    /// </summary>
    public class TabuladorVentasMecanicas
    {
        public int Id { get; set; }
        public string Fecha { get; set; }
        public int CodGasolinera { get; set; }
        public string Estacion { get; set; }
        public int Turno { get; set; }
        public string VentasReales { get; set; }
        public int CodIsla { get; set; }
        public string FechaTabular { get; set; }
    }

    /// <summary>
    /// Stores initial and final electronic meter readings and an amount but computes nothing from
    /// them. For example, readings of 1500.0 and 1620.5 span 120.5 only if a caller subtracts them.
    /// </summary>
    public class TabuladorVentasElectronicas
    {
        public int Id { get; set; }
        public string FechaTabular { get; set; }
        public int CodGasolinera { get; set; }
        public int Turno { get; set; }
        public int CodIsla { get; set; }
        public string Producto { get; set; }
        public int Bomba { get; set; }
        public double LecturaInicialElectronica { get; set; }
        public double LecturaFinalElectronica { get; set; }
        public double ImporteLecturaElectronica { get; set; }
    }

    public class TabuladorVentasDolares
    {
        public string Fecha { get; set; }
        public int CodGasolinera { get; set; }
        public string Estacion { get; set; }
        public int Turno { get; set; }
        public double Monto { get; set; }
        public string ValorDescripcion { get; set; }
        
    }

    /// <summary>
    /// Voucher row with Monto as a double, while the station code and date are strings.
    /// </summary>
    public class TickVales
    {
        public string CodEstacion { get; set; }
        public string Estacion { get; set; }
        public string TipoVale { get; set; }
        public double Monto { get; set; }
        public string Fecha { get; set; }
    }

    /// <summary>
    /// Single-field holder for an exchange rate, TC.
    /// </summary>
    public class TipoCambio
    {
        public double TC { get; set; }
    }

    public class TipoImporte
    {
        public int IdTipoImporte { get; set; }
        public string Descripcion { get; set; }
    }

    /// <summary>
    /// Inherits the outcome fields, so one object returns success or error messages together with
    /// the user's station list. Gasolineras starts null until assigned.
    /// </summary>
    public class UsuarioEstaciones : RespuestaProcedimiento
    {
        public int IdUsuario { get; set; }
        public List<Estacion> Gasolineras { get; set; }
    }

    /// <summary>
    /// Flat user-to-station pair, one row per station, as opposed to the grouped list in
    /// UsuarioEstaciones.
    /// </summary>
    public class UsuarioEstacion
    {
        public int IdUsuario { get; set; }
        public int IdEstacion { get; set; }
        public string Estacion { get; set; }
    }

    public class Valores
    {
        public int Codigo { get; set; }
        public string Descripcion { get; set; }
        public int Valor { get; set; }
    }

    /// <summary>
    /// Tax transfer line with every amount, rate and factor held as strings. Values pass through as
    /// text and must be parsed before any arithmetic.
    /// </summary>
    public class Traslados
    {
        public string Base { get; set; }
        public string Impuesto { get; set; }
        public string TipoFactor { get; set; }
        public string TasaOCuota { get; set; }
        public string Importe { get; set; }
    }

    /// <summary>
    /// Same fields as Traslados except Base, for a totals line.
    /// </summary>
    public class TrasladosTotal
    {
        public string Impuesto { get; set; }
        public string TipoFactor { get; set; }
        public string TasaOCuota { get; set; }
        public string Importe { get; set; }
    }

    /// <summary>
    /// AcumMes is the only numeric field; the rest are text.
    /// </summary>
    public class Vehiculo
    {
        public string VehiculoDesc { get; set; }
        public string NroPat { get; set; }
        public string NroEco { get; set; }
        public int AcumMes { get; set; }
        public string Ruta { get; set; }
    }

    public class VentasEstacionFecha
    {
        public string Fecha { get; set; }
        public string Estacion { get; set; }
        public string CodigoProducto { get; set; }
        public string Producto { get; set; }
        public double Cantidad { get; set; }
        public double Venta { get; set; }
    }

    /// <summary>
    /// Per station and product, quantity and amount pairs for each of five payment forms, as
    /// decimals. No grand total is stored; it is the sum of the five Importe fields. For example,
    /// ImporteContado 100 and ImporteTarjeta 50, with the rest zero, give 150.
    /// </summary>
    public class VentasFormaPago
    {
        public int Codigo { get; set; }
        public string Estacion { get; set; }
        public string Producto { get; set; }
        public decimal CantidadContado { get; set; }
        public decimal ImporteContado { get; set; }
        public decimal CantidadCredito { get; set; }
        public decimal ImporteCredito { get; set; }
        public decimal CantidadDebito { get; set; }
        public decimal ImporteDebito { get; set; }
        public decimal CantidadTarjeta { get; set; }
        public decimal ImporteTarjeta { get; set; }
        public decimal CantidadVales { get; set; }
        public decimal ImporteVales { get; set; }
    }

    /// <summary>
    /// Monto is a string even though Valor is an int, so totals need parsing.
    /// </summary>
    public class VentasFormaPagoTotalizado
    {
        public string Fecha { get; set; }
        public int Valor { get; set; }
        public string Monto { get; set; }
        public string ValorDescripcion { get; set; }
    }

    public class VentasFormaPagoProductos
    {
        public string Fecha { get; set; }
        public string CodProducto { get; set; }
        public string Producto { get; set; }
        public string VentasReales { get; set; }
        public string MontoTotal { get; set; }
    }

    public class VentasFormaPagoDetalle
    {
        public string CodEstacion { get; set; }
        public string Estacion { get; set; }
        public string TipoVale { get; set; }
        public string Valores { get; set; }
        public string ValorDescripcion { get; set; }
        public string Monto { get; set; }
        public string Fecha { get; set; }
    }

    /// <summary>
    /// All amounts, quantities and the price are strings, so any calculation must convert them
    /// first.
    /// </summary>
    public class VentasCombustibleProductosDetalle
    {
        public string Fecha { get; set; }
        public int CodEstacion { get; set; }
        public string Estacion { get; set; }
        public string Producto { get; set; }
        public string VentasReales { get; set; }
        public string MontoTotal { get; set; }
        public string Cantidad { get; set; }
        public string DetalleCodProducto { get; set; }
        public string Precio { get; set; }
        public string Unidad { get; set; }
    }

    /// <summary>
    /// Unlike VentasClientes, this row uses decimal amounts, a string date and numeric station,
    /// shift and island codes.
    /// </summary>
    public class VentasClientes2
    {
        public string Fecha { get; set; }
        public int CodEstacion { get; set; }
        public int Turno { get; set; }
        public decimal Cantidad { get; set; }
        public decimal Monto { get; set; }
        public int Isla { get; set; }
    }

    /// <summary>
    /// The row carries two string dates, Fecha and Fecha2, and MontoAbono as a separate decimal
    /// beside Monto. The station appears both as the int CodGas and as the strings CodgasFac and
    /// CodGasNuevo.
    /// </summary>
    public class VentasFacturas
    {
        public string NumDespacho { get; set; }
        public int CodGas { get; set; }
        public int NumBomba { get; set; }
        public string Estacion { get; set; }
        public int Turno { get; set; }
        public int CodIsla { get; set; }
        public string Fecha { get; set; }
        public string Fecha2 { get; set; }
        public string Hora { get; set; }
        public string TipoMovimiento { get; set; }
        public int CodProducto { get; set; }
        public string Producto { get; set; }
        public string Codcli { get; set; }
        public string Cliente { get; set; }
        public decimal Cantidad { get; set; }
        public decimal Monto { get; set; }
        public string NumFactura { get; set; }
        public decimal MontoAbono { get; set; }
        public string CodgasFac { get; set; }
        public string CodGasNuevo { get; set; }
        public string Ref { get; set; }
    }

    /// <summary>
    /// Same shape as VentasCredito in the reports namespace, but without Litros.
    /// </summary>
    public class VentasFormasPagoZ
    {
        public int Cliente { get; set; }
        public string Nombre { get; set; }
        public string Tipo { get; set; }
        public double Cantidad { get; set; }
        public double Monto { get; set; }
    }

    /// <summary>
    /// Despacho is a double here, unlike the int or string dispatch numbers in other classes.
    /// </summary>
    public class VentasMasCien
    {
        public string Estacion { get; set; }
        public string Producto { get; set; }
        public string Fecha { get; set; }
        public double Despacho { get; set; }
        public double Litros { get; set; }
        public double Importe { get; set; }
    }

    /// <summary>
    /// DifCantidad and DifImporte are stored fields. Nothing here computes them from the corte and
    /// despacho pairs, so they stay 0 unless set.
    /// </summary>
    public class VentasVsDespachos
    {
        public DateTime Fecha { get; set; }
        public string Estacion { get; set; }
        public string Producto { get; set; }
        public double CantidadCorte { get; set; }
        public double ImporteCorte { get; set; }
        public double CantidadDespachos { get; set; }
        public double ImporteDespachos { get; set; }
        public double DifCantidad { get; set; }
        public double DifImporte { get; set; }
    }

    public class VolumetricoPendiente
    {
        public int Codigo { get; set; }
        public string Nombre { get; set; }
        public string PermisoCRE { get; set; }
        public DateTime Fecha { get; set; }
        public string RutaVolumetricos { get; set; }
    }

}
