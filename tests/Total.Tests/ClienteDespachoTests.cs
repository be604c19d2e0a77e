/*
 * Runs read-only checks against the seeded stations and clients for the customer, dispatch,
 * dashboard, deposit, stimulus and volumetric actions. Each test posts one action through
 * Api.Post, uses Api.Lista to require exito, and compares selected fields either as text
 * (Api.Campos, with numbers written as in Api.T) or as numbers rounded by Numeros. No test writes
 * data, so the tests do not depend on one another. Lists that may also hold other seeded stations
 * or clients are first filtered to codes 101 and 102, or to one station.
 */
using System;
using System.Linq;
using System.Text.Json.Nodes;
using Xunit;

namespace Total.Tests;

// Clientes, despachos, tanques, depósitos, estímulo y reportes volumétricos (tests/data/01_gasolineras.sql y
// tests/data/02_controlgas.sql): estaciones 101-102, clientes 101-102, todos los movimientos del 2024-03-15 (día 45365).
public class ClienteDespachoTests
{
    /// <summary>
    /// Rounds each named field to 4 decimals. Computed amounts such as 146.55172… then compare
    /// exactly with literals like 146.5517 in the expected arrays.
    /// </summary>
    static double[] Numeros(JsonNode? n, params string[] nombres) => nombres.Select(x => Math.Round((double)n![x]!, 4)).ToArray();

    /// <summary>
    /// A partial name and a partial RFC are both valid search terms. A term that matches nothing
    /// must still succeed, with an empty list.
    /// </summary>
    [Fact]
    public void GetClientes_BuscaPorNombreORfc_YVacioSiNadaCoincide()
    {
        // Single also asserts the name fragment matches exactly one client. The expected "" for
        // Correo means the server sends empty text: Api.T turns a JSON null into a C# null, which
        // would not equal "".
        Assert.Equal(new[] { "102", "Fletes Playas", "FPL010101AB2", "" },
            Api.Campos(Api.Lista(Api.Post("Cliente/GetClientes", "Fletes Play")).Single(), "Id", "Nombre", "RFC", "Correo"));
        Assert.Equal("101", Api.Lista(Api.Post("Cliente/GetClientes", "TCE0101")).Single()!["Id"]!.ToString());
        // Lista asserts exito, so "nothing found" must be a successful empty list, not an error
        // response.
        Assert.Empty(Api.Lista(Api.Post("Cliente/GetClientes", "sin coincidencia alguna")));
    }

    [Fact]
    public void GetCliente_ConTarjetaTraeElVehiculo()
    {
        // Passing the card number as well as the id is what makes the response include the nested
        // Vehiculo object checked below. Saldo reads "4500" because Api.T drops the ".0".
        var c = Api.Lista(Api.Post("Cliente/GetCliente", new { Id = 101, Tarjeta = 10101 })).Single();
        Assert.Equal(new[] { "G03", "Transportes Centro SA de CV", "TCE010101AB1", "Calle Segunda", "101", "B", "22000", "pagos@tce.example", "4500" },
            Api.Campos(c, "UsoCFDI", "Nombre", "RFC", "Calle", "NoExterior", "NoInterior", "CodigoPostal", "Correo", "Saldo"));
        Assert.Equal(new[] { "NISSAN NP300 BLANCA", "ECO-7", "ABC-123-D", "1520", "Ruta Norte" },
            Api.Campos(c!["Vehiculo"], "VehiculoDesc", "NroEco", "NroPat", "AcumMes", "Ruta"));
    }

    /// <summary>
    /// A client with no card gets no vehicle, and a negative balance is reported as "0".
    /// </summary>
    [Fact]
    public void GetCliente_SinTarjetaNiVehiculo_SaldoNegativoEsCero()
    {
        var c = Api.Lista(Api.Post("Cliente/GetCliente", new { Id = 102 })).Single();
        Assert.Equal(new[] { "Fletes Playas", "", "", "0" }, Api.Campos(c, "Nombre", "Calle", "Correo", "Saldo"));
        // Without Tarjeta the Vehiculo property is absent or null. The indexer returns null in
        // both cases.
        Assert.Null(c!["Vehiculo"]);
        // An unknown client id still succeeds, but with a one-element list whose element is JSON
        // null.
        Assert.Null(Api.Lista(Api.Post("Cliente/GetCliente", new { Id = 199, Tarjeta = 10101 })).Single());
    }

    [Fact]
    public void SaldosYFacturasAVencer()
    {
        // Facturas del cliente 101: 1500 vencida, 800 vence en 3 días, 300 vence en 30 días, una pagada.
        var s = Api.Lista(Api.Post("Cliente/GetSaldoClientes", null)).Where(x => (int)x!["Codigo"]! is 101 or 102).Single();
        // Saldo 2600 = 1500 + 800 + 300 from the invoice comment, without the paid invoice. Single
        // after filtering for 101 or 102 also asserts that client 102 is not in this list.
        Assert.Equal(new[] { "5101", "Transportes Centro SA de CV", "2600", "2024-03-16T18:40:00" },
            Api.Campos(s, "Externo", "CLiente", "Saldo", "UltimaCarga"));

        var f = Api.Lista(Api.Post("Cliente/GetFacturasAVencer", null)).Where(x => (int)x!["Codigo"]! == 101);
        // Only the overdue invoice and the one due in 3 days appear; the one due in 30 days is
        // outside the window. The expected order is overdue first.
        Assert.Equal(new[] { "Vencida 101-1001 1500", "Por vencer 101-1002 800" },
            f.Select(x => $"{x!["Descripcion"]} {x["Serie"]}-{x["Folio"]} {Api.T(x["Saldo"])}"));
    }

    [Fact]
    public void GetDespachos_CincoUltimosConDesgloseEImporteEnLetras()
    {
        // 10006: 10 L, $221.50, último precio 22.15 con IEPS 5.15/L e IVA 16% (el anterior 21.90/5.00 se ignora).
        //   IEPS = 10 x 5.15 = 51.50; parte de IVA = 221.50/22.15 x (22.15-5.15)/1.16 x 0.16 = 23.4483
        //   SubTotal = 221.50 - 51.50 - 23.4483 = 146.5517; ImporteIVA = 146.5517 x 0.16 = 23.4483; ValorUnitario = 14.6552
        var l = Api.Lista(Api.Post("Despacho/GetDespachos", new { Gasolinera = 101, Bomba = 1 }));
        // Only the five most recent transactions of pump 1 come back, newest first, so 10001 and
        // older are left out.
        Assert.Equal(new[] { 10006, 10005, 10004, 10003, 10002 }, l.Select(d => (int)d!["Transaccion"]!));
        var d = l[0];
        Assert.Equal(new[] { "10110006", "45365", "1405", "2024-03-15 14:05:00", "11", "15101514", "LTR", "Magna", "002", "Tasa", "003", "Cuota", "1" },
            Api.Campos(d, "DespachoCG", "FechaCG", "HoraCG", "Fecha", "Producto", "ClaveProdServ", "ClaveUnidad", "Descripcion",
                "ClaveIVA", "TipoFactorIva", "ClaveIEPS", "TipoFactorIEPS", "Turno"));
        // The values follow the comment above, after Numeros rounding: 221.50 − 51.50 − 23.4483 =
        // 146.5517, and 146.5517 / 10 = 14.6552 per litre.
        Assert.Equal(new[] { 10, 22.15, 0.16, 10, 5.15, 51.5, 146.5517, 23.4483, 14.6552, 221.5 },
            Numeros(d, "Cantidad", "Precio", "TasaIVA", "BaseIEPS", "CuotaIEPS", "ImporteIEPS", "SubTotal", "ImporteIVA", "ValorUnitario", "Total"));
        // l[4] is the oldest of the five (10002). It is the one in this set carrying the client
        // and card.
        Assert.Equal(new[] { "101", "10101" }, Api.Campos(l[4], "CodigoCliente", "Tarjeta"));
        // One amount-in-words string per dispatch, in the same newest-first order. Whole pesos are
        // in words and cents as NN/100.
        Assert.Equal(new[] {
                "DOSCIENTOS VEINTIUN PESOS 50/100 M.N.", "DOS MIL DOSCIENTOS QUINCE PESOS 00/100 M.N.",
                "CUATROCIENTOS CUARENTA Y TRES PESOS 00/100 M.N.", "CIENTO UN PESOS 00/100 M.N.", "MIL PESOS 00/100 M.N." },
            l.Select(x => (string)x!["ImporteEnLetras"]!));
    }

    [Fact]
    public void GetBombas_UnaPorBomba()
    {
        var l = Api.Lista(Api.Post("Despacho/GetBombas", 101));
        // The server's order is not asserted, so rows are sorted by pump number. Descriptions are
        // trimmed so padding in the stored text does not matter.
        Assert.Equal(new[] { "1 Bomba 1 1", "2 Bomba 2 1", "3 Bomba 3 2" },
            l.OrderBy(b => (int)b!["NoBomba"]!).Select(b => $"{b!["NoBomba"]} {b["Descripcion"]!.ToString().Trim()} {b["CodigoIsla"]}"));
    }

    [Fact]
    public void GetJarreos_DelRango_OMensajeSiNoHay()
    {
        // The single jarreo in the range is transaction 10008: 20 L of Magna for 443.
        var j = Api.Lista(Api.Post("Despacho/GetJarreos", new { Gasolinera = 101, Fecha = "2024-03-15", FechaFin = "2024-03-16" })).Single();
        Assert.Equal(new[] { "10008", "2024-03-15", "07:00", "1", "2", "11", "Magna", "20", "443" },
            Api.Campos(j, "Transaccion", "Fecha", "Hora", "Turno", "Bomba", "Producto", "Descripcion", "Cantidad", "Total"));

        var r = Api.Post("Despacho/GetJarreos", new { Gasolinera = 101, Fecha = "2024-03-18", FechaFin = "2024-03-20" });
        // A range with no jarreos is reported as a failure with this exact message text, trailing
        // space included, not as an empty list.
        Assert.False((bool)r["exito"]!);
        Assert.Equal("No fue posible encontrar la lista de Jarreos ", (string?)r["mensaje"]);
    }

    [Fact]
    public void GetDashboardTanques_UltimaLecturaDeCadaTanque()
    {
        // El tanque 3 (Diésel) no tiene lectura: su elemento es null.
        var l = Api.Lista(Api.Post("Dashboard/GetDashboardTanques", null)).Where(t => t != null && (string)t["CodGas"]! == "101").ToList();
        Assert.Equal(new[] { "1", "2" }, l.Select(t => (string)t!["NroTanque"]!));
        Assert.Equal(new[] { "Gasolinera Centro", "Magna", "2024-03-15 18:00:00" }, Api.Campos(l[0], "Estacion", "Producto", "Fecha"));
        // Porcentaje = 15276 / 38000 × 100 = 40.2, the volume against operating capacity.
        Assert.Equal(new[] { 15276, 15160.4, 10.5, 23.1, 40000, 15276, 38000, 37000, 1000, 2000, 40.2, 15276, 9500, 0 },
            Numeros(l[0], "Volumen", "VolumenCxT", "Agua", "Temperatura", "CapacidadMax", "CapacidadOcu", "CapacidadOpe",
                "CapacidadUti", "CapacidadFon", "VolMinimo", "Porcentaje", "totalMaxima", "totalSper", "totalDiesel"));
    }

    [Fact]
    public void Depositos_DelDiaPorTurnoYDeLaEstacionEnElRango()
    {
        // 2024-03-15, turno 1: $100 USD a 17.00 + 5000 + 150.50 + 1000; turno 2: 3000 + 2500 en cheques.
        var d = Api.Lista(Api.Post("Depositos/GetDepositos", "2024-03-15")).Single(x => (int)x!["CodigoGasolinera"]! == 101);
        // Turno1 = 100 × 17.00 + 5000 + 150.50 + 1000 = 7850.50, and Turno2 = 3000 + 2500 =
        // 5500.00. These totals come back as text with two decimals.
        Assert.Equal(new[] { "E101", "Gasolinera Centro", "2024-03-15", "7850.50", "5500.00", "0.00", "0.00" },
            Api.Campos(d, "ClaveEstacion", "Gasolinera", "Fecha", "Turno1", "Turno2", "Turno3", "Turno4"));

        // This action takes compact yyyyMMdd dates, unlike the hyphenated ones elsewhere.
        var l = Api.Lista(Api.Post("Depositos/GetDepositosEstacion", new { Gasolinera = 101, FechaInicial = "20240315", FechaFinal = "20240316" }));
        // One row per day and shift: Dolares2 = 100 × 17 = 1700, MN = 5000 + 1000 = 6000, coins
        // 150.5. The next day's row is included because the range covers it.
        Assert.Equal(new[] { "2024-03-15 1 100 1700 6000 150.5 0", "2024-03-15 2 0 0 3000 0 2500", "2024-03-16 1 0 0 800 0 0" },
            l.Select(x => string.Join(" ", Api.Campos(x, "Fecha", "Turno", "Dolares", "Dolares2", "MN", "Morralla", "Cheques"))));
    }

    [Fact]
    public void GetEstimulo_VolumenPorProductoMenosConsumosYCalibracion()
    {
        // Magna el 2024-03-15: 234.7516 L en despachos menores a 150 L (incl. 20 L de jarreo y 30 L de consumo propio) + 200 L;
        // 434.7516 - 30 - 20 = 384.7516 L contra 384 L reportados; x 0.50 = 192.38. Premium: 40 L x 0.25 = 10.00.
        var l = Api.Lista(Api.Post("Estimulo/GetEstimulo", new { FechaInicial = "2024-03-15", FechaFinal = "2024-03-15", Estimulo87 = 0.5, Estimulo91 = 0.25 }))
            .Where(x => (string)x!["Estacion"]! == "101").ToList();
        // One row per product of the station, Magna before Premium.
        Assert.Equal(new[] { "Magna", "Premium" }, l.Select(x => (string)x!["Producto"]!));
        Assert.Equal(new[] { "Gasolinera Centro", "2024-03-15", "PL/101/EXP/ES/2015", "15101514" },
            Api.Campos(l[0], "Gasolinera", "FechaCorte", "PermisoCRE", "CveProducto"));
        // Variacion = 384.7516 − 384 = 0.7516, the computed volume minus the reported one.
        // ImporteEstimulo = 384.7516 × 0.50 = 192.3758, shown rounded to 192.38.
        Assert.Equal(new[] { 234.7516, 200, 30, 20, 0.5, 384.7516, 384, 0.7516, 192.38 },
            Numeros(l[0], "Menores_150", "Mayores_150", "ConsumosPropios", "Calibracion", "CuotaEstimulo", "Volumen",
                "VolumenVolumetrico", "Variacion", "ImporteEstimulo"));
        Assert.Equal(new[] { 0.25, 40, 10 }, Numeros(l[1], "CuotaEstimulo", "Volumen", "ImporteEstimulo"));
    }

    [Fact]
    public void GetVolumetricosPendientes_DiasConDespachosSinReporte()
    {
        // For each station, the day with dispatches but no report is listed together with that
        // station's report folder.
        var l = Api.Lista(Api.Post("Volumetrico/GetVolumetricosPendientes", null)).Where(x => (int)x!["Codigo"]! is 101 or 102);
        Assert.Equal(new[] { "101 2024-03-17T00:00:00 /volumetricos/101/", "102 2024-03-16T00:00:00 /volumetricos/102/" },
            l.Select(x => $"{x!["Codigo"]} {x["Fecha"]} {x["RutaVolumetricos"]}"));
    }
}
