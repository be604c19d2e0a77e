using System.Linq;
using System.Text.Json.Nodes;
using Xunit;

namespace Total.Tests;

// JSON de la factura y timbrado (tests/data/09_json.sql): la estación 900 timbra con el sustituto del PAC,
// la estación 901 apunta a un puerto cerrado; el cliente 900 (Transportes Peña & Hijos) tiene RFC, el 901 no. Despacho 9001 de la estación 900:
// 40 L, $900.00, último precio 22.50 con IEPS 4.50/L e IVA 16%.
//   IEPS = 40 x 4.50 = 180.00; IVA = 900/22.50 x (22.50-4.50)/1.16 x 0.16 = 99.3103 -> 99.31
//   SubTotal = 900.00 - 180.00 - 99.31 = 620.69; ValorUnitario = 620.6897/40 = 15.52
public class JsonTests
{
    /// <summary>
    /// Every Json action takes the same body of customer, station and dispatch codes.
    /// </summary>
    static JsonNode Pedir(string accion, int cliente, int gasolinera, int despacho) =>
        Api.Post("Json/" + accion, new { Cliente = cliente, Gasolinera = gasolinera, Despacho = despacho });

    [Fact]
    public void GetJson_ArmaImportesEImpuestosDelDespacho()
    {
        var r = Pedir("GetJson", 900, 900, 9001);
        Assert.True((bool)r["exito"]!);
        var j = r["respuesta"]![0]!;
        Assert.Equal(new[] { "nueva_factura", "GPN900101AB1", "TPN010101AB2" },
            new[] { (string)j["method"]!, (string)j["cuenta"]!, (string)j["cliente"]!["RFC"]! });
        var c = j["conceptos"]![0]!;
        // ValorUnitario is rounded from 620.6897/40, while Importe is the subtotal itself, so 40 x
        // 15.52 = 620.80 need not equal Importe.
        Assert.Equal(new[] { "15101514", "PL/900/EXP/ES/2015-9001", "40.000", "15.52", "620.69" },
            Api.Campos(c, "ClaveProdServ", "NoIdentificacion", "Cantidad", "ValorUnitario", "Importe"));
        // The IVA base is the subtotal 620.69. The IEPS base is the 40 litres, at a fixed cuota of
        // 4.50 per litre.
        Assert.Equal(new[] { "620.69", "002", "Tasa", "0.160000", "99.31" }, Api.Campos(c["Impuestos"]!["Traslados"]![0]!, "Base", "Impuesto", "TipoFactor", "TasaOCuota", "Importe"));
        Assert.Equal(new[] { "40.00", "003", "Cuota", "4.500000", "180.00" }, Api.Campos(c["Impuestos"]!["Traslados"]![1]!, "Base", "Impuesto", "TipoFactor", "TasaOCuota", "Importe"));
        var d = j["datos_factura"]!;
        Assert.Equal(new[] { "04", "PUE", "601", "22000", "900", "A", "900.00", "620.69" },
            Api.Campos(d, "FormaPago", "MetodoPago", "RegimenFiscal", "LugarExpedicion", "no_sucursal", "Serie", "Total", "SubTotal"));
        // 99.31 + 180.00 = 279.31, which is also Total minus SubTotal: 900.00 - 620.69.
        Assert.Equal("279.31", (string)d["Impuestos"]!["TotalImpuestosTrasladados"]!);
        Assert.Equal(new[] { "99.31", "180.00" }, d["Impuestos"]!["Traslados"]!.AsArray().Select(t => (string)t!["Importe"]!).ToArray());
        // 9002: 29 L, $652.50; IVA 72.00 + IEPS 130.50, el total de impuestos conserva sus dos decimales
        Assert.Equal("202.50", (string)Pedir("GetJson", 900, 900, 9002)["respuesta"]![0]!["datos_factura"]!["Impuestos"]!["TotalImpuestosTrasladados"]!);

        Assert.False((bool)Pedir("GetJson", 900, 900, 9999)["exito"]!); // despacho desconocido
    }

    [Fact]
    public void GetFactura_TimbraElDespacho()
    {
        var r = Pedir("GetFactura", 900, 900, 9001);
        Assert.True((bool)r["exito"]!);
        var f = r["respuesta"]![0]!;
        Assert.Equal(0, (int)f["CodigoError"]!);
        // The UUID is upper-case hex in 8-4-4-4-12 groups.
        Assert.Matches("^[0-9A-F]{8}-[0-9A-F]{4}-[0-9A-F]{4}-[0-9A-F]{4}-[0-9A-F]{12}$", (string)f["UUID"]!);
        Assert.Equal(new[] { "900.00", "620.69", "279.31", "04", "PUE", "I", "GPN900101AB1", "TPN010101AB2", "G03" },
            Api.Campos(f, "Total", "Subtotal", "Impuestos", "FormaPago", "MetodoPago", "TipoComprobante", "RfcEmisor", "RfcReceptor", "UsoCfdi"));
        Assert.Equal("Transportes Peña & Hijos SA de CV", (string)f["NombreReceptor"]!); // acentos y & llegan tal cual al timbre
        // The QR text carries the UUID, both RFCs and the total with two decimals, joined by &.
        Assert.Contains("id=" + f["UUID"] + "&re=GPN900101AB1&rr=TPN010101AB2&tt=900.00", (string)f["Qr"]!);
        Assert.Equal(9001, (int)f["Despachos"]![0]!["Transaccion"]!);
    }

    [Fact]
    public void GetFactura_TimbreRechazadoOSinServicio()
    {
        var f = Pedir("GetFactura", 901, 900, 9001)["respuesta"]![0]!; // cliente sin RFC: el servicio lo rechaza
        Assert.Equal((6, "El receptor no tiene RFC"), ((int)f["CodigoError"]!, (string)f["Error"]!));
        Assert.Null(f["UUID"]);
        Assert.Equal(800, (int)Pedir("GetFactura", 900, 901, 9101)["respuesta"]![0]!["CodigoError"]!); // no hay servicio en la URL
    }
}
