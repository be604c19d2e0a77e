/*
 * Serves the papeleta operations as HTTP POST actions: querying, registering, printing, reprint
 * lookup and amount-type listing. Each action builds a RespuestaGenerica envelope, creates a new
 * PapeletaBusiness, copies fields from Peticion.Datos into a single call, and reports the outcome
 * through exito, mensaje and codigo. Any exception is caught and turned into exito false with
 * codigo rspnStdIDGetInvalido. This includes the InvalidOperationException thrown when .Value is
 * read on a null nullable field. Every action returns Ok, so the HTTP status is 200 even on
 * failure, and callers must read exito.
 */
using System.Web.Http;
using Total.Business;
using Total.Models;
using Total.Models.Common;
using Total.Models.Peticiones;
using Total.Models.Peticiones.Common;
using Total.Models.Respuestas.Common;
using Total.Models.Respuestas.RespuestasProc;
using Total.Models.Views;

namespace Total.Api.Controllers
{
    public class PapeletaController : ApiController
    {
        /// <summary>
        /// Turno is required because Turno.Value throws when it is null, and that exception lands
        /// in the catch. Fecha and CodigoEstacion are passed through unchanged, and the business
        /// result is assigned directly to respuesta.respuesta.
        /// </summary>
        [HttpPost]
        public IHttpActionResult GetRegistrosPapeletas(PeticionGenerica<DCPeticionPapeleta> Peticion)
        {
            var respuesta = new RespuestaGenerica<Papeleta>();
            try
            {
                DCPeticionPapeleta datos = Peticion.Datos;
                PapeletaBusiness papeletaBusiness = new PapeletaBusiness();
                // Named arguments map CodigoEstacion onto the gasolinera parameter.
                respuesta.respuesta = papeletaBusiness.GetRegistrosPapeletas(fecha: datos.Fecha, turno: datos.Turno.Value, gasolinera: datos.CodigoEstacion);
                respuesta.exito = true;
                respuesta.mensaje = "OK";
            }
            catch (System.Exception e)
            {
                respuesta.exito = false;
                respuesta.mensaje = e.Message;
                respuesta.codigo = CodigoID.rspnStdIDGetInvalido;
            }
            return Ok(respuesta);
        }

        /// <summary>
        /// CodigoEstacion, Turno, TipoCambio and Fajillas are each unwrapped with .Value. If any of
        /// them is missing, the exception occurs before the business call and is reported with the
        /// "Ocurrió un error en SetPapeleta" prefix.
        /// </summary>
        [HttpPost]
        public IHttpActionResult SetPapeleta(PeticionGenerica<Papeleta> Peticion)
        {
            var respuesta = new RespuestaGenerica<PapeletaResponse>();
            try
            {
                PapeletaBusiness papeletaBusiness = new PapeletaBusiness();
                var resultado = papeletaBusiness.SetPapeleta(Peticion.Datos.CodigoEstacion.Value, Peticion.Datos.IdTipoImporte, Peticion.Datos.NumeroRemision, Peticion.Datos.Turno.Value, Peticion.Datos.TipoCambio.Value, Peticion.Datos.Selladora, Peticion.Datos.Fajillas.Value, Peticion.Datos.Encargado, Peticion.Datos.FechaRegistro, Peticion.Datos.FechaValoresTexto, Peticion.Datos.IdUsuario, Peticion.Datos.Descripcion);
                // A failure reported by the business layer through resultado.exito only prefixes
                // its mensaje. Here codigo is set only in the catch, so it never carries
                // rspnStdIDGetInvalido on this path.
                if (resultado.exito)
                {
                    respuesta.respuesta = resultado.respuesta;
                    respuesta.exito = true;
                    respuesta.mensaje = "OK";
                }
                else
                {
                    respuesta.exito = false;
                    respuesta.mensaje = "No fue posible registrar la papeleta " + resultado.mensaje;
                }               
            }
            catch (System.Exception e)
            {
                respuesta.exito = false;
                respuesta.mensaje = "Ocurrió un error en SetPapeleta " + e.Message;
                respuesta.codigo = CodigoID.rspnStdIDGetInvalido;
            }
            return Ok(respuesta);
        }
        /// <summary>
        /// Peticion.Datos is a plain int passed straight to the business layer. The returned
        /// envelope replaces the local one wholesale, so exito, mensaje and codigo all come from
        /// PapeletaBusiness. The instance created below is used only if the call throws.
        /// </summary>
        [HttpPost]
        public IHttpActionResult ImprimirPapeleta(PeticionGenerica<int> Peticion)
        {
            RespuestaGenerica<string> respuesta = new RespuestaGenerica<string>();
            try
            {
                PapeletaBusiness papeletaBusiness = new PapeletaBusiness();
                respuesta = papeletaBusiness.ImprimirPapeleta(Peticion.Datos);                
            }
            catch (System.Exception e)
            {
                respuesta.exito = false;
                respuesta.mensaje = "Ocurrió un error en ImprimirPapeleta " + e.Message;
                respuesta.codigo = CodigoID.rspnStdIDGetInvalido;
            }
            return Ok(respuesta);
        }
        /// <summary>
        /// Follows the same flow as ImprimirPapeleta but calls ImprimirPapeletaDolares. The error
        /// text in the catch names ImprimirPapeleta for both actions.
        /// </summary>
        [HttpPost]
        public IHttpActionResult ImprimirPapeletadll(PeticionGenerica<int> Peticion)
        {
            RespuestaGenerica<string> respuesta = new RespuestaGenerica<string>();
            try
            {
                PapeletaBusiness papeletaBusiness = new PapeletaBusiness();
                respuesta = papeletaBusiness.ImprimirPapeletaDolares(Peticion.Datos);
            }
            catch (System.Exception e)
            {
                respuesta.exito = false;
                respuesta.mensaje = "Ocurrió un error en ImprimirPapeleta " + e.Message;
                respuesta.codigo = CodigoID.rspnStdIDGetInvalido;
            }
            return Ok(respuesta);
        }
        /// <summary>
        /// Turno, FechaInicio and FechaFin are unwrapped with .Value, so they must be supplied.
        /// CodigoEstacion and FolioPapeleta are passed still nullable, as received.
        /// </summary>
        [HttpPost]
        public IHttpActionResult GetPapeletasReimpresion(PeticionGenerica<DCPeticionPapeleta> Peticion)
        {
            var respuesta = new RespuestaGenerica<PapeletasView>();
            try
            {
                PapeletaBusiness papeletaBusiness = new PapeletaBusiness();
                respuesta.respuesta = papeletaBusiness.GetPapeletasReimpresion(Peticion.Datos.CodigoEstacion, Peticion.Datos.FolioPapeleta, Peticion.Datos.Turno.Value, Peticion.Datos.FechaInicio.Value, Peticion.Datos.FechaFin.Value);
                respuesta.exito = true;
                respuesta.mensaje = "OK";
            }
            catch (System.Exception e)
            {
                respuesta.exito = false;
                respuesta.mensaje = e.Message;
                respuesta.codigo = CodigoID.rspnStdIDGetInvalido;
            }
            return Ok(respuesta);
        }

        /// <summary>
        /// Takes no request body. The amount types come only from PapeletaBusiness.GetTiposImporte.
        /// </summary>
        [HttpPost]
        public IHttpActionResult GetTiposImporte()
        {
            var respuesta = new RespuestaGenerica<TipoImporte>();
            try
            {
                PapeletaBusiness papeletaBusiness = new PapeletaBusiness();
                respuesta.respuesta = papeletaBusiness.GetTiposImporte();
                respuesta.exito = true;
                respuesta.mensaje = "OK";
            }
            catch (System.Exception e)
            {
                respuesta.exito = false;
                respuesta.mensaje = e.Message;
                respuesta.codigo = CodigoID.rspnStdIDGetInvalido;
            }
            return Ok(respuesta);
        }

        /// <summary>
        /// Calls SetPapeletaRemision with the folio, a remision number and notes, and only
        /// FolioPapeleta is unwrapped with .Value. The success and failure messages reuse the
        /// SetPapeleta wording, so clients cannot tell from mensaje which action failed.
        /// </summary>
        [HttpPost]
        public IHttpActionResult SetPapeletaReimpresion(PeticionGenerica<DCPeticionPapeleta> Peticion)
        {         
            var respuesta = new RespuestaGenerica<RespuestaProcedimiento>();
            try
            {
                PapeletaBusiness papeletaBusiness = new PapeletaBusiness();
                var resultado = papeletaBusiness.SetPapeletaRemision(Peticion.Datos.FolioPapeleta.Value, Peticion.Datos.NumeroRemision, Peticion.Datos.Notas );
                if (resultado.exito)
                {
                    respuesta.respuesta = resultado.respuesta;
                    respuesta.exito = true;
                    respuesta.mensaje = "OK";
                }
                else
                {
                    respuesta.exito = false;
                    respuesta.mensaje = "No fue posible registrar la papeleta " + resultado.mensaje;
                }

            }
            catch (System.Exception e)
            {
                respuesta.exito = false;
                respuesta.mensaje = "Ocurrió un error en SetPapeleta " + e.Message;
                respuesta.codigo = CodigoID.rspnStdIDGetInvalido;
            }
            return Ok(respuesta);
        }
    }
}
