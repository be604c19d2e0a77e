/*
 * Exposes two POST actions that take the same request shape, naming a client, a station and a
 * dispatch, and load those three records through the business layer before handing them to
 * JsonBusiness. GetJson returns the JSON that JsonBusiness builds for them, and GetFactura returns
 * the invoice from Timbrar. Both wrap the result in a RespuestaGenerica that is always sent with
 * HTTP 200, so callers must read exito rather than the status code. Any exception, including one
 * from a null request body, is caught and reported as exito false with the exception message and
 * CodigoID.Error.
 */
using System;
using System.Net.Http;
using System.Web;
using System.Web.Http;
using Total.Models;
using Total.Models.Peticiones;
using Total.Models.Peticiones.Common;
using Total.Models.Respuestas;
using Total.Models.Respuestas.Common;
using Total.Business;

namespace Total.Api.Controllers
{
    public class JsonController : ApiController
    {
        [HttpPost]
        public IHttpActionResult GetJson(PeticionGenerica<DCPeticionJson> Peticion)
        {
            RespuestaGenerica<JsonItimbre> resp = new RespuestaGenerica<JsonItimbre>();
            try
            {
                DCPeticionJson datos = Peticion.Datos;
                JsonBusiness jsonBusiness = new JsonBusiness();
                ClienteBusiness clienteBusiness = new ClienteBusiness();
                GasolineraBusiness gasolineraBusiness = new GasolineraBusiness();
                DespachoBusiness despachoBusiness = new DespachoBusiness();

                // The station code in datos.Gasolinera keys both the station lookup and the
                // dispatch lookup, so a dispatch number is only resolved within its station.
                Cliente cliente = clienteBusiness.ObtenerCliente(datos.Cliente, null);
                Estacion estacion = gasolineraBusiness.GetEstacion(datos.Gasolinera);
                Despacho despacho = despachoBusiness.ObtenerDespacho(datos.Gasolinera, datos.Despacho);

                JsonItimbre jsonTimbrado = new JsonItimbre();
                jsonTimbrado = jsonBusiness.GetJson(cliente, estacion, despacho);
                resp.respuesta.Add(jsonTimbrado);
                resp.exito = true;
                resp.mensaje = "Ok";
            }
            catch (Exception e)
            {
                resp.exito = false;
                resp.mensaje = e.Message;
                // codigo is set only on failure; a successful response leaves it at whatever value
                // RespuestaGenerica starts with.
                resp.codigo = CodigoID.Error;
            }
            return Ok(resp);
        }

        [HttpPost]
        public IHttpActionResult GetFactura(PeticionGenerica<DCPeticionJson> Peticion)
        {
            RespuestaGenerica<Factura> resp = new RespuestaGenerica<Factura>();
            try
            {
                DCPeticionJson datos = Peticion.Datos;
                JsonBusiness jsonBusiness = new JsonBusiness();
                ClienteBusiness clienteBusiness = new ClienteBusiness();
                GasolineraBusiness gasolineraBusiness = new GasolineraBusiness();
                DespachoBusiness despachoBusiness = new DespachoBusiness();

                Cliente cliente = clienteBusiness.ObtenerCliente(datos.Cliente, null);
                Estacion estacion = gasolineraBusiness.GetEstacion(datos.Gasolinera);
                Despacho despacho = despachoBusiness.ObtenerDespacho(datos.Gasolinera, datos.Despacho);

                Factura factura = new Factura();
                // The three lookups above match GetJson; only this call differs, passing the
                // records to Timbrar instead of GetJson.
                factura = jsonBusiness.Timbrar(cliente, estacion, despacho);
                resp.respuesta.Add(factura);
                resp.exito = true;
                resp.mensaje = "Ok";
            }
            catch (Exception e)
            {
                resp.exito = false;
                resp.mensaje = e.Message;
                resp.codigo = CodigoID.Error;
            }
            return Ok(resp);
        }
    }
}
