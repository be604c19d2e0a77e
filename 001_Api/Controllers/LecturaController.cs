/*
 * Looks up and stores Lectura records through LecturaBusiness. GetLecturas uses the posted Lectura
 * as the query and returns the matching list, while SetLecturas submits it and forwards the
 * business result. Both always return HTTP 200, and exito, mensaje and, on exceptions,
 * CodigoID.Error carry the outcome.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Web;
using System.Web.Http;
using System.Web.Http.Results;
using Total.Business;
using Total.Models;
using Total.Models.Peticiones;
using Total.Models.Peticiones.Common;
using Total.Models.Respuestas;
using Total.Models.Respuestas.Common;
using Total.Models.Respuestas.RespuestasProc;

namespace Total.Api.Controllers
{
    public class LecturaController : ApiController
    {
        [HttpPost]
        public IHttpActionResult GetLecturas(PeticionGenerica<Lectura> Peticion)
        {

            RespuestaGenerica<Lectura> resp = new RespuestaGenerica<Lectura>();

            try
            {
                LecturaBusiness lecturaBusiness = new LecturaBusiness();
                Lectura lectura = Peticion.Datos;
                List<Lectura> lecturas = lecturaBusiness.getLecturas(lectura);

                // An empty result counts as failure, yet the empty list is still returned in
                // respuesta. A null list from getLecturas throws on Count and ends up in the
                // catch.
                if (lecturas.Count > 0)
                {
                    resp.respuesta = lecturas;
                    resp.exito = true;
                    resp.mensaje = "OK";
                }
                else
                {
                    resp.exito = false;
                    resp.mensaje = "No fue posible encontrar la lista de Lecturas ";
                    resp.respuesta = lecturas;
                }
            }
            catch (Exception e)
            {
                resp.exito = false;
                resp.mensaje = "Ocurrió un error en getLecturas " + e.Message;
                resp.codigo = CodigoID.Error;
            }

            return Ok(resp);
        }


        [HttpPost]
        public IHttpActionResult SetLecturas(PeticionGenerica<Lectura> Peticion)
        {
            RespuestaGenerica<LecturaResponse> resp = new RespuestaGenerica<LecturaResponse>();

            try
            {
                LecturaBusiness lecturaBusiness = new LecturaBusiness();
                Lectura lectura = Peticion.Datos;
                RespuestaGenerica<LecturaResponse> resultado = lecturaBusiness.setLecturas(lectura);

                if (resultado.exito)
                {
                    resp.respuesta = resultado .respuesta;
                    resp.exito = true;
                    resp.mensaje = "OK";
                }
                else
                {
                    resp.exito = false;
                    // Unlike the success branch, this message appends the business layer's mensaje
                    // so the caller can see why the insert failed, and respuesta is still
                    // forwarded.
                    resp.mensaje = "No fue posible registrar la Lectura " + resultado.mensaje;
                    resp.respuesta = resultado.respuesta;
                }
            }
            catch (Exception e)
            {
                resp.exito = false;
                // A null Peticion throws at Peticion.Datos and is reported here with the exception
                // text and CodigoID.Error.
                resp.mensaje = "Ocurrió un error en SetLecturas " + e.Message;
                resp.codigo = CodigoID.Error;
            }
 
        return Ok(resp);
        }

    }
}
