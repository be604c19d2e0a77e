// SUSTITUTO del servicio de timbrado del PAC (iTimbre "nueva_factura") al que llama JsonBusiness.Timbrar.
// NO es parte del producto: el PAC real no se tiene aquí, así que este pequeño programa hace su papel
// en las ejecuciones locales y las pruebas. Escucha en http://127.0.0.1:8090/ (cualquier ruta), toma el
// cuerpo de formulario `q=<JSON>` que envía Timbrar (valor codificado para URL), lo revisa como lo haría
// un servicio de timbrado y responde
//   {"result":{"retcode":1,"data":"<XML del CFDI 3.3>"}}                  timbrado
//   {"result":{"retcode":N,"error":"…"}}                                   rechazado
// Códigos de rechazo: 2 solicitud ilegible, 4 faltan las credenciales o la cuenta no es un RFC de emisor,
// 5 datos del emisor (RegimenFiscal, LugarExpedicion), 6 receptor (RFC faltante o mal formado, falta
// UsoCFDI), 7 datos de la factura (falta FormaPago, importe no numérico).
// Simplificaciones (el JSON enviado no trae el RFC ni el nombre del emisor):
// - la cuenta (`cuenta`) identifica al emisor: debe ser el RFC del emisor, que va en cfdi:Emisor/@Rfc;
//   el usuario de la cuenta (`user`) hace las veces del nombre registrado del emisor;
//   se acepta cualquier contraseña no vacía (no hay un almacén de cuentas);
// - el Folio es un contador por cuenta y serie que se guarda en memoria (se reinicia con el programa);
// - Sello, SelloSAT y Certificado son resúmenes SHA-256 / texto en base64, no firmas reales.
using System;
using System.Collections.Concurrent;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Xml.Linq;

static class TimbradoStandIn
{
    static readonly XNamespace Cfdi = "http://www.sat.gob.mx/cfd/3";
    static readonly XNamespace Tfd = "http://www.sat.gob.mx/TimbreFiscalDigital";
    static readonly Regex Rfc = new Regex(@"^[A-Z&Ñ]{3,4}[0-9]{6}[A-Z0-9]{3}$");
    static readonly ConcurrentDictionary<string, int> Folios = new ConcurrentDictionary<string, int>();
    const string NoCertificado = "30001000000400002434", NoCertificadoSAT = "30001000000400002495";

    class Rechazo : Exception
    {
        public int Codigo;
        public Rechazo(int codigo, string mensaje) : base(mensaje) { Codigo = codigo; }
    }

    static async Task Main()
    {
        var prefijo = "http://127.0.0.1:8090/";
        var listener = new HttpListener();
        listener.Prefixes.Add(prefijo);
        listener.Start();
        Console.WriteLine($"TimbradoStandIn (sustituto del servicio de timbrado del PAC) escuchando en {prefijo}");
        while (true)
        {
            var ctx = await listener.GetContextAsync();
            _ = Task.Run(() => Atender(ctx));
        }
    }

    static void Atender(HttpListenerContext ctx)
    {
        object result;
        try
        {
            string cuerpo;
            using (var r = new StreamReader(ctx.Request.InputStream, Encoding.UTF8)) cuerpo = r.ReadToEnd();
            var (uuid, xml) = Timbrar(Leer(cuerpo));
            result = new { retcode = 1, data = xml };
            Console.WriteLine($"{DateTime.Now:s} timbrado {uuid}");
        }
        catch (Rechazo e)
        {
            result = new { retcode = e.Codigo, error = e.Message };
            Console.WriteLine($"{DateTime.Now:s} rechazado {e.Codigo}: {e.Message}");
        }
        var salida = Encoding.UTF8.GetBytes(JsonSerializer.Serialize(new { result },
            new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping }));
        ctx.Response.ContentType = "application/json; charset=utf-8";
        ctx.Response.ContentLength64 = salida.Length;
        ctx.Response.OutputStream.Write(salida, 0, salida.Length);
        ctx.Response.Close();
    }

    static JsonElement Leer(string cuerpo)
    {
        var q = WebUtility.UrlDecode(cuerpo.Split('&').FirstOrDefault(c => c.StartsWith("q="))?.Substring(2) ?? "");
        try
        {
            using var doc = JsonDocument.Parse(q);
            if (doc.RootElement.ValueKind == JsonValueKind.Object) return doc.RootElement.Clone();
        }
        catch (JsonException) { }
        throw new Rechazo(2, "La solicitud no contiene un JSON en q=");
    }

    // Busca una propiedad sin distinguir mayúsculas y trata un miembro ausente como null.
    static JsonElement? Prop(JsonElement? o, string nombre)
    {
        if (o is not JsonElement e || e.ValueKind != JsonValueKind.Object) return null;
        foreach (var p in e.EnumerateObject())
            if (string.Equals(p.Name, nombre, StringComparison.OrdinalIgnoreCase) && p.Value.ValueKind != JsonValueKind.Null)
                return p.Value;
        return null;
    }

    static string Txt(JsonElement? o, string nombre)
    {
        var v = Prop(o, nombre);
        return v == null ? "" : (v.Value.ValueKind == JsonValueKind.String ? v.Value.GetString() : v.Value.GetRawText()).Trim();
    }

    static decimal Num(JsonElement? o, string nombre, int codigo)
    {
        if (decimal.TryParse(Txt(o, nombre), NumberStyles.Float, CultureInfo.InvariantCulture, out var d)) return d;
        throw new Rechazo(codigo, $"El valor de {nombre} no es numérico: '{Txt(o, nombre)}'");
    }

    static void Exigir(bool condicion, int codigo, string mensaje)
    {
        if (!condicion) throw new Rechazo(codigo, mensaje);
    }

    static (string, string) Timbrar(JsonElement q)
    {
        string cuenta = Txt(q, "cuenta").ToUpperInvariant(), usuario = Txt(q, "user");
        Exigir(cuenta != "" && usuario != "" && Txt(q, "password") != "", 4, "Faltan las credenciales (cuenta, user, password)");
        Exigir(Rfc.IsMatch(cuenta), 4, $"La cuenta '{cuenta}' no corresponde a un RFC de emisor");

        var df = Prop(q, "datos_factura");
        Exigir(Txt(df, "RegimenFiscal") != "", 5, "Falta el RegimenFiscal del emisor");
        Exigir(Regex.IsMatch(Txt(df, "LugarExpedicion"), @"^\d{5}$"), 5, "LugarExpedicion debe ser un código postal de 5 dígitos");

        var cli = Prop(q, "cliente");
        string rfcR = Txt(cli, "RFC").ToUpperInvariant();
        Exigir(rfcR != "", 6, "El receptor no tiene RFC");
        Exigir(Rfc.IsMatch(rfcR), 6, $"El RFC del receptor '{rfcR}' no es válido");
        Exigir(Txt(cli, "UsoCFDI") != "", 6, "Falta el UsoCFDI del receptor");

        Exigir(Txt(df, "FormaPago") != "", 7, "Falta la FormaPago");
        var conceptos = Prop(q, "conceptos");
        var imp = Prop(df, "Impuestos");
        decimal subTotal = Num(df, "SubTotal", 7), total = Num(df, "Total", 7);
        decimal trasladados = Math.Round(Num(imp, "TotalImpuestosTrasladados", 7), 2);

        string serie = Txt(df, "Serie");
        int folio = Folios.AddOrUpdate(cuenta + "|" + serie, 1, (_, f) => f + 1);
        var ahora = DateTime.Now;
        string fecha = ahora.ToString("yyyy-MM-ddTHH:mm:ss"), uuid = Guid.NewGuid().ToString().ToUpperInvariant();

        var comprobante = new XElement(Cfdi + "Comprobante",
            new XAttribute(XNamespace.Xmlns + "cfdi", Cfdi), new XAttribute(XNamespace.Xmlns + "tfd", Tfd),
            new XAttribute("Version", "3.3"), new XAttribute("Serie", serie), new XAttribute("Folio", folio),
            new XAttribute("Fecha", fecha), new XAttribute("Sello", ""), new XAttribute("FormaPago", Txt(df, "FormaPago")),
            new XAttribute("NoCertificado", NoCertificado),
            new XAttribute("Certificado", Convert.ToBase64String(Encoding.UTF8.GetBytes("Certificado del sustituto para " + cuenta))),
            new XAttribute("SubTotal", subTotal.ToString("F2", CultureInfo.InvariantCulture)),
            new XAttribute("Moneda", Txt(df, "Moneda")), new XAttribute("TipoCambio", Txt(df, "TipoCambio")),
            new XAttribute("Total", total.ToString("F2", CultureInfo.InvariantCulture)),
            new XAttribute("TipoDeComprobante", Txt(df, "TipoDeComprobante")), new XAttribute("MetodoPago", Txt(df, "MetodoPago")),
            new XAttribute("LugarExpedicion", Txt(df, "LugarExpedicion")),
            new XElement(Cfdi + "Emisor", new XAttribute("Rfc", cuenta), new XAttribute("Nombre", usuario),
                new XAttribute("RegimenFiscal", Txt(df, "RegimenFiscal"))),
            new XElement(Cfdi + "Receptor", new XAttribute("Rfc", rfcR), new XAttribute("Nombre", Txt(cli, "Nombre")),
                new XAttribute("UsoCFDI", Txt(cli, "UsoCFDI"))),
            new XElement(Cfdi + "Conceptos", conceptos.Value.EnumerateArray().Select(c =>
                new XElement(Cfdi + "Concepto",
                    new XAttribute("ClaveProdServ", Txt(c, "ClaveProdServ")), new XAttribute("NoIdentificacion", Txt(c, "NoIdentificacion")),
                    new XAttribute("Cantidad", Txt(c, "Cantidad")), new XAttribute("ClaveUnidad", Txt(c, "ClaveUnidad")),
                    new XAttribute("Unidad", Txt(c, "unidad")), new XAttribute("Descripcion", Txt(c, "descripcion")),
                    new XAttribute("ValorUnitario", Txt(c, "ValorUnitario")), new XAttribute("Importe", Txt(c, "Importe")),
                    new XElement(Cfdi + "Impuestos", Traslados(Prop(Prop(c, "Impuestos"), "Traslados"), true))))),
            new XElement(Cfdi + "Impuestos", new XAttribute("TotalImpuestosTrasladados", trasladados.ToString("F2", CultureInfo.InvariantCulture)),
                Traslados(Prop(imp, "Traslados"), false)));

        string sello = Digest(comprobante.ToString(SaveOptions.DisableFormatting));
        comprobante.SetAttributeValue("Sello", sello);
        comprobante.Add(new XElement(Cfdi + "Complemento", new XElement(Tfd + "TimbreFiscalDigital",
            new XAttribute("Version", "1.1"), new XAttribute("UUID", uuid), new XAttribute("FechaTimbrado", fecha),
            new XAttribute("RfcProvCertif", "AAA010101AAA"), new XAttribute("SelloCFD", sello),
            new XAttribute("NoCertificadoSAT", NoCertificadoSAT), new XAttribute("SelloSAT", Digest(uuid + "|" + fecha + "|" + sello)))));
        return (uuid, "<?xml version=\"1.0\" encoding=\"UTF-8\"?>" + comprobante.ToString(SaveOptions.DisableFormatting));
    }

    static XElement Traslados(JsonElement? lista, bool conBase) =>
        new XElement(Cfdi + "Traslados", lista?.ValueKind != JsonValueKind.Array ? null : lista.Value.EnumerateArray().Select(t =>
            new XElement(Cfdi + "Traslado",
                conBase ? new XAttribute("Base", Txt(t, "Base")) : null,
                new XAttribute("Impuesto", Txt(t, "Impuesto")), new XAttribute("TipoFactor", Txt(t, "TipoFactor")),
                new XAttribute("TasaOCuota", Txt(t, "TasaOCuota")), new XAttribute("Importe", Txt(t, "Importe")))));

    static string Digest(string texto) => Convert.ToBase64String(SHA256.HashData(Encoding.UTF8.GetBytes(texto)));
}
