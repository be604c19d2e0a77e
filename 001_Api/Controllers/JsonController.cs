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
                DCPeticionJson pet = Peticion.Datos;
                JsonBusiness jsB = new JsonBusiness();
                ClienteBusiness cliB = new ClienteBusiness();
                GasolineraBusiness gasB = new GasolineraBusiness();
                DespachoBusiness despB = new DespachoBusiness();

                Cliente cli = cliB.ObtenerCliente(pet.Cliente, null);
                Estacion gas = gasB.GetEstacion(pet.Gasolinera);
                Despacho desp = despB.ObtenerDespacho(pet.Gasolinera, pet.Despacho);

                JsonItimbre jitBus = new JsonItimbre();
                jitBus = jsB.GetJson(cli, gas, desp);
                resp.respuesta.Add(jitBus);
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

        [HttpPost]
        public IHttpActionResult GetFactura(PeticionGenerica<DCPeticionJson> Peticion)
        {
            RespuestaGenerica<Factura> resp = new RespuestaGenerica<Factura>();
            try
            {
                DCPeticionJson pet = Peticion.Datos;
                JsonBusiness jsB = new JsonBusiness();
                ClienteBusiness cliB = new ClienteBusiness();
                GasolineraBusiness gasB = new GasolineraBusiness();
                DespachoBusiness despB = new DespachoBusiness();

                Cliente cli = cliB.ObtenerCliente(pet.Cliente, null);
                Estacion gas = gasB.GetEstacion(pet.Gasolinera);
                Despacho desp = despB.ObtenerDespacho(pet.Gasolinera, pet.Despacho);

                Factura factura = new Factura();
                factura = jsB.Timbrar(cli, gas, desp);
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
