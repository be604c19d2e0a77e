/*
 * Groups station-related actions: a single station, all stations, cost centres, exchange rate,
 * responsables, islands and assignments, plus one write that assigns a responsable. Each action
 * makes a new business object, passes the request payload (usually an int) and fills the shared
 * envelope. Actions that get one object back add it to the envelope's list, while those that get a
 * list replace it. Any exception yields a failed envelope with the SQL error code, still returned
 * with Ok.
 */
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
                // The instance created here is overwritten by the business call's result before
                // use, so only that result can reach the response.
                Estacion estacion = new Estacion();
                GasolineraBusiness gasolineraBusiness = new GasolineraBusiness();
                // The int payload selects the station. The single result is then added to the
                // envelope's list, giving the client a one-element list.
                estacion = gasolineraBusiness.GetEstacion(Peticion.Datos);

                resp.respuesta.Add(estacion);
                resp.exito = true;
                resp.mensaje = "OK";
            }

            catch (Exception e)
            {
                resp.exito = false;
                resp.mensaje = e.Message;
                // As in every action here, the code is the SQL error value whatever the exception
                // type, and the message passes the raw exception text to the caller.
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
                List<Estacion> estaciones = new List<Estacion>();
                GasolineraBusiness gasolineraBusiness = new GasolineraBusiness();
                // Calls GetEstacionesCG, a different business method from the single-station
                // lookup above. This action takes no request body.
                estaciones = gasolineraBusiness.GetEstacionesCG();

                resp.respuesta = estaciones;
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
                CentroCostos centroCostos = new CentroCostos();
                GasolineraBusiness gasolineraBusiness = new GasolineraBusiness();
                // The int payload picks one cost centre. Compare GetCCO below, which returns every
                // cost centre through GetCentroCostos.
                centroCostos = gasolineraBusiness.GetCentroCosto(Peticion.Datos);

                resp.respuesta.Add(centroCostos);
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
                List<CentroCostos> centrosCostos = new List<CentroCostos>();
                GasolineraBusiness gasolineraBusiness = new GasolineraBusiness();
                // The whole list replaces the envelope's list rather than being added to it.
                centrosCostos = gasolineraBusiness.GetCentroCostos();

                resp.respuesta = centrosCostos;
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
                GasolineraBusiness gasolineraBusiness = new GasolineraBusiness();
                TipoCambio tipoCambio = new TipoCambio();
                // The int payload is the exchange-rate lookup's only argument, and its one result
                // object is added to the list.
                tipoCambio = gasolineraBusiness.GetTipoDeCambio(Peticion.Datos);

                resp.respuesta.Add(tipoCambio);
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
                GasolineraBusiness gasolineraBusiness = new GasolineraBusiness();
                List<Responsable> responsables = new List<Responsable>();
                // The same kind of int payload yields a list of responsables here, and that list
                // replaces the envelope's list.
                responsables = gasolineraBusiness.GetResponsables(Peticion.Datos);

                resp.respuesta = responsables;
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
            // Islands come back typed as Bombas, so the envelope uses the pump model for them.
            RespuestaGenerica<Bombas> resp = new RespuestaGenerica<Bombas>();

            try
            {
                GasolineraBusiness gasolineraBusiness = new GasolineraBusiness();
                List<Bombas> islas = new List<Bombas>();
                // The request's int goes unchanged to the island query; a missing Datos is passed
                // as 0.
                islas = gasolineraBusiness.getIslas(Peticion.Datos);

                resp.respuesta = islas;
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
                GasolineraBusiness gasolineraBusiness = new GasolineraBusiness();
                RespuestaProcedimiento resultado = new RespuestaProcedimiento();
                // This is the only writing action here. The whole DCPeticionAsignar payload goes
                // to SetResponsableAsignacion, and its procedure result is added as a single
                // element.
                resultado = gasolineraBusiness.SetResponsableAsignacion(Peticion.Datos);

                resp.respuesta.Add(resultado);
                // Success here means only that no exception was thrown; the procedure result's
                // contents are not checked before exito is set.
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
                GasolineraBusiness gasolineraBusiness = new GasolineraBusiness();
                List<Asignacion> asignaciones = new List<Asignacion>();
                // The whole Asignacion object from the request serves as the filter, and the
                // returned list replaces the envelope's list.
                asignaciones = gasolineraBusiness.GetAsignaciones(Peticion.Datos);

                resp.respuesta = asignaciones;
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
