/*
 * Serves deposit queries: one action takes a string payload, and the other takes a station with a
 * date range. Both forward the payload to the deposit business object. Results and failures alike
 * go into the shared response envelope and are returned with Ok, so callers read the success flag
 * to tell them apart.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Web;
using System.Web.Http;
using Total.Business;
using Total.Models;
using Total.Models.Common;
using Total.Models.Peticiones.Common;
using Total.Models.Reportes;
using Total.Models.Respuestas.Common;

namespace Total.Api.Controllers
{
    public class DepositosController : ApiController
    {
        [HttpPost]
        public IHttpActionResult GetDepositos(PeticionGenerica<string> Peticion)
        {
            RespuestaGenerica<Depositos> resp = new RespuestaGenerica<Depositos>();

            try
            {
                List<Depositos> depositos = new List<Depositos>();
                DepositosBusiness depositosBusiness = new DepositosBusiness();
                // The string payload goes through unchanged; no parsing or validation happens
                // here.
                depositos = depositosBusiness.GetDepositos(Peticion.Datos);

                resp.respuesta = depositos;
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
        public IHttpActionResult GetDepositosEstacion(PeticionGenerica<PeticionDepositosEstacion> Peticion)
        {
            RespuestaGenerica<DepositosEstacion> resp = new RespuestaGenerica<DepositosEstacion>();

            try
            {
                List<DepositosEstacion> depositos = new List<DepositosEstacion>();
                DepositosBusiness depositosBusiness = new DepositosBusiness();
                // Station, start date and end date are read from the request in that order. A
                // missing Datos object raises an exception, which the catch turns into a failed
                // envelope.
                depositos = depositosBusiness.GetDepositosEstacion(Peticion.Datos.Gasolinera, Peticion.Datos.FechaInicial, Peticion.Datos.FechaFinal);

                resp.respuesta = depositos;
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


    }
}
