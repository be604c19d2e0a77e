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
                DCPeticionDespacho p = Peticion.Datos;
                List<Despacho> l = new List<Despacho>();
                DespachoBusiness nD = new DespachoBusiness();
                l = nD.ObtenerDespachos(p.Gasolinera , p.Bomba);

                resp.respuesta = l;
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
                int p = Peticion.Datos;
                List<Bombas> l = new List<Bombas>();
                BombasBusiness nD = new BombasBusiness();
                l = nD.ObtenerBombas(p);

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
        public IHttpActionResult GetJarreos(PeticionGenerica<Jarreo> Peticion)
        {
            RespuestaGenerica<Jarreo> resp = new RespuestaGenerica<Jarreo>();
            try
            {
                DespachoBusiness d = new DespachoBusiness();
                Jarreo j = Peticion.Datos;
                List<Jarreo> l = d.getJarreos(j.Gasolinera, j.Fecha, j.FechaFin);
                if (l.Count > 0)
                {
                    resp.respuesta = l;
                    resp.exito = true;
                    resp.mensaje = "OK";
                }
                else
                {
                    resp.exito = false;
                    resp.mensaje = "No fue posible encontrar la lista de Jarreos ";
                    resp.respuesta = l;
                }

            }
            catch (Exception e)
            {
                resp.exito = false;
                resp.mensaje = "Ocurrió un error en getJarreos " + e.Message;
                resp.codigo = CodigoID.ErrorSQL;
            }

            return Ok(resp);
        }
    }
}
