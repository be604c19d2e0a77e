/*
 * Exposes a POST action that fetches pending volumetric records from the business layer and wraps
 * them in a generic response envelope, reporting any failure inside that envelope.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Web.Http;
using Total.Business;
using Total.Models;
using Total.Models.Respuestas.Common;

namespace Total.Api.Controllers
{
    public class VolumetricoController : ApiController
    {
        [HttpPost]
        public IHttpActionResult GetVolumetricosPendientes()
        {
            var respuesta = new RespuestaGenerica<VolumetricoPendiente>();
            try
            {
                var volumetricos = new List<VolumetricoPendiente>();
                var volumetricoBusiness = new VolumetricoBusiness();

                volumetricos = volumetricoBusiness.GetVolumetricosPendientes();
                respuesta.respuesta = volumetricos;
                respuesta.exito = true;
                respuesta.mensaje = "OK";
            }
            catch (Exception ex)
            {
                // Any exception is turned into exito false, the exception's message and the
                // ConsultaFallida code.
                respuesta.exito = false;
                respuesta.mensaje = ex.Message;
                respuesta.codigo = CodigoID.ConsultaFallida;
            }

            // Both paths return HTTP 200 OK, so callers must read exito to tell success from
            // failure.
            return Ok(respuesta);
        }
    }
}
