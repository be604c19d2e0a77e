/*
 * Checks the sales report endpoints against fixed seed data. Each test posts a date range, a
 * station and optional filters, then compares rows that Api.Filas flattens into pipe-joined
 * strings of the chosen columns, in order. Reports that span every station are filtered to rows
 * starting with "70" so other seed data is ignored. The expected figures follow from the seeded
 * sales. For example, Magna at station 701 on 2024-07-01 is 40 + 20 + 10 = 70 L and 900 + 450 +
 * 225 = 1575.
 */
using System.Linq;
using System.Text.Json.Nodes;
using Xunit;

namespace Total.Tests;

// Reportes de ventas (tests/data/07_ventas.sql). Estación 701 el 2024-07-01: Magna 40 L/900.00 efectivo + 20 L/450.00 tarjeta
// de crédito (turno 1), 10 L/225.00 vales del cliente 7002 + Aceite 2 pzs/300.00 efectivo (turno 2), Diesel 120 L/2880.00 a
// crédito del cliente 7001 capturado a mano (turno 2, facturado) y un jarreo de 120 L que no es venta; 2024-07-02: Magna
// 30 L/690.00 efectivo, Diesel 50 L/1200.00 tarjeta de débito del cliente 7001; 2024-07-03: Magna 200 L/4600.00 efectivo.
// Estación 702 el 2024-07-01: Magna 101 L/2272.50 tarjeta de débito. Códigos de valor (06_tabulador.sql): 1 tarjeta de
// crédito, 2 tarjeta de débito, 3 vales, 4 crédito, 6 efectivo pesos.
public class VentasTests
{
    /// <summary>
    /// The default range stops at 07-02, so the 200 L sale on 07-03 stays out unless a test widens
    /// fin. Passing Ini as fin gives a one-day range.
    /// </summary>
    const string Ini = "2024-07-01", Fin = "2024-07-02";

    // DCPeticionVentasEstacionFecha enlaza las fechas sólo de nombres en PascalCase (los de camelCase llenan sus propiedades
    // sombra), y Api.Post escribe camelCase, así que los nombres van como claves JSON.
    static JsonObject Pet(int gas, string ini = Ini, string fin = Fin, int producto = 0, string? unidad = null) =>
        new() { ["FechaInicial"] = ini, ["FechaFinal"] = fin, ["Gasolinera"] = gas, ["Producto"] = producto, ["Unidad"] = unidad };

    [Fact]
    public void VentasEstacionFecha_PorDiaEstacionYProducto_RangoYEstacion()
    {
        string[] c = { "Fecha", "Estacion", "CodigoProducto", "Cantidad", "Venta" };
        // Code 71 is 70 L/1575 from three dispatches, and code 72 is 120 L/2880 from the manual
        // credit sale alone. The 120 L jarreo adds nothing to these rows.
        var norte = new[] { "2024-07-01|Ventas Norte|71|70|1575", "2024-07-01|Ventas Norte|72|120|2880",
            "2024-07-01|Ventas Norte|73|2|300", "2024-07-02|Ventas Norte|71|30|690", "2024-07-02|Ventas Norte|72|50|1200" };
        // Assert.Equal compares order as well as content, so rows must come sorted by date and
        // then by product code.
        Assert.Equal(norte, Api.Filas("Ventas/GetVentasEstacionFecha", Pet(701), c));
        // el rango abarca completo su último día; un día fuera de él queda fuera
        Assert.Equal(norte.Append("2024-07-03|Ventas Norte|71|200|4600"), Api.Filas("Ventas/GetVentasEstacionFecha", Pet(701, fin: "2024-07-03"), c));
        // el filtro de estación devuelve sólo esa estación; 0 devuelve todas
        var todas = Api.Filas("Ventas/GetVentasEstacionFecha", Pet(0), c);
        // The Sur station row appears when station 0 is requested, and Venta prints as 2272.5 with
        // no trailing zero.
        Assert.Contains("2024-07-01|Ventas Sur|71|101|2272.5", todas);
        Assert.Contains(norte[0], todas);
    }

    [Fact]
    public void VentasPorProductoYDetalleConUnidad()
    {
        // VentasReales comes back with four decimals and MontoTotal with two, and the strings are
        // compared exactly as returned.
        Assert.Equal(new[] { "2024-07-01|71|70.0000|1575.00", "2024-07-01|72|120.0000|2880.00", "2024-07-01|73|2.0000|300.00",
                "2024-07-02|71|30.0000|690.00", "2024-07-02|72|50.0000|1200.00" },
            Api.Filas("Ventas/GetVentasFormaPagoTotalizadoProducto", Pet(701), "Fecha", "CodProducto", "VentasReales", "MontoTotal"));
        // con un producto, sólo ese producto
        Assert.Equal(new[] { "2024-07-01|72|120.0000|2880.00", "2024-07-02|72|50.0000|1200.00" },
            Api.Filas("Ventas/GetVentasFormaPagoTotalizadoProducto", Pet(701, producto: 72), "Fecha", "CodProducto", "VentasReales", "MontoTotal"));
        string[] c = { "Fecha", "CodEstacion", "DetalleCodProducto", "VentasReales", "MontoTotal", "Cantidad", "Precio", "Unidad" };
        // Only Aceite is sold in PZA. Its price is 300 / 2 = 150, and Cantidad 1 counts a single
        // sale.
        Assert.Equal(new[] { "2024-07-01|701|73|2.0000|300.00|1|150.0000|PZA" }, Api.Filas("Ventas/GetVentasComProDetalle", Pet(701, unidad: "PZA"), c));
        // Only the first two rows of the one-day range are checked. Magna has Cantidad 3 for its
        // three dispatches and price 1575 / 70 = 22.5; Diesel has 2880 / 120 = 24.
        Assert.Equal(new[] { "2024-07-01|701|71|70.0000|1575.00|3|22.5000|LTR", "2024-07-01|701|72|120.0000|2880.00|1|24.0000|LTR" },
            Api.Filas("Ventas/GetVentasComProDetalle", Pet(701, fin: Ini, unidad: ""), c).Take(2));
    }

    [Fact]
    public void VentasFormaPago_PorClaseDePago()
    {
        // No Gasolinera is sent, so every station is returned, and the test keeps only stations
        // 701 and 702.
        var r = Api.Filas("Ventas/GetVentasFormaPago", new { FechaInicial = Ini, FechaFinal = Fin }, "Codigo", "Producto", "CantidadContado",
            "ImporteContado", "CantidadCredito", "ImporteCredito", "CantidadDebito", "ImporteDebito", "CantidadTarjeta",
            "ImporteTarjeta", "CantidadVales", "ImporteVales").Where(f => f.StartsWith("70")).ToArray();
        // Magna cash combines both days: 40 + 30 = 70 L and 900 + 690 = 1590. Diesel splits into
        // 120 L credit and 50 L debit, and the jarreo appears nowhere.
        Assert.Equal(new[] { "701|Magna V|70|1590|0|0|0|0|20|450|10|225", "701|Diesel V|0|0|120|2880|50|1200|0|0|0|0",
            "701|Aceite V|2|300|0|0|0|0|0|0|0|0", "702|Magna V|0|0|0|0|101|2272.5|0|0|0|0" }, r);
    }

    [Fact]
    public void FormaPagoTotalizadoYDetalle_PorValorYDia()
    {
        // Cash on 07-01 is 900 of Magna plus 300 of Aceite, which gives 1200. Rows are ordered by
        // date and then by value code.
        var dias = new[] { "2024-07-01|1|450.00|Tarjeta de crédito", "2024-07-01|3|225.00|Vales", "2024-07-01|4|2880.00|Crédito",
            "2024-07-01|6|1200.00|Efectivo pesos", "2024-07-02|2|1200.00|Tarjeta de débito", "2024-07-02|6|690.00|Efectivo pesos" };
        Assert.Equal(dias, Api.Filas("Ventas/GetVentasFormaPagoTotalizado", Pet(701), "Fecha", "Valor", "Monto", "ValorDescripcion"));
        // Each class lines up with the row of dias at the same index, which is why Contado appears
        // twice, once for each day's cash.
        var clases = new[] { "Tarjeta", "Vales", "Credito", "Contado", "Debito", "Contado" };
        Assert.Equal(dias.Select((d, i) => "701|Ventas Norte|" + clases[i] + "|" + d),
            Api.Filas("Ventas/GetVentasFormaPagoTotalizadoDetProd", Pet(701), "CodEstacion", "Estacion", "TipoVale", "Fecha", "Valores", "Monto", "ValorDescripcion"));
        // Only the vales sale of client 7002 appears here.
        Assert.Equal(new[] { "701|Ventas Norte|Vales Siete|225|2024-07-01" },
            Api.Filas("Ventas/GetTickVales", Pet(701), "CodEstacion", "Estacion", "TipoVale", "Monto", "Fecha"));
    }

    [Fact]
    public void ConceptosValores_PorTurnoYTotalizado()
    {
        string[] c = { "CodEstacion", "Fecha", "Turno", "Tipo", "Concepto", "Total" };
        // Turn 1 on 07-01 holds the card sale and 900 of cash, while turn 2 holds the vales, the
        // credit and the 300 oil sale.
        Assert.Equal(new[] { "701|2024-07-01|1|Tarjeta|Tarjeta de crédito|450", "701|2024-07-01|1|Contado|Efectivo pesos|900",
            "701|2024-07-01|2|Vales|Vales|225", "701|2024-07-01|2|Credito|Crédito|2880", "701|2024-07-01|2|Contado|Efectivo pesos|300",
            "701|2024-07-02|1|Debito|Tarjeta de débito|1200", "701|2024-07-02|1|Contado|Efectivo pesos|690" },
            Api.Filas("Ventas/GetConceptosValores", Pet(701), c));
        // The totalized version reports turn 0 and merges turns, so cash on 07-01 becomes 900 +
        // 300 = 1200.
        Assert.Equal(new[] { "701|2024-07-01|0|Tarjeta|Tarjeta de crédito|450", "701|2024-07-01|0|Vales|Vales|225",
            "701|2024-07-01|0|Credito|Crédito|2880", "701|2024-07-01|0|Contado|Efectivo pesos|1200",
            "701|2024-07-02|0|Debito|Tarjeta de débito|1200", "701|2024-07-02|0|Contado|Efectivo pesos|690" },
            Api.Filas("Ventas/GetConceptosValoresTotalizado", Pet(701), c));
    }

    [Fact]
    public void VentasCreditoYClientes_PorClienteYValor()
    {
        string[] c = { "Cliente", "Nombre", "Tipo", "Litros", "Cantidad", "Monto" };
        // tipo = 0 returns every type, so the 50 L debit-card sale of client 7001 is listed next
        // to its credit sale.
        var todos = Api.Filas("Ventas/GetVentasCredito", new { FechaInicial = Ini, FechaFinal = Fin, tipo = 0 }, c);
        Assert.Equal(new[] { "7001|Transportes Siete|Crédito|120|1|2880", "7001|Transportes Siete|Tarjeta de débito|50|1|1200",
            "7002|Vales Siete|Vales|10|1|225" }, todos.Where(f => f.StartsWith("700")));
        // tipo = 4 keeps only the Crédito row.
        Assert.Equal(new[] { "7001|Transportes Siete|Crédito|120|1|2880" },
            Api.Filas("Ventas/GetVentasCredito", new { FechaInicial = Ini, FechaFinal = Fin, tipo = 4 }, c).Where(f => f.StartsWith("700")));
        c = new[] { "Fecha", "CodCliente", "Estacion", "Cliente", "Producto", "Litros", "Monto", "TipoDescripcion", "Tipo" };
        // Fecha comes back as a date-time string, and the last column is the value code matching
        // TipoDescripcion.
        Assert.Equal(new[] { "2024-07-01T00:00:00|7001|Ventas Norte|Transportes Siete|Diesel V|120|2880|Crédito|4",
                "2024-07-01T00:00:00|7002|Ventas Norte|Vales Siete|Magna V|10|225|Vales|3",
                "2024-07-02T00:00:00|7001|Ventas Norte|Transportes Siete|Diesel V|50|1200|Tarjeta de débito|2" },
            Api.Filas("Ventas/GetVentasClientes", new { FechaInicial = Ini, FechaFinal = Fin, Gasolinera = 701, Tipo = 0 }, c));
        // Tipo = 2 leaves only the debit-card sale.
        Assert.Equal(new[] { "2024-07-02T00:00:00|7001|Ventas Norte|Transportes Siete|Diesel V|50|1200|Tarjeta de débito|2" },
            Api.Filas("Ventas/GetVentasClientes", new { FechaInicial = Ini, FechaFinal = Fin, Gasolinera = 701, Tipo = 2 }, c));
    }

    [Fact]
    public void ManualesYFacturas_DelDespachoCapturadoAMano()
    {
        // The single row is the hand-captured dispatch 70003, with its customer, vehicle, price
        // and invoice fields compared as returned.
        Assert.Equal(new[] { "70003|701|1|2024-07-01|15:30|2|72|120|2880|7001|ECO-71|70011|Venta manual|24.0000|@P:99|" +
                "7A1B2C3D-0000-4000-8000-000000007001|TSI010101AA1" },
            Api.Filas("Ventas/GetConceptosManuales", Pet(701), "Despacho", "CodEstacion", "NumBomba", "Fecha", "HoraDespacho", "Turno",
                "CodProducto", "CantidadLitros", "Monto", "CodCliente", "NumVehiculo", "Tarjeta", "TipoMovimiento", "Precio",
                "Referencia", "satuid", "satrfc"));
        // The same dispatch appears as invoiced, with 2880 split between its amount and
        // MontoAbono.
        Assert.Equal(new[] { "70003|701|1|2|1|2024-07-01|15:30|72|7001|Transportes Siete|120|2880|7-7001|1000|701" },
            Api.Filas("Ventas/GetVentasFacturas", Pet(701), "NumDespacho", "CodGas", "NumBomba", "Turno", "CodIsla", "Fecha", "Hora",
                "CodProducto", "Codcli", "Cliente", "Cantidad", "Monto", "NumFactura", "MontoAbono", "CodgasFac"));
        // Station 702 has no invoiced dispatches, so the report is empty.
        Assert.Empty(Api.Filas("Ventas/GetVentasFacturas", Pet(702), "NumDespacho"));
    }

    [Fact]
    public void VentasVsDespachos_CorteMenosDespachos()
    {
        // On 07-01 the cut shows 72 L/1620 against 70 L/1575 in dispatches, a difference of 2 L
        // and 45. On 07-02 both sides match, so the differences are 0.
        Assert.Equal(new[] { "2024-07-01T00:00:00|Magna V|72|1620|70|1575|2|45", "2024-07-02T00:00:00|Magna V|30|690|30|690|0|0" },
            Api.Filas("Ventas/GetVentasVsDespachos", Pet(701, producto: 71), "Fecha", "Producto", "CantidadCorte", "ImporteCorte",
                "CantidadDespachos", "ImporteDespachos", "DifCantidad", "DifImporte"));
    }

    [Fact]
    public void GastosYVentasMasCien()
    {
        // The only expense in the range is the one at station 701 on 07-02.
        Assert.Equal(new[] { "2024-07-02T00:00:00|701|Limpieza V|1|150|Jabón|Juan Pérez|Isla N2" },
            Api.Filas("Ventas/GetGastosAEstacion", Pet(701), "Fecha", "CodEstacion", "DesCG", "Turno", "Monto", "Observacion", "Responsable", "Isla"));
        // Only the 120 L Diesel sale qualifies. The smaller dispatches, the jarreo, the 07-03 sale
        // outside the range and station 702 do not appear.
        Assert.Equal(new[] { "Ventas Norte|Diesel V|2024-07-01|70003|120|2880" },
            Api.Filas("Ventas/GetVentasMasCien", Pet(701), "Estacion", "Producto", "Fecha", "Despacho", "Litros", "Importe"));
    }
}
