/*
 * Returns stimulus records for a date range and two stimulus values taken from the request, all
 * wrapped in the shared response envelope. A failure gives a false flag, the exception message and
 * the SQL error code, still returned through Ok.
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
    public class EstimuloController : ApiController
    {
        [HttpPost]
        public IHttpActionResult GetEstimulo(PeticionGenerica<DCPeticionEstimulo> Peticion)
        {
            RespuestaGenerica<Estimulo> resp = new RespuestaGenerica<Estimulo>();

            try
            {
                DCPeticionEstimulo datos = Peticion.Datos;
                List<Estimulo> estimulos = new List<Estimulo>();
                EstimuloBusiness estimuloBusiness = new EstimuloBusiness();
                // Argument order matters: the two dates come first, then Estimulo87 before
                // Estimulo91. Swapping them would pass each value to the other parameter.
                estimulos = estimuloBusiness.GetEstimulo(datos.FechaInicial, datos.FechaFinal, datos.Estimulo87,datos.Estimulo91);


                resp.respuesta = estimulos;
                resp.exito = true;
                resp.mensaje = "OK";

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
