/*
 * Registers a loyalty client by passing the eleven fields of the posted LealtadCentral to
 * LealtadBusiness.InsertClientes and re-wrapping its result. The business result's respuesta list
 * is passed through on both success and failure, and the response always goes out with HTTP 200,
 * so callers must check exito.
 */
using System;
using System.Net.Http;
using System.Web;
using System.Web.Http;
using Total.Business;
using Total.Models;
using Total.Models.Respuestas;
using Total.Models.Peticiones;
using Total.Models.Respuestas.RespuestasProc;
using Total.Models.Peticiones.Common;
using Total.Models.Respuestas.Common;

namespace Total.Api.Controllers
{
    public class LealtadController : ApiController
    {
        [HttpPost]
        public IHttpActionResult InsertClientes(PeticionGenerica<LealtadCentral> Peticion)
        {

            RespuestaGenerica<LealtadResponse> resp = new RespuestaGenerica<LealtadResponse>();

            try
            {
                LealtadCentral datos = Peticion.Datos;
                LealtadBusiness lealtadBusiness = new LealtadBusiness();
                RespuestaGenerica<LealtadResponse> resultado = lealtadBusiness.InsertClientes(datos.cod, datos.den, datos.dom, datos.col, datos.del, datos.ciu, datos.est, datos.tel, datos.rfc, datos.codext, datos.CodVal);

                if (resultado.exito)
                {
                    resp.respuesta = resultado.respuesta;
                    resp.exito = true;
                    resp.mensaje = "OK";
                }
                else
                {
                    resp.exito = false;
                    // The failure message is fixed, and the business layer's own mensaje is not
                    // forwarded, unlike in SetLecturas.
                    resp.mensaje = "No se puede registrar ";
                    resp.respuesta = resultado.respuesta;
                }

            }

            catch (Exception e)
            {
                resp.exito = false;
                // Exceptions, including one thrown at Peticion.Datos for a null request, get this
                // prefix plus the exception text and CodigoID.Error.
                resp.mensaje = "Ocurrió un error en el registro " + e.Message;
                resp.codigo = CodigoID.Error;
            }

            return Ok(resp);
        }
    }
}
