/*
 * Handles dispatch-related queries: dispatches for a station and pump, the pumps of a station, and
 * jarreo records over a date range. Each action creates its business object per call, forwards
 * fields from the request payload and fills the shared response envelope. Only the jarreo action
 * treats an empty result as a failure; the others report success for any list they get back.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Web.Http;
using Total.Business;
using Total.Models;
using Total.Models.Peticiones;
using Total.Models.Peticiones.Common;
using Total.Models.Respuestas.Common;

namespace Total.Api.Controllers
{
    public class DespachoController : ApiController
    {
        [HttpPost]
        public IHttpActionResult GetDespachos(PeticionGenerica<DCPeticionDespacho> Peticion)
        {
            RespuestaGenerica<Despacho> resp = new RespuestaGenerica<Despacho>();

            try
            {
                DCPeticionDespacho datos = Peticion.Datos;
                List<Despacho> despachos = new List<Despacho>();
                DespachoBusiness despachoBusiness = new DespachoBusiness();
                // Only Gasolinera and Bomba from the request are used to select dispatches.
                despachos = despachoBusiness.ObtenerDespachos(datos.Gasolinera , datos.Bomba);

                resp.respuesta = despachos;
                resp.mensaje = "Ok";
                resp.exito = true;
            }

            catch (Exception e)
            {
                resp.exito = false;
                resp.mensaje = e.Message;
                resp.codigo = CodigoID.ErrorSQL;
            }

            return Ok(resp);
        }

        [HttpPost]
        public IHttpActionResult GetBombas(PeticionGenerica<int> Peticion)
        {
            RespuestaGenerica<Bombas> resp = new RespuestaGenerica<Bombas>();

            try
            {
                // The payload is the station number itself. If the request carries no Datos value,
                // the int default 0 is passed on.
                int gasolinera = Peticion.Datos;
                List<Bombas> bombas = new List<Bombas>();
                BombasBusiness bombasBusiness = new BombasBusiness();
                bombas = bombasBusiness.ObtenerBombas(gasolinera);

                resp.respuesta = bombas;
                resp.exito = true;
                resp.mensaje = "Ok";
            }
            catch (Exception e)
            {
                resp.exito = false;
                resp.mensaje = e.Message;
                resp.codigo = CodigoID.ErrorSQL;
            }

            return Ok(resp);
        }

        [HttpPost]
        public IHttpActionResult GetJarreos(PeticionGenerica<Jarreo> Peticion)
        {
            RespuestaGenerica<Jarreo> resp = new RespuestaGenerica<Jarreo>();
            try
            {
                DespachoBusiness despachoBusiness = new DespachoBusiness();
                Jarreo filtro = Peticion.Datos;
                List<Jarreo> jarreos = despachoBusiness.getJarreos(filtro.Gasolinera, filtro.Fecha, filtro.FechaFin);
                // An empty list is reported as a failure with a fixed message, but the empty list
                // is still returned, so the client gets an array rather than nothing.
                if (jarreos.Count > 0)
                {
                    resp.respuesta = jarreos;
                    resp.exito = true;
                    resp.mensaje = "OK";
                }
                else
                {
                    resp.exito = false;
                    resp.mensaje = "No fue posible encontrar la lista de Jarreos ";
                    resp.respuesta = jarreos;
                }

            }
            catch (Exception e)
            {
                resp.exito = false;
                // Unlike the other actions, this one prefixes the action name to the exception
                // text in its message.
                resp.mensaje = "Ocurrió un error en getJarreos " + e.Message;
                resp.codigo = CodigoID.ErrorSQL;
            }

            return Ok(resp);
        }
    }
}
