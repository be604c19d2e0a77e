using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Web;
using System.Web.Http;
using Total.Business;
using Total.Models;
using Total.Models.Common;
using Total.Models.Peticiones;
using Total.Models.Peticiones.Common;
using Total.Models.Respuestas.Common;

namespace Total.Api.Controllers
{
    public class GasolineraController : ApiController
    {
        [HttpPost]
        public IHttpActionResult GetEstacion(PeticionGenerica<int> Peticion)
        {
            RespuestaGenerica<Estacion> resp = new RespuestaGenerica<Estacion>();

            try
            {
                Estacion e = new Estacion();
                GasolineraBusiness nG = new GasolineraBusiness();
                e = nG.GetEstacion(Peticion.Datos);

                resp.respuesta.Add(e);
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

        [HttpPost]
        public IHttpActionResult GetEstaciones()
        {
            RespuestaGenerica<Estacion> resp = new RespuestaGenerica<Estacion>();

            try
            {
                List<Estacion> l = new List<Estacion>();
                GasolineraBusiness nG = new GasolineraBusiness();
                l = nG.GetEstacionesCG();

                resp.respuesta = l;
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

        [HttpPost]
        public IHttpActionResult GetCentroCostos(PeticionGenerica<int> Peticion)
        {
            RespuestaGenerica<CentroCostos> resp = new RespuestaGenerica<CentroCostos>();

            try
            {
                CentroCostos cc = new CentroCostos();
                GasolineraBusiness nG = new GasolineraBusiness();
                cc = nG.GetCentroCosto(Peticion.Datos);

                resp.respuesta.Add(cc);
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

        [HttpPost]
        public IHttpActionResult GetCCO()
        {
            RespuestaGenerica<CentroCostos> resp = new RespuestaGenerica<CentroCostos>();

            try
            {
                List<CentroCostos> l = new List<CentroCostos>();
                GasolineraBusiness nG = new GasolineraBusiness();
                l = nG.GetCentroCostos();

                resp.respuesta = l;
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

        [HttpPost]
        public IHttpActionResult GetTipoDeCambio(PeticionGenerica<int> Peticion)
        {
            RespuestaGenerica<TipoCambio> resp = new RespuestaGenerica<TipoCambio>();

            try
            {
                GasolineraBusiness nG = new GasolineraBusiness();
                TipoCambio tc = new TipoCambio();
                tc = nG.GetTipoDeCambio(Peticion.Datos);

                resp.respuesta.Add(tc);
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

        [HttpPost]
        public IHttpActionResult GetResponsable(PeticionGenerica<int> Peticion)
        {
            RespuestaGenerica<Responsable> resp = new RespuestaGenerica<Responsable>();

            try
            {
                GasolineraBusiness nG = new GasolineraBusiness();
                List<Responsable> l = new List<Responsable>();
                l = nG.GetResponsables(Peticion.Datos);

                resp.respuesta = l;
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

        [HttpPost]
        public IHttpActionResult GetIslas(PeticionGenerica<int> Peticion)
        {
            RespuestaGenerica<Bombas> resp = new RespuestaGenerica<Bombas>();

            try
            {
                GasolineraBusiness nG = new GasolineraBusiness();
                List<Bombas> l = new List<Bombas>();
                l = nG.getIslas(Peticion.Datos);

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
        public IHttpActionResult SetAsignacionResponsable(PeticionGenerica<DCPeticionAsignar> Peticion)
        {
            RespuestaGenerica<RespuestaProcedimiento> resp = new RespuestaGenerica<RespuestaProcedimiento>();

            try
            {
                GasolineraBusiness nG = new GasolineraBusiness();
                RespuestaProcedimiento r = new RespuestaProcedimiento();
                r = nG.SetResponsableAsignacion(Peticion.Datos);

                resp.respuesta.Add(r);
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

        [HttpPost]
        public IHttpActionResult GetAsignaciones(PeticionGenerica<Asignacion> Peticion)
        {
            RespuestaGenerica<Asignacion> resp = new RespuestaGenerica<Asignacion>();

            try
            {
                GasolineraBusiness nG = new GasolineraBusiness();
                List<Asignacion> l = new List<Asignacion>();
                l = nG.GetAsignaciones(Peticion.Datos);

                resp.respuesta = l;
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
