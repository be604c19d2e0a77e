/*
 * Checks the logistics reports against the seeded stations, shift readings and budgets. Each test
 * posts a filter built by Pet, and Api.Filas reduces every returned row to the named columns
 * joined by |. Those rows are then compared, in order, with figures worked out from the data
 * above. The reconciliation reports put the shared Conciliacion columns after their own date,
 * shift, station or product keys.
 */
using System.Linq;
using Xunit;

namespace Total.Tests;

// Reportes de logística (tests/data/08_logistica.sql). Las estaciones 800 Norte y 801 Centro están en la zona de
// consolidación 81 (zona 1), 802 Sur en la 82 (zona 2). Productos 80 Magna (línea regular), 81 Premium (línea TSP), 82 Diesel (línea DS).
// Ventas: 800 vende de 80 el 2024-03-01 1000 L (turno 1) + 500 L (turno 2), el 03-02 800 + 700, de 82 300 L (03-01 turno 2),
// 250 L de 80 el 2024-04-01; 801 vende de 81 200 L / 300 L; 802 vende de 80 400 L (03-01) y de 82 100 L (03-02).
// 800 hace además un jarreo de 20 L de 80 en el turno 2 del 03-02: no es venta y vuelve al tanque.
// Las sondas de 800 cierran cada turno: tanque 80 10000 (02-29) -> 9000 -> 13490 -> 12700 -> 12000, tanque 82 1300 -> 1000;
// recibe 5000 L de 80 en el turno 2 del 03-01. Presupuestos de marzo: 800/80 62000, 800/82 9300, 801/81 15500, 802/80 31000, 802/82 3100.
public class LogisticaTests
{
    /// <summary>
    /// A zero station, product, shift or zone leaves that filter off, since the calls that give
    /// only zonaConso return several stations. Dates go as yyyy-MM-dd text, and the inventory
    /// report sends an empty end date.
    /// </summary>
    static object Pet(string ini, string fin, int gas = 0, int producto = 0, int turno = 0, int zonaConso = 0, int zona = 0) =>
        new { FechaInicial = ini, FechaFinal = fin, Gasolinera = gas, Producto = producto, Turno = turno, ZonaConso = zonaConso, Zona = zona };

    /// <summary>
    /// InventarioContable = InventarioAnterior + Compra - VentasReales and Diferencia =
    /// InventarioFisico - InventarioContable. Estado is Faltante below zero, Sobrante above zero
    /// and Correcto at zero, so 13490 - (9000 + 5000 - 500) = -10 gives Faltante.
    /// </summary>
    static readonly string[] Conciliacion = { "VentasReales", "InventarioAnterior", "Compra", "InventarioContable", "InventarioFisico", "Diferencia", "Estado" };

    /// <summary>
    /// Rows come by date, shift and product, and product 82 has a row only where it sold. The 20 L
    /// jarreo stays out of the 700 sold, so 12700 - 700 = 12000 matches the probe.
    /// </summary>
    [Fact]
    public void VentasLogistica_PorTurno_DiferenciaEsFisicoMenosContable()
    {
        var c = new[] { "Fecha", "Turno", "CodGasolinera", "CodProducto" }.Concat(Conciliacion).ToArray();
        // turno 2 del 03-01: 9000 antes + 5000 recibidos - 500 vendidos = 13500 contables, 13490 medidos: faltan 10 L
        Assert.Equal(new[] { "2024-03-01|2|800|80|500.00|9000.00|5000.00|13500.00|13490.00|-10.00|Faltante",
                "2024-03-02|2|800|80|700.00|12700.00|0.00|12000.00|12000.00|0.00|Correcto" },
            Api.Filas("Logistica/GetVentasLogistica", Pet("2024-03-01", "2024-03-02", 800, 80, turno: 2), c));
        // todos los turnos: la lectura del turno 1 del 03-02 sobra 10 L (13490 - 800 = 12690 contra 12700)
        Assert.Equal(new[] { "1|80|0.00|Correcto", "2|80|-10.00|Faltante", "2|82|0.00|Correcto", "1|80|10.00|Sobrante", "2|80|0.00|Correcto" },
            Api.Filas("Logistica/GetVentasLogistica", Pet("2024-03-01", "2024-03-02", 800), "Turno", "CodProducto", "Diferencia", "Estado"));
    }

    /// <summary>
    /// The day's opening stock is the previous day's measured close, so on 03-02 it is 13490, not
    /// 13500, and 13490 - 1500 = 11990 against 12000 gives +10. Over the range 1500 + 300 + 1500 =
    /// 3300 are sold, and 11300 + 5000 - 3300 = 13000 matches the measured stock.
    /// </summary>
    [Fact]
    public void Caratula_PorDia_SusDiferenciasYTotalPorEstacion()
    {
        var c = new[] { "Fecha", "FechaName", "Estacion", "CodProducto" }.Concat(Conciliacion).ToArray();
        var dias = new[] { "2024-03-01|Viernes|Logistica Norte|80|1500.00|10000.00|5000.00|13500.00|13490.00|-10.00|Faltante",
            "2024-03-01|Viernes|Logistica Norte|82|300.00|1300.00|0.00|1000.00|1000.00|0.00|Correcto",
            "2024-03-02|Sábado|Logistica Norte|80|1500.00|13490.00|0.00|11990.00|12000.00|10.00|Sobrante" };
        Assert.Equal(dias, Api.Filas("Logistica/GetVentasLogisticaCaratula", Pet("2024-03-01", "2024-03-02", 800), c));
        Assert.Equal(new[] { dias[0], dias[2] }, Api.Filas("Logistica/GetVentasLogisticaCaratulaDiferencias", Pet("2024-03-01", "2024-03-02", 800), c));
        // todo el rango: inicial 10000 + 1300, final 12000 + 1000; las diferencias diarias se compensan
        Assert.Equal(new[] { "800|Logistica Norte|3300.00|11300.00|5000.00|13000.00|13000.00|0.00|Correcto" },
            Api.Filas("Logistica/GetVentasLogisticaCaratulaTotalizado", Pet("2024-03-01", "2024-03-02", 800),
                new[] { "CodGasolinera", "Estacion" }.Concat(Conciliacion).ToArray()));
    }

    /// <summary>
    /// A station's daily total adds all its products, so Norte on 03-01 is 1500 + 300 = 1800.
    /// April's 250 L fall outside the range, and these rows carry a time part on Fecha.
    /// </summary>
    [Fact]
    public void TotalesPorDia_ElFiltroDeZonaTomaSoloSusEstaciones()
    {
        string[] c = { "Fecha", "FechaName", "Estacion", "VentasTotales" };
        Assert.Equal(new[] { "2024-03-01T00:00:00|Viernes|Logistica Norte|1800", "2024-03-01T00:00:00|Viernes|Logistica Centro|200",
                "2024-03-02T00:00:00|Sábado|Logistica Norte|1500", "2024-03-02T00:00:00|Sábado|Logistica Centro|300" },
            Api.Filas("Logistica/GetVentasLogisticaTotal", Pet("2024-03-01", "2024-03-02", zonaConso: 81), c));
        var sur = new[] { "2024-03-01T00:00:00|Viernes|Logistica Sur|400", "2024-03-02T00:00:00|Sábado|Logistica Sur|100" };
        Assert.Equal(sur, Api.Filas("Logistica/GetVentasLogisticaTotal", Pet("2024-03-01", "2024-03-02", zonaConso: 82), c));
        // With station 802 given, zone 81 does not hide the Sur rows, and the result equals the
        // zone-82 call.
        Assert.Equal(sur, Api.Filas("Logistica/GetVentasLogisticaTotalopers", Pet("2024-03-01", "2024-03-02", 802, zonaConso: 81), c));
    }

    /// <summary>
    /// The TSP and DS variants keep only the Premium and Diesel lines. The TotalProducto call sends
    /// no station or zone, so the Where keeps only the rows whose station name starts with
    /// Logistica.
    /// </summary>
    [Fact]
    public void VentasPorProducto_TodasLasLineasTspYDs()
    {
        string[] c = { "Fecha", "FechaName", "CodGasolinera", "CodProducto", "Producto", "TotalizadoEst" };
        Assert.Equal(new[] { "2024-03-01|Viernes|802|80|Magna L|400", "2024-03-02|Sábado|802|82|Diesel L|100" },
            Api.Filas("Logistica/GetVentasLogisticaCatalogo", Pet("2024-03-01", "2024-03-02", zonaConso: 82), c));
        Assert.Equal(new[] { "2024-03-01|Viernes|800|80|Magna L|1500", "2024-03-02|Sábado|800|80|Magna L|1500" },
            Api.Filas("Logistica/GetVentasLogisticaCatalogo", Pet("2024-03-01", "2024-03-02", 800, 80), c));
        Assert.Equal(new[] { "2024-03-01|Viernes|801|81|Premium L|200", "2024-03-02|Sábado|801|81|Premium L|300" },
            Api.Filas("Logistica/GetVentasLogisticaCatalogoTSP", Pet("2024-03-01", "2024-03-02", zonaConso: 81), c));
        Assert.Equal(new[] { "2024-03-01|Viernes|800|82|Diesel L|300" },
            Api.Filas("Logistica/GetVentasLogisticaCatalogoDS", Pet("2024-03-01", "2024-03-02", zonaConso: 81), c));
        // la llamada con dos parámetros del mismo procedimiento: todas las estaciones y productos de los días
        Assert.Equal(new[] { "2024-03-01T00:00:00|Logistica Norte|Magna L|1500", "2024-03-01T00:00:00|Logistica Norte|Diesel L|300",
                "2024-03-01T00:00:00|Logistica Centro|Premium L|200", "2024-03-01T00:00:00|Logistica Sur|Magna L|400" },
            Api.Filas("Logistica/GetVentasLogisticaTotalProducto", Pet("2024-03-01", "2024-03-01"), "Fecha", "Estacion", "Producto", "TotalizadoEst")
                .Where(f => f.Contains("|Logistica ")));
    }

    [Fact]
    public void ConsolidadoMensual_ContraPresupuesto()
    {
        // In March Norte sells 1500 + 1500 + 300 = 3300 and Centro 200 + 300 = 500.
        Assert.Equal(new[] { "Marzo|Logistica Norte|2024|3300.00", "Marzo|Logistica Centro|2024|500.00", "Abril|Logistica Norte|2024|250.00" },
            Api.Filas("Logistica/GetVentasLogisticaTotalPeriodo", Pet("2024-03-01", "2024-04-30", zonaConso: 81), "Mes", "Estacion", "Ejercicio", "Total"));
        // DiasTrabajados counts the days a product sold: Sur sold Magna only on 03-01 and Diesel
        // only on 03-02.
        Assert.Equal(new[] { "3|Marzo|Logistica Sur|Magna L|400.00|1|31", "3|Marzo|Logistica Sur|Diesel L|100.00|1|31" },
            Api.Filas("Logistica/GetVentasLogisticaCatalogoProd", Pet("2024-03-01", "2024-03-31", zonaConso: 82),
                "Periodo", "Mes", "Estacion", "Producto", "Total", "DiasTrabajados", "DiasTotalesMes"));
        // proyección = ventas / días trabajados x 31; diferencia = proyección - presupuesto; % = ventas y proyección sobre el presupuesto
        string[] c = { "Perido", "CodGasolinera", "Estacion", "ZonaConso", "VentasReales", "DiasTrabajados", "DiasTotalesMes",
            "ProyeccionMensual", "PresupuestoTotal", "Diferencia", "PresupuestoPorcentaje", "PresupuestoPorcentaje2" };
        // For Norte the projection is 3300 / 2 x 31 = 51150 against 62000 + 9300 = 71300, giving
        // -20150, 3300 / 71300 = 4.63 and 51150 / 71300 = 71.74. For Centro it is 500 / 2 x 31 =
        // 7750 against 15500.
        Assert.Equal(new[] { "3|800|Logistica Norte|81|3300.00|2|31|51150.00|71300.00|-20150.00|4.63|71.74",
                "3|801|Logistica Centro|81|500.00|2|31|7750.00|15500.00|-7750.00|3.23|50.00" },
            Api.Filas("Logistica/GetVentasLogisticaTotalPeriodoMes", Pet("2024-03-01", "2024-03-31", zonaConso: 81), c));
        // The zone row uses CodGasolinera 0. There 3800 / 2 x 31 = 58900 against 71300 + 15500 =
        // 86800 gives -27900, 4.38 and 67.86.
        Assert.Equal(new[] { "3|0|Zona 81|81|3800.00|2|31|58900.00|86800.00|-27900.00|4.38|67.86" },
            Api.Filas("Logistica/GetVentasLogisticaTotalPeriodoMesTOTALIZADO", Pet("2024-03-01", "2024-03-31", zonaConso: 81), c));
        c = c.Append("ProductoId").ToArray();
        // Only Magna counts here. Zone 82 is Sur's 400 L on one day: 400 x 31 = 12400 against
        // 31000 gives -18600, 1.29 and 40.00.
        Assert.Equal(new[] { "3|0|Zona 81|81|3000.00|2|31|46500.00|62000.00|-15500.00|4.84|75.00|80",
                "3|0|Zona 82|82|400.00|1|31|12400.00|31000.00|-18600.00|1.29|40.00|80" },
            Api.Filas("Logistica/GetVentasLogisticaTotalPeriodoMesTOTALIZADOTM", Pet("2024-03-01", "2024-03-31", producto: 80), c));
        // Norte's diesel sold 300 L on one day, and 300 x 31 = 9300 equals its budget.
        Assert.Equal(new[] { "3|800|Logistica Norte|81|3000.00|2|31|46500.00|62000.00|-15500.00|4.84|75.00|80",
                "3|800|Logistica Norte|81|300.00|1|31|9300.00|9300.00|0.00|3.23|100.00|82" },
            Api.Filas("Logistica/GetVentasLogisticaTotalPeriodoMesProducto", Pet("2024-03-01", "2024-03-31", 800), c));
        Assert.Equal(new[] { "3|801|Logistica Centro|81|500.00|2|31|7750.00|15500.00|-7750.00|3.23|50.00|81" },
            Api.Filas("Logistica/GetVentasLogisticaTotalPeriodoMesProductotsp", Pet("2024-03-01", "2024-03-31", zonaConso: 81), c));
        Assert.Equal(new[] { "3|802|Logistica Sur|82|100.00|1|31|3100.00|3100.00|0.00|3.23|100.00|82" },
            Api.Filas("Logistica/GetVentasLogisticaTotalPeriodoMesProductoDS", Pet("2024-03-01", "2024-03-31", zonaConso: 82), c));
    }

    [Fact]
    public void SemanalPorZonaYProducto()
    {
        string[] c = { "annf", "Semana", "Zona", "CodProducto", "Producto", "TotalSemanal" };
        // Zone 1 takes stations 800 and 801, with Magna at 1500 + 1500 = 3000. Both March days
        // fall in week 9, and April's 250 L fall in week 14.
        Assert.Equal(new[] { "2024|9|1|80|Magna L|3000.00", "2024|9|1|81|Premium L|500.00", "2024|9|1|82|Diesel L|300.00",
            "2024|14|1|80|Magna L|250.00" }, Api.Filas("Logistica/GetVentasLogisticaSemanalVen", Pet("2024-03-01", "2024-04-30", zona: 1), c));
        Assert.Equal(new[] { "2024|9|2|80|Magna L|400.00" },
            Api.Filas("Logistica/GetVentasLogisticaSemanalVen", Pet("2024-03-01", "2024-04-30", producto: 80, zona: 2), c));
    }

    /// <summary>
    /// The subtotal uses Cantidad 5010, not CantidadCompra 5000, and iva is 16% of it: 0.16 x
    /// 92685.00 = 14829.60.
    /// </summary>
    [Fact]
    public void ComprasConSuFactura()
    {
        // subtotal = 5010 x 18.50 = 92685.00; total = 92685.00 + 14829.60 + 2955.90
        Assert.Equal(new[] { "2024-03-01|800|Logistica Norte|80|Magna L|2|7|PTI151101TE5|Proveedor Uno|REM-800|F-1001|5000.00|5010.00|18.5000|92685.00|14829.60|2955.90|110470.50" },
            Api.Filas("Logistica/GetVentasLogisticaCompass", Pet("2024-03-01", "2024-03-31", 800), "Fecha", "CodGasolineras", "Estacion", "CodProducto",
                "Producto", "Turno", "CodOpr", "RFC", "Proveedor", "Referencia", "Folio", "CantidadCompra", "Cantidad", "Precio", "Subtotal",
                "iva", "ieps", "Total"));
    }

    /// <summary>
    /// Porcentaje is Volumen over CapacidadOpe, 12000 / 20000 = 60.00. DiasInventario is Volumen
    /// over Promedio: 12000 / 428.57 = 28.00 and 1000 / 42.86 = 23.33.
    /// </summary>
    [Fact]
    public void InventarioTanques_EnUnaFecha()
    {
        // promedio de 7 días: 3000 / 7 = 428.57 y 300 / 7 = 42.86; el diésel está en su volumen mínimo (1000)
        Assert.Equal(new[] { "800|Logistica Norte|80|Magna L|20000.00|12000.00|1500.00|60.00|428.57|28.00|Normal",
                "800|Logistica Norte|82|Diesel L|10000.00|1000.00|0.00|10.00|42.86|23.33|Crítico" },
            Api.Filas("Logistica/GetInventarioTanques", Pet("2024-03-02", "", 800), "CodigoGasolinera", "Estacion", "CodProd", "Producto",
                "CapacidadOpe", "Volumen", "TotalizadoEst", "Porcentaje", "Promedio", "DiasInventario", "Estado"));
    }
}
