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
                LealtadCentral pet = Peticion.Datos;
                LealtadBusiness lealB = new LealtadBusiness();
                RespuestaGenerica<LealtadResponse> rg = lealB.InsertClientes(pet.cod, pet.den, pet.dom, pet.col, pet.del, pet.ciu, pet.est, pet.tel, pet.rfc, pet.codext, pet.CodVal);

                if (rg.exito)
                {
                    resp.respuesta = rg.respuesta;
                    resp.exito = true;
                    resp.mensaje = "OK";
                }
                else
                {
                    resp.exito = false;
                    resp.mensaje = "No se puede registrar ";
                    resp.respuesta = rg.respuesta;
                }

            }

            catch (Exception e)
            {
                resp.exito = false;
                resp.mensaje = "Ocurrió un error en el registro " + e.Message;
                resp.codigo = CodigoID.Error;
            }

            return Ok(resp);
        }
    }
}
