/*
 * Tests deposit slips, the loyalty client insert and pump readings against station 500.
 * TurnoConValores seeds the cash of a random new turn, so each slip test can create its own slips.
 * Papeleta posts a slip, and Folio asserts success and returns the new folio. TextoPdf turns the
 * base64 PDF from the print endpoints into searchable text.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;
using Xunit;

namespace Total.Tests;

// Papeletas de depósito, clientes de lealtad y lecturas de bomba (tests/data/05_papeletas.sql): estación 500 con cuenta MXN
// 0123456789 y cuenta USD 9876543210; la bomba 1 / producto 500 del turno 1 del 2024-03-05 marcó 1000.000 -> 1150.500 L.
// Cada prueba de papeleta cuenta el efectivo de un turno nuevo (lo escribe el arqueo de la estación): MXN 1000.00 + 250.50, USD 120.00.
public class PapeletaTests
{
    /// <summary>
    /// This one date serves the seeded values, the slips and the pump readings.
    /// </summary>
    const string Fecha = "2024-03-05";

    /// <summary>
    /// SetPapeleta refuses a second slip of the same type for a station, date and turn, so each
    /// test takes a turn number from 100 to 999999.
    /// </summary>
    static int TurnoConValores()
    {
        int turno = Random.Shared.Next(100, 1_000_000);
        // Values 6 and 7 add up to the MXN slip's 1000.00 + 250.50 = 1250.50, and value 5 gives
        // the USD slip its 120.00.
        Api.Sql($"INSERT INTO ValoresTurno VALUES (500, '{Fecha}', {turno}, 6, 1, 3, 1000.00), (500, '{Fecha}', {turno}, 7, 1, 1, 250.50), " +
                $"(500, '{Fecha}', {turno}, 5, 2, 1, 120.00)");
        return turno;
    }

    /// <summary>
    /// The tipo argument picks the currency: 1 is the MXN slip, 2 the USD slip. TipoCambio 17.50
    /// turns 120.00 USD into 2100.00 MN on the reprint list and the printout.
    /// </summary>
    static JsonNode Papeleta(int turno, int tipo) => Api.Post("Papeleta/SetPapeleta", new { CodigoEstacion = 500, IdTipoImporte = tipo,
        NumeroRemision = "R-" + turno, Turno = turno, TipoCambio = 17.50m, Selladora = "S-77", Fajillas = 4, Encargado = "Luis Perez",
        FechaValoresTexto = Fecha, IdUsuario = 1 });

    /// <summary>
    /// The server's mensaje is passed as the assertion message, so a failed post shows its reason.
    /// </summary>
    static int Folio(JsonNode r)
    {
        Assert.True((bool)r["exito"]!, (string?)r["mensaje"]);
        return (int)r["respuesta"]![0]!["FolioPapeleta"]!;
    }

    // Contenido de los streams del PDF, descomprimidos si lo están (iTextSharp escribe el contenido de página con FlateDecode).
    static string TextoPdf(string base64)
    {
        var pdf = Convert.FromBase64String(base64);
        // Latin1 maps each byte to one character, so string indices equal byte offsets into pdf,
        // as the stream slicing below needs.
        var latin = Encoding.Latin1.GetString(pdf);
        Assert.StartsWith("%PDF-", latin);
        var texto = new StringBuilder();
        // The lookbehind skips endstream, and the stream data starts after the line break.
        foreach (Match m in Regex.Matches(latin, "(?<!end)stream\r?\n"))
        {
            int ini = m.Index + m.Length, fin = latin.IndexOf("endstream", ini, StringComparison.Ordinal);
            // Streams that aren't zlib data make ZLibStream throw InvalidDataException, and their
            // raw bytes are appended instead.
            try { using var z = new ZLibStream(new MemoryStream(pdf, ini, fin - ini), CompressionMode.Decompress); using var o = new MemoryStream(); z.CopyTo(o); texto.Append(Encoding.Latin1.GetString(o.ToArray())); }
            catch (InvalidDataException) { texto.Append(latin, ini, fin - ini); }
        }
        return texto.ToString();
    }

    [Fact]
    public void Papeleta_TotalizaValoresRechazaDuplicadoYReimprime()
    {
        var tipos = Api.Post("Papeleta/GetTiposImporte", null)["respuesta"]!.AsArray();
        Assert.Equal(new[] { "1 Moneda nacional", "2 Dólares" }, tipos.Select(t => $"{t!["IdTipoImporte"]} {t["Descripcion"]}"));

        int turno = TurnoConValores();
        var valores = Api.Post("Papeleta/GetRegistrosPapeletas", new { Fecha = "20240305", Turno = turno, CodigoEstacion = 500 })["respuesta"]!.AsArray();
        // The exchange rate listed, 17.2500, is the server's and not the 17.50 later sent with the
        // slips.
        Assert.Equal(new[] { "6 Moneda nacional 1000.00 17.2500", "7 Moneda nacional 250.50 17.2500", "5 Dólares 120.00 17.2500" },
            valores.Select(v => $"{v!["CodigoValor"]} {v["DescMoneda"]} {v["Monto"]} {v["TipoCambio"]}"));

        int mn = Folio(Papeleta(turno, 1)), usd = Folio(Papeleta(turno, 2));
        // Posting the MXN slip again for the same turn is refused, and the message names the
        // existing folio.
        var r = Papeleta(turno, 1);
        Assert.Equal((false, $"No fue posible registrar la papeleta Ya existe la papeleta {mn} de la estación 500, fecha {Fecha}, turno {turno}"),
            ((bool)r["exito"]!, (string)r["mensaje"]!));
        Assert.Equal("No fue posible registrar la papeleta No hay valores que depositar en la estación 500, fecha 2024-03-06, turno 1",
            (string)Api.Post("Papeleta/SetPapeleta", new { CodigoEstacion = 500, IdTipoImporte = 1, Turno = 1, TipoCambio = 17.5m, Fajillas = 1,
                FechaValoresTexto = "2024-03-06" })["mensaje"]!);

        // A null folio lists every slip of the turn, and a folio narrows the list to that slip.
        object Busqueda(int? folio) => new { CodigoEstacion = 500, FolioPapeleta = folio, Turno = turno, FechaInicio = Fecha, FechaFin = Fecha };
        var lista = Api.Post("Papeleta/GetPapeletasReimpresion", Busqueda(null))["respuesta"]!.AsArray();
        // The USD slip's ImporteUSDaMN is 120.00 x 17.50 = 2100.00, and each currency has its own
        // account.
        Assert.Equal(new[] { $"{mn} 1250.50 0.00 0.00 1250.50 0123456789", $"{usd} 0.00 120.00 2100.00 2100.00 9876543210" },
            lista.Select(p => $"{p!["FolioPapeleta"]} {p["ImporteMN"]} {p["ImporteUSD"]} {p["ImporteUSDaMN"]} {p["ImporteTotalMN"]} {p["NumeroCuenta"]}"));

        // A reprint stores the new remission number, which the search then returns.
        Assert.True((bool)Api.Post("Papeleta/SetPapeletaReimpresion", new { FolioPapeleta = usd, NumeroRemision = "R-NUEVA", Notas = "extraviada" })["exito"]!);
        Assert.Equal("R-NUEVA", (string)Api.Post("Papeleta/GetPapeletasReimpresion", Busqueda(usd))["respuesta"]![0]!["NumeroRemision"]!);
        Assert.Equal("No fue posible registrar la papeleta No existe la papeleta -5",
            (string)Api.Post("Papeleta/SetPapeletaReimpresion", new { FolioPapeleta = -5, NumeroRemision = "R" })["mensaje"]!);
    }

    [Fact]
    public void ImprimirPapeleta_PdfConFolioImporteYLetra()
    {
        int turno = TurnoConValores(), mn = Folio(Papeleta(turno, 1)), usd = Folio(Papeleta(turno, 2));

        // The folio is the whole request body, and respuesta[0] is the PDF in base64.
        var r = Api.Post("Papeleta/ImprimirPapeleta", mn);
        Assert.True((bool)r["exito"]!, (string?)r["mensaje"]);
        var texto = TextoPdf((string)r["respuesta"]![0]!);
        // The trailing parenthesis closes the PDF text string, so the folio must end the account
        // line.
        Assert.Matches($@"No\. Cta: 0123456789 +{mn}\)", texto);
        Assert.Contains("1,250.50", texto);
        Assert.Contains("mil doscientos cincuenta pesos 50/100 m.n.", texto);
        Assert.Contains("Luis Perez", texto);

        // The USD printout shows the dollar amount in words and its 2100.00 MN equivalent.
        texto = TextoPdf((string)Api.Post("Papeleta/ImprimirPapeletadll", usd)["respuesta"]![0]!);
        Assert.Matches($@"No\. Cta: 9876543210 +{usd}\)", texto);
        Assert.Contains("120.00USD", texto);
        Assert.Contains("ciento veinte dólares 00/100 usd", texto);
        Assert.Contains("dos mil cien pesos 00/100 m.n.", texto);

        foreach (var accion in new[] { "ImprimirPapeleta", "ImprimirPapeletadll" })
        {
            r = Api.Post("Papeleta/" + accion, 999999);
            Assert.Equal((false, "No se encontró la papeleta con el folio 999999"), ((bool)r["exito"]!, (string)r["mensaje"]!));
        }
    }

    [Fact]
    public void Lealtad_InsertClientes()
    {
        // The RFC is sent in lower case, and the stored row has it in upper case.
        var r = Api.Post("Lealtad/InsertClientes", new { cod = 0, den = "Maria Lopez", dom = "Calle 5", col = "Centro", del = "Tijuana",
            ciu = "Tijuana", est = "BC", tel = 6641234, rfc = "lopm800101ab1", codext = 55, CodVal = 3 });
        Assert.True((bool)r["exito"]!, (string?)r["mensaje"]);
        int cod = (int)r["respuesta"]![0]!["cod"]!;
        Assert.Equal("Maria Lopez|6641234|LOPM800101AB1|3", Api.Sql($"SELECT den, tel, rfc, codval FROM LealtadClientes WHERE cod = {cod}"));

        // An empty den is refused with a message that ends in a space.
        r = Api.Post("Lealtad/InsertClientes", new { cod = 0, den = "" });
        Assert.Equal((false, "No se puede registrar "), ((bool)r["exito"]!, (string)r["mensaje"]!));
    }

    [Fact]
    public void Lecturas_CapturaMecanicaCambiaLitros()
    {
        // Single requires exactly one reading for that station, date and turn.
        JsonNode Lectura() => Api.Post("Lectura/GetLecturas", new { CodigoEstacion = 500, Fecha = Fecha, Turno = 1 })["respuesta"]!.AsArray().Single()!;
        // Campo 0 writes both mechanical readings, and campo 2 writes only the final one.
        JsonNode Capturar(int campo, double inicial, double final) => Api.Post("Lectura/SetLecturas", new { CodigoEstacion = 500, Bomba = 1,
            Fecha = Fecha, Turno = 1, CodIsla = 1, CodProducto = 500, LecturaInicialMecanica = inicial, LecturaFinalMecanica = final, Campo = campo });
        string Litros() { var l = Lectura(); return $"{l["LitrosVendidosElectronica"]} {l["LitrosVendidosMecanica"]} {l["DiferenciaLitros"]} {l["CapturaFinal"]}"; }

        var l = Lectura();
        Assert.Equal("Isla 500-1 Magna 500 3450.75", $"{l["Isla"]} {l["Producto"]} {l["ImporteLecturaElectronica"]}");
        Assert.True((bool)Capturar(0, 2000, 2100)["exito"]!);
        // The electronic reading is 1150.5 - 1000 = 150.5, the mechanical one is 2100 - 2000 =
        // 100, and the difference is 50.5.
        Assert.Equal("150.5 100.0 50.5 1", Litros());
        // The stored initial reading of 2000 stays, so 2150.5 - 2000 = 150.5 leaves no difference.
        Assert.True((bool)Capturar(2, 0, 2150.5)["exito"]!); // campo 2: solo la lectura final
        Assert.Equal("150.5 150.5 0.0 1", Litros());

        // The final reading is checked against the stored initial of 2000, not the 0 sent, so 1999
        // is refused.
        Assert.Equal("No fue posible registrar la Lectura La lectura final no puede ser menor que la inicial", (string)Capturar(2, 0, 1999)["mensaje"]!);
        Assert.Equal("No fue posible encontrar la lista de Lecturas ",
            (string)Api.Post("Lectura/GetLecturas", new { CodigoEstacion = 500, Fecha = "2024-03-06", Turno = 1 })["mensaje"]!);
    }
}
