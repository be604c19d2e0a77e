/*
 * Builds a single-concept invoice request for one fuel dispatch, posts it to a station's stamping
 * endpoint and turns the stamped XML reply into a Factura. GetJson derives the subtotal and the
 * tax bases from the dispatch's rounded amounts and assembles IVA and IEPS transfer taxes at both
 * concept and invoice level. Timbrar serializes that object, sends it as a form-encoded POST and,
 * when the reply reports success, hands the returned XML to DesglosarRespuesta. The Estacion
 * object supplies both the request content (series, branch, fiscal data, account credentials) and
 * the endpoint it goes to. Network, reply and XML errors inside Timbrar become an error code and
 * message on the returned Factura instead of an exception.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Xml;
using System.Web.Script.Serialization;
using Total.Data;
using Total.Models;

namespace Total.Business
{
    public class JsonBusiness
    {
        public DataRepository DataRepository { get; set; }
        private string ConnectionStringCentral;
        private string ConnectionStringEstacion;
        private string ConnectionStringTG;
        public JsonBusiness()
        {
            DataRepository = new DataRepository();

        }

        /// <summary>
        /// Maps one Cliente, Estacion and Despacho onto the JsonItimbre request shape; it makes no
        /// network call and keeps no state, so Timbrar can call it and later read values back from
        /// the result.
        /// </summary>
        public JsonItimbre GetJson(Cliente cliente, Estacion estacion, Despacho despacho)
        {
            JsonItimbre json = new JsonItimbre();
            List<Conceptos> conceptos = new List<Conceptos>();
            Impuestos impuestos = new Impuestos();

            ImpuestosTotal impuestosTotal = new ImpuestosTotal();


            List<Traslados> traslados = new List<Traslados>();
            Datos_factura datosFactura = new Datos_factura();

            List<TrasladosTotal> trasladosTotal = new List<TrasladosTotal>();

            double total = 0;
            double subtotal = 0;
            double IEPS = 0;
            double IVA = 0;
            double importeSinIva = 0;
            // Total, IVA and IEPS are rounded to cents first, so the subtotal below is an exact
            // difference of the rounded values and the invoice adds up.
            total = Math.Round(despacho.Total, 2);
            IVA = Math.Round(despacho.ImporteIVA, 2);
            IEPS = Math.Round(despacho.ImporteIEPS, 2);
            // Subtotal is backed out of the total rather than read from the dispatch, e.g. total
            // 116.00, IVA 16.00, IEPS 4.00 gives a subtotal of 96.00.
            subtotal = total - IVA - IEPS;

            // The IVA base is recovered from the tax amount and rate, e.g. 16.00 / 0.16 = 100.00;
            // with a TasaIVA of zero the double division gives infinity or NaN instead of
            // throwing.
            importeSinIva = Math.Round((IVA / despacho.TasaIVA),2);

            traslados.Add(new Traslados
            {
                Base = importeSinIva.ToString("F2"),
                Impuesto = despacho.ClaveIVA,
                TipoFactor = despacho.TipoFactorIva,
                TasaOCuota = despacho.TasaIVA.ToString("F6"),
                Importe = IVA.ToString("F2")
            });

            // Unlike the IVA entry, the IEPS base comes straight from BaseIEPS, and "F" uses the
            // culture's default decimal count rather than a fixed two places.
            traslados.Add(new Traslados
            {
                Base = despacho.BaseIEPS.ToString("F"),
                Impuesto = despacho.ClaveIEPS,
                TipoFactor = despacho.TipoFactorIEPS,
                TasaOCuota = despacho.CuotaIEPS.ToString("F6"),
                Importe =
                IEPS.ToString("F")
            });

            impuestos.Traslados = traslados;

            // Exactly one concept is built per dispatch, and it carries the per-concept taxes
            // assembled above.
            conceptos.Add(new Conceptos
            {
                ClaveProdServ = despacho.ClaveProdServ,
                ClaveUnidad = despacho.ClaveUnidad,
                NoIdentificacion = estacion.PermisoCRE + "-" + despacho.Transaccion.ToString(),
                unidad = despacho.ClaveUnidad,
                descripcion = despacho.Descripcion,
                Cantidad = despacho.Cantidad.ToString("F3"),
                ValorUnitario = despacho.ValorUnitario.ToString("F"),
                Importe = subtotal.ToString("F"),
                Impuestos = impuestos
            });

            // These invoice-level totals repeat the same two rates and amounts as the concept's
            // taxes, which keeps them equal because there is only one concept.
            trasladosTotal.Add(new TrasladosTotal
            {
                Impuesto = despacho.ClaveIVA,
                TipoFactor = despacho.TipoFactorIva,
                TasaOCuota = despacho.TasaIVA.ToString("F6"),
                Importe = IVA.ToString("F")
            });

            trasladosTotal.Add(new TrasladosTotal
            {
                Impuesto = despacho.ClaveIEPS,
                TipoFactor = despacho.TipoFactorIEPS,
                TasaOCuota = despacho.CuotaIEPS.ToString("F6"),
                Importe = IEPS.ToString("F")
            });

            // Timbrar copies this string onto the Factura, so it must hold the sum of the same
            // rounded IVA and IEPS used above.
            impuestosTotal.TotalImpuestosTrasladados = (IVA + IEPS).ToString("F2");

            impuestosTotal.Traslados = trasladosTotal;



            // The payment form comes from the dispatch, while version, exchange rate, payment
            // method, currency and voucher type below are fixed literals for every invoice.
            datosFactura.FormaPago = despacho.ClaveFormaPago;
            datosFactura.Version = "3.3";
            datosFactura.TipoCambio = "1";
            datosFactura.MetodoPago = "PUE";

            datosFactura.RegimenFiscal = estacion.RegimenFiscal;
            datosFactura.LugarExpedicion = estacion.LugarExpedicion;


            datosFactura.Moneda = "MXN";
            datosFactura.TipoDeComprobante = "I";
            datosFactura.condicionesDePago = "";
            // Branch number and series come from the station, so each station stamps under its own
            // series.
            datosFactura.no_sucursal = estacion.NoEstacion;
            datosFactura.Serie = estacion.Serie;



            datosFactura.addECFD = false;
            datosFactura.SubTotal = subtotal.ToString("F2"); //Poner los valores con formato deseado
            datosFactura.Impuestos = impuestosTotal;
            datosFactura.Total = total.ToString("F2"); //Poner los valores con formato deseado




            // Credentials come from the station, and the method string names the operation the
            // endpoint performs on this request.
            json.id_transaccion = 0;
            json.cliente = cliente;
            json.cuenta = estacion.CuentaTimbrado;
            json.user = estacion.UsuarioTimbrado;
            json.password = estacion.PasswordTimbrado;
            json.getPdf = false;
            json.conceptos = conceptos;
            json.method = "nueva_factura";
            json.datos_factura = datosFactura;

            return json;
        }

        /// <summary>
        /// Sends the request built by GetJson and returns a Factura that is either filled from the
        /// stamped XML or carries an error code and message; it does not throw for errors raised
        /// inside the try block.
        /// </summary>
        public Factura Timbrar(Cliente cliente, Estacion estacion, Despacho despacho)
        {
            Factura factura = new Factura();

            try
            {


                JsonItimbre jsonData = GetJson(cliente, estacion, despacho);

                // The endpoint is per station, so each Estacion can point to a different stamping
                // URL.
                HttpWebRequest http = (HttpWebRequest)WebRequest.Create(estacion.UrlTimbrado);
                var json = new JavaScriptSerializer().Serialize(jsonData);



                //Ascii encoding
                string postData = "q=" + WebUtility.UrlEncode(json); // UTF-8 codificado para URL: queda en ASCII
                // After URL encoding the form body contains only ASCII characters, so the ASCII
                // encoding loses no data.
                byte[] cuerpo = Encoding.ASCII.GetBytes(postData);
                //Asignamos configuración header

                http.Method = "POST";
                http.ContentType = "application/x-www-form-urlencoded";
                // ContentLength must equal the number of bytes written to the request stream
                // below.
                http.ContentLength = cuerpo.Length;
                // Timeout is in milliseconds, so 300000 gives the request five minutes.
                http.Timeout = 300000;

                using (Stream stream = http.GetRequestStream())
                {
                    stream.Write(cuerpo, 0, cuerpo.Length);
                }

                //Respuesta
                string respuesta;
                using (var response = (HttpWebResponse)http.GetResponse())
                using (var lector = new StreamReader(response.GetResponseStream()))
                    respuesta = lector.ReadToEnd();

                var jsonSerializer = new JavaScriptSerializer();
                // The reply is expected to hold a "result" object; if that key is missing the
                // lookup throws and the catch below reports code 800.
                var respuestaJson = jsonSerializer.Deserialize<Dictionary<string, object>>(respuesta);
                dynamic resultado = respuestaJson["result"];
                // A retcode of 1 means success; any other value is copied onto the Factura as its
                // error code together with the reply's "error" text.
                if (resultado["retcode"] == 1)
                {
                    // On success "data" holds the stamped XML, and parsing it produces a new
                    // Factura that replaces the empty one created above.
                    factura = DesglosarRespuesta(resultado["data"]);


                    factura.CodigoError = 0;
                    factura.Error = "";


                    // The tax total is taken from the request that was sent, not read from the
                    // stamped XML.
                    factura.Impuestos = jsonData.datos_factura.Impuestos.TotalImpuestosTrasladados;
                    factura.Cliente = cliente;
                    factura.Gasolinera = estacion;

                    factura.Despachos.Add(despacho);

                }
                else
                {
                    factura.CodigoError = resultado["retcode"];
                    factura.Error = resultado["error"];
                }
            }
            catch (Exception e)
            {
                // Code 800 marks every exception caught here, whether it came from the network,
                // the JSON reply or the XML parsing, and the exception message is kept.
                factura.CodigoError = 800;
                factura.Error = e.Message;
            }
            return factura;
        }


        /// <summary>
        /// Reads the stamped XML into a new Factura by copying attributes from the voucher, stamp,
        /// issuer and receiver elements, then builds the verification link from the values it
        /// collected.
        /// </summary>
        private Factura DesglosarRespuesta(string respuesta)
        {
            Factura factura = new Factura();

            XmlDocument XmlDoc = new XmlDocument();
            // With no resolver, external DTDs and entities referenced by the reply are not fetched
            // while loading.
            XmlDoc.XmlResolver = null;

            XmlDoc.LoadXml(respuesta);

            // Matching is on the qualified name, so the XML must use these exact prefixes; if an
            // element appears more than once, the loop keeps the last one.
            XmlNodeList Comprobante = XmlDoc.GetElementsByTagName("cfdi:Comprobante");

            for (int i = 0; i < Comprobante.Count; i++)
            {
                // A missing attribute makes the indexer return null and .Value throw, which
                // Timbrar reports as code 800.
                factura.Total = Comprobante[i].Attributes["Total"].Value;
                factura.FechaFactura = Comprobante[i].Attributes["Fecha"].Value;
                factura.Serie = Comprobante[i].Attributes["Serie"].Value;
                factura.Folio = Comprobante[i].Attributes["Folio"].Value;
                factura.Subtotal = Comprobante[i].Attributes["SubTotal"].Value;
                factura.TipoComprobante = Comprobante[i].Attributes["TipoDeComprobante"].Value;
                factura.Certificado = Comprobante[i].Attributes["Certificado"].Value;
                factura.FormaPago = Comprobante[i].Attributes["FormaPago"].Value;
                factura.LugarExpedicion = Comprobante[i].Attributes["LugarExpedicion"].Value;
                factura.MetodoPago = Comprobante[i].Attributes["MetodoPago"].Value;
                factura.NoCertificado = Comprobante[i].Attributes["NoCertificado"].Value;
                factura.SelloDigitalEmisor = Comprobante[i].Attributes["Sello"].Value;
            }
            XmlNodeList TimbreFiscalDigital = XmlDoc.GetElementsByTagName("tfd:TimbreFiscalDigital");
            for (int i = 0; i < TimbreFiscalDigital.Count; i++)
            {
                factura.UUID = TimbreFiscalDigital[i].Attributes["UUID"].Value;
                factura.FechaTimbrado = TimbreFiscalDigital[i].Attributes["FechaTimbrado"].Value;
                factura.NoCertificadoSAT = TimbreFiscalDigital[i].Attributes["NoCertificadoSAT"].Value;
                factura.SelloCFD = TimbreFiscalDigital[i].Attributes["SelloCFD"].Value;
                factura.SelloSAT = TimbreFiscalDigital[i].Attributes["SelloSAT"].Value;
            }


            XmlNodeList Emisor = XmlDoc.GetElementsByTagName("cfdi:Emisor");
            for (int i = 0; i < Emisor.Count; i++)
            {
                factura.RfcEmisor = Emisor[i].Attributes["Rfc"].Value;
                factura.NombreEmisor = Emisor[i].Attributes["Nombre"].Value;
                factura.RegimenFiscalEmisor = Emisor[i].Attributes["RegimenFiscal"].Value;
            }

            XmlNodeList Receptor = XmlDoc.GetElementsByTagName("cfdi:Receptor");
            for (int i = 0; i < Receptor.Count; i++)
            {
                factura.RfcReceptor = Receptor[i].Attributes["Rfc"].Value;
                factura.NombreReceptor = Receptor[i].Attributes["Nombre"].Value;
                factura.UsoCfdi = Receptor[i].Attributes["UsoCFDI"].Value;
            }

            // The link combines UUID, both RFCs, the total and the last eight characters of the
            // issuer seal; Substring throws if that seal is shorter than eight characters.
            factura.Qr = "https://verificacfdi.facturaelectronica.sat.gob.mx/default.aspx?&id=" + factura.UUID + "&re=" + factura.RfcEmisor + "&rr=" + factura.RfcReceptor + "&tt=" + factura.Total + "&fe=" + factura.SelloDigitalEmisor.Substring(factura.SelloDigitalEmisor.Length - 8, 8);

            return factura;
        }
    }
}
