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
                List<Depositos> l = new List<Depositos>();
                DepositosBusiness nB = new DepositosBusiness();
                l = nB.GetDepositos(Peticion.Datos);

                resp.respuesta = l;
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
                List<DepositosEstacion> l = new List<DepositosEstacion>();
                DepositosBusiness nB = new DepositosBusiness();
                l = nB.GetDepositosEstacion(Peticion.Datos.Gasolinera, Peticion.Datos.FechaInicial, Peticion.Datos.FechaFinal);

                resp.respuesta = l;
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
