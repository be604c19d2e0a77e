using System;
using System.Linq;
using System.Text;
using System.Text.Json.Nodes;
using Xunit;

namespace Total.Tests;

// Tabulador de efectivo (tests/data/06_tabulador.sql): estación 601, islas 1 (bombas 1, 2) y 2 (bomba 3). Turno 1 del 2024-06-01:
// 60002 efectivo 460.00 (bomba 1), 60003 tarjeta de crédito 250.00 del cliente 6001 (bomba 2), 60004 tarjeta de débito 690.00
// (bomba 3); 60001 (10 L en la bomba 1) es del día anterior, 60005 del turno 2.
public class TabuladorTests
{
    /// <summary>
    /// Matches the shift-1 dispatches in the seed data. Runs that use it share one tabulator for
    /// that day.
    /// </summary>
    const string Dia = "2024-06-01";

    /// <summary>
    /// Unlike the Seguridad helper, this returns the whole result and not its first element.
    /// </summary>
    static JsonNode Ok(string accion, object? datos) => Api.Ok("Tabulador/" + accion, datos);

    /// <summary>
    /// Used for calls expected to be refused, where Api.Ok would not apply.
    /// </summary>
    static bool Exito(string accion, object datos) => (bool)Api.Post("Tabulador/" + accion, datos)["exito"]!;

    // Petición de revisión de ventas: claves como las nombra el programa ("fechaInicial" en camelCase se enlaza a otro miembro y deja FechaInicial vacía).
    static JsonNode Periodo(int isla, int valor = 0) =>
        JsonNode.Parse($"{{\"FechaInicial\":\"{Dia}\",\"FechaFinal\":\"{Dia}\",\"Gasolinera\":601,\"Turno\":1,\"Isla\":{isla},\"Valor\":{valor}}}")!;

    /// <summary>
    /// getTabulador returns the tabulator as the first element.
    /// </summary>
    static JsonNode Leer(int id) => Ok("getTabulador", new { Id = id })[0]!;

    // Abre el tabulador (o toma el que ya existe: SetTabulador rechaza un segundo y devuelve su Id).
    static int Abrir(string fecha, int turno)
    {
        // The Id is read from "respuesta" without checking exito, because a refused second open
        // still reports the existing Id.
        var r = Api.Post("Tabulador/SetTabulador", new { CodigoEstacion = 601, FechaTabular = fecha, Turno = turno, Usuario = "cajero" });
        return (int)r["respuesta"]![0]!["Id"]!;
    }

    /// <summary>
    /// Valor = monto × cantidad × tc, for example 20 × 2 × 17.5 = 700 pesos for two 20-dollar
    /// bills. Shift 1 and station 601 are fixed.
    /// </summary>
    static object Linea(int id, int valor, double monto, int cantidad, int isla = 1, string moneda = "MXN", double tc = 1) =>
        new { Id = id, IdIsla = isla, CodigoValor = valor, Cantidad = cantidad, Monto = monto, Moneda = moneda, TipoCambio = tc,
              Valor = monto * cantidad * tc, Turno = 1, Estacion = 601, Usuario = "cajero" };

    [Fact]
    public void Catalogos_ValoresDenominacionesBotonesEstacionEIslas()
    {
        // Api.Filas joins the named columns of each row with "|", so rows compare as strings.
        var valores = Api.Filas(Ok("getValores", null), "Codigo", "Descripcion", "Valor");
        Assert.Contains("5|Efectivo dólares|1", valores);
        Assert.Contains("6|Efectivo pesos|1", valores);
        Assert.Contains("2|Billete de 500|500|1|MXN", Api.Filas(Ok("getDenominaciones", null), "Denominacion", "Descripcion", "Valor", "Tipo", "Moneda"));
        var botones = Api.Filas(Ok("GetTabuladorButton", new { }), "ValorCodigo");
        Assert.Contains("1", botones);
        Assert.DoesNotContain("6", botones); // el efectivo se cuenta en fajillas, no se toma de los despachos
        Assert.Equal(new[] { "2|Tarjeta de débito|@P:28" }, Api.Filas(Ok("SelectGetTabuladorButton", new { ValorCodigo = 2 }), "ValorCodigo", "ValorDescripcion", "ValorTarj"));
        Assert.Equal(new[] { "601|Tabulador Centro" }, Api.Filas(Ok("GetSelectGetValorEstacion", new { EstacionId = 601 }), "EstacionId", "EstacionDescripcion"));
        Assert.Equal(new[] { "601|2|Isla 2 T" }, Api.Filas(Ok("GetSelectGetValorIsla", new { EstacionId = 601, IslaId = 2 }), "EstacionId", "IslaId", "IslaDescripcion"));
        // IslaId 0 lists every island of the station: islands 1 and 2.
        Assert.Equal(2, Ok("GetSelectGetValorIsla", new { EstacionId = 601, IslaId = 0 }).AsArray().Count);
    }

    [Fact]
    public void Tabulador_FajillasTarjetasRecolectaYTotales()
    {
        var fecha = new DateTime(2030, 1, 1).AddDays(Random.Shared.Next(3650)).ToString("yyyy-MM-dd");
        var id = (int)Ok("SetTabulador", new { CodigoEstacion = 601, FechaTabular = fecha, Turno = 1, Usuario = "cajero" })[0]!["Id"]!;
        Assert.False(Exito("SetTabulador", new { CodigoEstacion = 601, FechaTabular = fecha, Turno = 1, Usuario = "cajero" }));
        Assert.Equal(new[] { $"{id}|1|1|Tabulador Centro" }, Api.Filas(Ok("getTabuladores", new { CodigoEstacion = 601, FechaTabular = fecha, Turno = 1 }), "Id", "Turno", "Estatus", "Nombre"));

        Ok("SetTabuladorDetalle", Linea(id, 6, 500, 2));             // 1: 1000 pesos, isla 1
        Ok("SetTabuladorDetalle", Linea(id, 6, 500, 1, isla: 2));    // 2: 500 pesos, isla 2
        Ok("SetTabuladorDetalle", Linea(id, 5, 20, 2, moneda: "USD", tc: 17.5)); // 3: 2 x 20 dólares = 700 pesos

        // línea de tarjeta de un despacho del turno; el despacho sale entonces de la lista y no se tabula dos veces
        var desp = new { FechaIni = Dia, FechaFin = Dia, Gasolinera = 601, Turno = 1 };
        // 60001 (previous day) and 60005 (shift 2) are excluded. Only shift 1 of Dia is listed.
        Assert.Equal(new[] { "60002|460", "60003|250", "60004|690" }, Api.Filas(Ok("GetTabuladorDespachos", desp), "Despacho", "Monto"));
        var tarjeta = new { datosusuario = new { Id = id, CodigoEstacion = 601, CodigoTar = "04", Isla = 1, CodigoValor = 1, Usuario = "cajero", Moneda = "MXN", Turno = 1, TipoCambio = 1 },
                            finalvalores = new[] { new { Despacho = 60003, Fecha = Dia, Monto = 250, Producto = 602, Litros = 10 } } };
        Ok("InsertSolicitudValores", tarjeta);                      // 4
        // The same dispatch cannot be tabulated twice.
        Assert.False(Exito("InsertSolicitudValores", tarjeta));
        Assert.Equal(new[] { "60002", "60004" }, Api.Filas(Ok("GetTabuladorDespachos", desp), "Despacho"));
        Assert.Equal(new[] { $"60003|250|6001|Transportes Seis|Tarjeta de crédito|250|Tabulado" },
            Api.Filas(Ok("GetVentasFormaPagoClientesDetalle", Periodo(1, 1)),
                "Codigo", "Monto", "CodCliente", "Cliente", "ValorDescripcion", "MontoDet", "Estado"));

        // recolecta de los pesos: 3 x 500; toma las líneas 1 y 2, una fajilla posterior queda por recolectar
        var rec = (int)Ok("SetTabuladorRecolecta", new { IdTabulador = id, CodigoValor = 6 })[0]!["Id"]!;
        // Denominación 2 is the 500 bill, so 3 × 500 = 1500. The zero-count entry is not stored,
        // which leaves a single result row.
        var conteo = Ok("SetTabuladorDenominacion", new { Id = id, IdRecolecta = rec, TipoCambio = 1, Nuevo = true, CodigoValor = 6,
                                                          Denominaciones = new[] { new { Denominacion = 2, Cantidad = 3 }, new { Denominacion = 4, Cantidad = 0 } } });
        Assert.True((bool)conteo[0]![0]!["Item2"]!); // una fila por denominación contada
        Assert.Single(conteo[0]!.AsArray());
        Ok("SetTabuladorDetalle", Linea(id, 6, 200, 1));             // 5
        Assert.Equal("2", (string)Ok("updateIslaFajilla", new { Id = $"{id}", Secuencial = "5", IdIsla = "2", CodigoEstacion = "601", Fecha = fecha })[0]!["IdIsla"]!);

        var t = Leer(id);
        Assert.Equal(new[] { 1700.0, 700, 1500, 200, 2650 }, new[] { "TotalFajillas", "TotalFajillasDLLS", "TotalDenominaciones", "TotalFajillasRecolectar", "Total" }.Select(c => (double)t[c]!));
        // Only cash lines are marked Efectivo. IdRecolecta 0 means not yet collected.
        Assert.Equal(new[] { $"1|1|{rec}", $"2|1|{rec}", "3|1|0", "4|0|0", "5|1|0" }, Api.Filas(t["Detalle"]!, "Secuencial", "Efectivo", "IdRecolecta"));
        Assert.Equal("Isla 2 T", (string)t["Detalle"]![4]!["Isla"]!);
        Assert.Equal(new[] { $"{rec}|1500|2" }, Api.Filas(t["Recolectas"]!, "IdRecolecta", "Total", "Estatus"));
        // The dollar line reads 40, the amount in its own currency before the exchange rate.
        Assert.Equal(new[] { "40|Efectivo dólares" }, Api.Filas(t["Lecturas"]!, "Monto", "ValorDescripcion"));

        // corrige el conteo (Nuevo false lo reemplaza) y después quita una denominación
        Ok("SetTabuladorDenominacion", new { Id = id, IdRecolecta = rec, TipoCambio = 1, Nuevo = false, CodigoValor = 6,
                                             Denominaciones = new[] { new { Denominacion = 2, Cantidad = 2 }, new { Denominacion = 3, Cantidad = 2 } } });
        // 2 × 500 = 1000 and 2 × 200 = 400. The earlier count of 3 is gone, not added to.
        Assert.Equal(new[] { "2|2|1000", "3|2|400" }, Api.Filas(Ok("GetDenominacionesRecolecta", new { Id = id, IdRecolecta = rec }), "Denominacion", "Cantidad", "Total"));
        Ok("SetTabuladorDetalleEliminarDenominacion", new { Id = id, Denominacion = 3 });
        Assert.Equal(1000, (double)Leer(id)["TotalDenominaciones"]!);

        // las líneas eliminadas salen de los totales; el despacho de la línea de tarjeta queda libre otra vez
        Ok("SetTabuladorDetalleEliminar", new { Id = id, Secuencial = 5, UsuarioCambio = "supervisor", IdIsla = 2, CodigoValor = 6 });
        Ok("SetTabuladorDetalleEliminar", new { Id = id, Secuencial = 4, UsuarioCambio = "supervisor", IdIsla = 1, CodigoValor = 1, Despacho = 60003 });
        // A line already deleted cannot be deleted again.
        Assert.False(Exito("SetTabuladorDetalleEliminar", new { Id = id, Secuencial = 4 }));
        t = Leer(id);
        // 1500 = 1000 + 500, nothing left to collect, and Total 2200 = 1500 + 700 once the card
        // line is gone.
        Assert.Equal(new[] { 1500.0, 0, 2200 }, new[] { "TotalFajillas", "TotalFajillasRecolectar", "Total" }.Select(c => (double)t[c]!));
        // Sequence numbers are not reused or renumbered after deletions.
        Assert.Equal(new[] { "1", "2", "3" }, Api.Filas(t["Detalle"]!, "Secuencial"));
        Assert.Contains("60003", Api.Filas(Ok("GetTabuladorDespachos", desp), "Despacho"));

        // un despacho rechazado no queda oculto por el que le sigue en la misma solicitud
        Ok("InsertSolicitudValores", tarjeta);
        Assert.False(Exito("InsertSolicitudValores", new { tarjeta.datosusuario, finalvalores = new[] { tarjeta.finalvalores[0],
            new { Despacho = 60004, Fecha = Dia, Monto = 690, Producto = 602, Litros = 30 } } }));
    }

    [Fact]
    public void TurnoDelDia_VentasLecturasAsignacionesCierreEImpresion()
    {
        // Dia is fixed, so on repeat runs this reuses the existing tabulator.
        var id = Abrir(Dia, 1);
        // This endpoint takes the date without dashes.
        Assert.True((bool)Api.Post("Gasolinera/SetAsignacionResponsable", new { Gasolinera = 601, Fecha = "20240601", Turno = 1, Isla = 1, Responsable = 61, Nombre = "Rosa T" })["exito"]!);
        var t = Leer(id);
        // Island 1 sold 460 + 250 = 710 across pumps 1 and 2. Island 2 sold 690 on pump 3.
        Assert.Equal(new[] { "1|710.00", "2|690.00" }, Api.Filas(t["Ventas"]!, "CodIsla", "VentasReales"));
        // lecturas electrónicas: litros de la bomba antes del turno y después, importe del turno
        Assert.Equal(new[] { "1|Magna T|10|30|460", "2|Premium T|0|10|250", "3|Magna T|0|30|690" },
            Api.Filas(t["Mecanicas"]!, "Bomba", "Producto", "LecturaInicialElectronica", "LecturaFinalElectronica", "ImporteLecturaElectronica"));
        Assert.Equal(new[] { "1|61|Rosa T" }, Api.Filas(t["Asignaciones"]!, "Isla", "Responsable", "Nombre"));

        Assert.Equal(new[] { "1|250.00|Tarjeta de crédito", "6|460.00|Efectivo pesos" },
            Api.Filas(Ok("GetVentasFormaPagoTotalizadoTab", Periodo(1)), "Valor", "Monto", "ValorDescripcion"));
        // Isla 0 covers every island. MontoDet 0 marks nothing tabulated against these sales.
        Assert.Equal(new[] { "1|710|0|Diferencia", "2|690|0|Diferencia" }, Api.Filas(Ok("GetVentasTotalIsla", Periodo(0)), "CodigoIsla", "Monto", "MontoDet", "Estado"));

        // cierra y reabre; un tabulador cerrado no acepta líneas
        Ok("SetCerrarTabulador", new { Id = id });
        Assert.Equal(2, (int)Leer(id)["Estatus"]!);
        Assert.False(Exito("SetCerrarTabulador", new { Id = id }));
        // A closed tabulator refuses new lines until SetAbrirTabulador.
        Assert.False(Exito("SetTabuladorDetalle", Linea(id, 6, 100, 1)));
        Ok("SetAbrirTabulador", new { Id = id });
        Assert.Equal(1, (int)Leer(id)["Estatus"]!);

        // The PDF comes back Base64-encoded as the first element.
        var pdf = Convert.FromBase64String((string)Ok("ImprimirTabulador", new { Id = id })[0]!);
        Assert.StartsWith("%PDF", Encoding.ASCII.GetString(pdf, 0, 4));
        // un tabulador que no existe se informa como tal
        Assert.Equal("No fue posible encontrar el Tabulador ", (string)Api.Post("Tabulador/getTabulador", new { Id = 999999 })["mensaje"]!);
        Assert.Equal("No se encontró la papeleta con el folio 999999", (string)Api.Post("Tabulador/ImprimirTabulador", new { Id = 999999 })["mensaje"]!);
    }
}
