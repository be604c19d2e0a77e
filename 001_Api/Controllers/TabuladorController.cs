/*
 * Exposes tabulador operations as Web API actions. Each action builds a new TabuladorBusiness,
 * reads the Datos payload of the request, calls one business method and wraps the outcome in a
 * RespuestaGenerica. Write actions copy the business result's exito, respuesta and mensaje, and
 * put a Spanish prefix on the failure message. Lookup actions set exito false when the returned
 * list is empty, while the listing and sales actions set exito true whatever the list holds. An
 * exception inside a try block, including one from a null request or payload, becomes exito false
 * with codigo set to CodigoID.ERROR.
 */
using System;
using System.Collections.Generic;
using System.Web.Http;
using Total.Business;
using Total.Models;
using Total.Models.Peticiones;
using Total.Models.Peticiones.Common;
using Total.Models.Respuestas.Common;
using Total.Models.Respuestas.RespuestasProc;

namespace Total.Api.Controllers
{
    /// <summary>
    /// Holds no fields and keeps no state between calls. Every action carries HttpPost, including
    /// the ones named get..., so clients must POST even to fetch lists. Web API binds complex
    /// parameters such as PeticionGenerica from the request body.
    /// </summary>
    public class TabuladorController : ApiController
    {
        /// <summary>
        /// Registers a tabulador header from the station code, tabulation date, shift and user in
        /// the payload. The business result's exito picks the branch, and its respuesta is
        /// forwarded on both branches, so a caller can still read what the business layer returned
        /// on failure.
        /// </summary>
        [HttpPost]
        public IHttpActionResult SetTabulador(PeticionGenerica<Tabulador> Peticion) 
        {
            // Built before the try block so the catch can fill in this same object. Only the error
            // path assigns codigo, so successful replies and business-failure replies keep the
            // default that the response type gives it.
            var respuesta = new RespuestaGenerica<TabuladorResponse>();
            try 
            {
                // If Peticion or its Datos is null, the first member access throws
                // NullReferenceException. The catch then reports it as "Ocurrió un error en
                // SetTabulador" followed by the exception text.
                var tabuladorBusiness= new TabuladorBusiness();
                var tabulador= Peticion.Datos;

                var result = tabuladorBusiness.SetTabulador( tabulador.CodigoEstacion,
                                                             tabulador.FechaTabular, 
                                                             tabulador.Turno, 
                                                             tabulador.Usuario);
                if (result.exito)
                {
                    respuesta.respuesta = result.respuesta;
                    respuesta.exito = true;
                    respuesta.mensaje = "OK";
                }
                else 
                { 
                    // codigo tells a business-level failure apart from an exception: it is left
                    // untouched here, while the catch sets it to CodigoID.ERROR.
                    respuesta.exito = false;
                    // The business message follows a fixed prefix that ends in a space. For
                    // example, a mensaje of "X" reaches the client as "No fue posible registrar el
                    // Tabulador X".
                    respuesta.mensaje = "No fue posible registrar el Tabulador " + result.mensaje;
                    respuesta.respuesta = result.respuesta;
                }
            }
            catch(Exception ex) 
            { 
                respuesta.exito = false;
                respuesta.mensaje = "Ocurrió un error en SetTabulador " + ex.Message;
                respuesta.codigo = CodigoID.ERROR;
            }

            // Ok always yields HTTP 200, even when exito is false or an exception was caught, so
            // clients must detect errors from the body alone.
            return Ok(respuesta);
        }

        /// <summary>
        /// Adds one detail line to the tabulador given by Id and passes island, value code,
        /// quantity, amount, currency, exchange rate, value, shift, station and user through as
        /// sent. The controller does no arithmetic or checks on these, so any relation between
        /// Cantidad, Monto and TipoCambio is left to the business layer.
        /// </summary>
        [HttpPost]
        public IHttpActionResult SetTabuladorDetalle(PeticionGenerica<TabuladorDetalle> Peticion) 
        {
            var respuesta = new RespuestaGenerica<TabuladorResponse>();
            try 
            {
                var tabuladorBusiness = new TabuladorBusiness();
                var tabuladorDetalle = Peticion.Datos;

                var resultado = tabuladorBusiness.SetTabuladorDetalle(tabuladorDetalle.Id,
                                                                          tabuladorDetalle.IdIsla,
                                                                          tabuladorDetalle.CodigoValor,
                                                                          tabuladorDetalle.Cantidad,
                                                                          tabuladorDetalle.Monto,
                                                                          tabuladorDetalle.Moneda,
                                                                          tabuladorDetalle.TipoCambio,
                                                                          tabuladorDetalle.Valor, 
                                                                          tabuladorDetalle.Turno,
                                                                          tabuladorDetalle.Estacion,
                                                                          tabuladorDetalle.Usuario);
                if (resultado.exito)
                {
                    respuesta.respuesta = resultado.respuesta;
                    respuesta.exito = true;
                    respuesta.mensaje = "OK";
                }
                else 
                { 
                    respuesta.exito = false;
                    respuesta.mensaje = "No fue posible registrar el Tabulador " + resultado.mensaje;
                    respuesta.respuesta = resultado.respuesta;
                }
            }
            catch(Exception ex) 
            { 
                respuesta.exito = false;
                respuesta.mensaje = "Ocurrió un error en SetTabuladorDetalle " + ex.Message;
                respuesta.codigo = CodigoID.ERROR;
            }

            return Ok(respuesta);
        }

        /// <summary>
        /// Removes a detail line keyed by the tabulador Id plus Secuencial, also sending the
        /// changing user, island, value code, dispatch and shift. On failure it uses the same
        /// prefix text as the registering actions.
        /// </summary>
        [HttpPost]
        public IHttpActionResult SetTabuladorDetalleEliminar(PeticionGenerica<TabuladorDetalle> Peticion) 
        {
            var respuesta = new RespuestaGenerica<TabuladorResponse>();
            try 
            {
                var tabuladorBusiness = new TabuladorBusiness();
                var tabuladorDetalle = Peticion.Datos;

                var resultado = tabuladorBusiness.SetTabuladorDetalleEliminar(tabuladorDetalle.Id,
                                                                        tabuladorDetalle.Secuencial,
                                                                        tabuladorDetalle.UsuarioCambio, tabuladorDetalle.IdIsla,
                                                                        tabuladorDetalle.CodigoValor, tabuladorDetalle.Despacho, tabuladorDetalle.Turno);
                if (resultado.exito)
                {
                    respuesta.respuesta = resultado.respuesta;
                    respuesta.exito = true;
                    respuesta.mensaje = "OK";
                }
                else 
                { 
                    respuesta.exito = false;
                    respuesta.mensaje = "No fue posible registrar el Tabulador " + resultado.mensaje;
                    respuesta.respuesta = resultado.respuesta;
                }
            }
            catch(Exception ex) 
            { 
                respuesta.exito = false;
                respuesta.mensaje = "Ocurrió un error en SetTabuladorDetalleEliminar " + ex.Message;
                respuesta.codigo = CodigoID.ERROR;
            }

            return Ok(respuesta);
        }

        /// <summary>
        /// Sends the whole denominations payload to the business layer in one call and never
        /// branches on the outcome. exito is true whenever no exception occurs, even if entries in
        /// the returned list carry false.
        /// </summary>
        [HttpPost]
        public IHttpActionResult SetTabuladorDenominacion(PeticionGenerica<DCPeticionTabuladorDenominaciones> Peticion) 
        {
            // The element type of this response is itself a list of (string, bool) pairs, so the
            // reply holds the whole result list as a single element.
            var respuesta = new RespuestaGenerica<List<(string, bool)>>();
            try 
            {
                var tabuladorBusiness = new TabuladorBusiness();
                var tabuladorDenominacion = Peticion.Datos;

                var resultados = tabuladorBusiness.SetTabuladorDenominacion(tabuladorDenominacion);
                
                // respuesta.respuesta is not assigned first, so the list already on the new
                // response receives the item. For example, a result of three pairs gives a reply
                // list with a count of one, whose only item holds the three pairs.
                respuesta.respuesta.Add(resultados);
                respuesta.exito = true;
                respuesta.mensaje = "OK";
            }
            catch(Exception ex) 
            { 
                respuesta.exito = false;
                respuesta.mensaje = "Ocurrió un error en SetTabuladorDenominacion " + ex.Message;
                respuesta.codigo = CodigoID.ERROR;
            }

            return Ok(respuesta);
        }

        /// <summary>
        /// Registers a collection (recolecta) for a tabulador from its IdTabulador and a value
        /// code. On failure, the prefix names a deposit rather than a tabulador.
        /// </summary>
        [HttpPost]
        public IHttpActionResult SetTabuladorRecolecta(PeticionGenerica<TabuladorRecolectas> Peticion) 
        {
            var respuesta = new RespuestaGenerica<TabuladorResponse>();
            try 
            {
                var tabuladorBusiness = new TabuladorBusiness();
                var recolecta = Peticion.Datos;

                var resultado = tabuladorBusiness.SetTabuladorRecolecta(recolecta.IdTabulador, recolecta.CodigoValor);
                if (resultado.exito)
                {
                    respuesta.respuesta = resultado.respuesta;
                    respuesta.exito = true;
                    respuesta.mensaje = "OK";
                }
                else 
                { 
                    respuesta.exito = false;
                    respuesta.mensaje = "No fue posible registrar el Deposito " + resultado.mensaje;
                    respuesta.respuesta = resultado.respuesta;
                }
            }
            catch(Exception ex) 
            { 
                respuesta.exito = false;
                respuesta.mensaje = "Ocurrió un error en SetTabuladorRecolecta " + ex.Message;
                respuesta.codigo = CodigoID.ERROR;
            }

            return Ok(respuesta);
        }

        /// <summary>
        /// Deletes the entries of one denomination within a tabulador, keyed by the Id and
        /// Denominacion in the payload.
        /// </summary>
        [HttpPost]
        public IHttpActionResult SetTabuladorDetalleEliminarDenominacion(PeticionGenerica<TabuladorDenominacion> Peticion) 
        {
            var respuesta = new RespuestaGenerica<TabuladorResponse>();
            try 
            {
                var tabuladorBusiness = new TabuladorBusiness();
                var tabuladorDenominacion = Peticion.Datos;

                var resultado = tabuladorBusiness.SetTabuladorDetalleEliminarDenominacion(
                                                                        tabuladorDenominacion.Id,
                                                                        tabuladorDenominacion.Denominacion);
                if (resultado.exito)
                {
                    respuesta.respuesta = resultado.respuesta;
                    respuesta.exito = true;
                    respuesta.mensaje = "OK";
                }
                else 
                { 
                    respuesta.exito = false;
                    respuesta.mensaje = "No fue posible registrar el Tabulador " + resultado.mensaje;
                    respuesta.respuesta = resultado.respuesta;
                }
            }
            catch(Exception ex) 
            { 
                respuesta.exito = false;
                respuesta.mensaje = "Ocurrió un error en SetTabuladorDetalleEliminarDenominacion " + ex.Message;
                respuesta.codigo = CodigoID.ERROR;
            }

            return Ok(respuesta);
        }

        /// <summary>
        /// Looks up a single tabulador by Id only; no other field of the posted Tabulador reaches
        /// the business call.
        /// </summary>
        [HttpPost]
        public IHttpActionResult getTabulador(PeticionGenerica<Tabulador> Peticion) 
        { 
            var respuesta = new RespuestaGenerica<Tabulador>();
            try 
            {

                var tabuladorBusiness = new TabuladorBusiness();
                var tabulador = Peticion.Datos;

                var encontrado = tabuladorBusiness.getTabulador(tabulador.Id);
                // A result counts as found only when it is non-null and has a positive Id, so an
                // object with an Id of 0 or less is handled the same as no match.
                if (encontrado != null && encontrado.Id > 0)
                {
                    respuesta.respuesta.Add(encontrado);
                    respuesta.exito = true;
                    respuesta.mensaje = "OK";
                }
                else 
                { 
                    respuesta.exito = false;
                    respuesta.mensaje = "No fue posible encontrar el Tabulador ";
                    // On the not-found path the returned value, which may be null, is still added,
                    // so callers get a one-item list either way. They must check exito rather than
                    // the list length.
                    respuesta.respuesta.Add(encontrado);
                }
            }
            catch(Exception ex) 
            { 
                respuesta.exito = false;
                respuesta.mensaje = "Ocurrió un error en getTabulador " + ex.Message;
                respuesta.codigo = CodigoID.ERROR;
            }

            return Ok(respuesta);
        }

        /// <summary>
        /// Lists the tabuladores for the station, date and shift in the posted Tabulador; the date
        /// reaches the business layer as text, not as a DateTime.
        /// </summary>
        [HttpPost]
        public IHttpActionResult getTabuladores(PeticionGenerica<Tabulador> Peticion) 
        { 
            var respuesta = new RespuestaGenerica<Tabulador>();
            try 
            {

                var tabuladorBusiness = new TabuladorBusiness();
                
                var tabulador = Peticion.Datos;

                // The custom pattern yyyy-MM-dd gives a four-digit year, a two-digit month and a
                // two-digit day joined by dashes. Any time of day is dropped, so every time within
                // one day selects the same date.
                var tabuladores = tabuladorBusiness.getTabuladores(tabulador.CodigoEstacion, tabulador.FechaTabular.ToString("yyyy-MM-dd"), tabulador.Turno);

                // An empty list is reported as exito false with a not-found message, yet the empty
                // list is still returned. A null list would throw on Count and end in the catch
                // instead.
                if (tabuladores.Count > 0)
                {
                    respuesta.respuesta = tabuladores;
                    respuesta.exito = true;
                    respuesta.mensaje = "OK";
                }
                else 
                { 
                    respuesta.exito = false;
                    respuesta.mensaje = "No fue posible encontrar la lista Tabuladores ";
                    respuesta.respuesta = tabuladores;
                }
            }
            catch(Exception ex) 
            { 
                respuesta.exito = false;
                respuesta.mensaje = "Ocurrió un error en getTabuladores " + ex.Message;
                respuesta.codigo = CodigoID.ERROR;
            }

            return Ok(respuesta);
        }

        /// <summary>
        /// Takes no parameters, so the denominations list never depends on what the client sends.
        /// An empty list sets exito false, and that empty list is still returned.
        /// </summary>
        [HttpPost]
        public IHttpActionResult getDenominaciones() 
        { 
            var respuesta = new RespuestaGenerica<TabuladorDenominacion>();
            try 
            {

                var tabuladorBusiness = new TabuladorBusiness();

                var denominaciones = tabuladorBusiness.getDenominaciones();

                if (denominaciones.Count > 0)
                {
                    respuesta.respuesta = denominaciones;
                    respuesta.exito = true;
                    respuesta.mensaje = "OK";
                }
                else 
                { 
                    respuesta.exito = false;
                    respuesta.mensaje = "No fue posible encontrar el Tabulador ";
                    respuesta.respuesta = denominaciones;
                }
            }
            catch(Exception ex) 
            { 
                respuesta.exito = false;
                respuesta.mensaje = "Ocurrió un error en getDenominaciones " + ex.Message;
                respuesta.codigo = CodigoID.ERROR;
            }

            return Ok(respuesta);
        }

        /// <summary>
        /// Fetches the denominations tied to one collection, keyed by the tabulador Id and the
        /// IdRecolecta in the payload. The empty-list rule is the same as in getDenominaciones.
        /// </summary>
        [HttpPost]
        public IHttpActionResult GetDenominacionesRecolecta(PeticionGenerica<TabuladorDenominacion> Peticion) 
        { 
            var respuesta = new RespuestaGenerica<TabuladorDenominacion>();
            try 
            {

                var tabuladorBusiness = new TabuladorBusiness();
                var tabuladorDenominacion = Peticion.Datos;

                var denominaciones = tabuladorBusiness.getDenominacionesRecolecta(tabuladorDenominacion.Id,tabuladorDenominacion.IdRecolecta);

                if (denominaciones.Count > 0)
                {
                    respuesta.respuesta = denominaciones;
                    respuesta.exito = true;
                    respuesta.mensaje = "OK";
                }
                else 
                { 
                    respuesta.exito = false;
                    respuesta.mensaje = "No fue posible encontrar el Tabulador ";
                    respuesta.respuesta = denominaciones;
                }
            }
            catch(Exception ex) 
            { 
                respuesta.exito = false;
                respuesta.mensaje = "Ocurrió un error en getDenominaciones " + ex.Message;
                respuesta.codigo = CodigoID.ERROR;
            }

            return Ok(respuesta);
        }


        /// <summary>
        /// Returns the Valores list from the business layer with no input. An empty list gives
        /// exito false, as in the other lookup actions.
        /// </summary>
        [HttpPost]
        public IHttpActionResult getValores() 
        { 
            var respuesta = new RespuestaGenerica<Valores>();
            try 
            {
                var tabuladorBusiness = new TabuladorBusiness();
                var valores = tabuladorBusiness.getValores();

                if (valores.Count > 0)
                {
                    respuesta.respuesta = valores;
                    respuesta.exito = true;
                    respuesta.mensaje = "OK";
                }
                else 
                { 
                    respuesta.exito = false;
                    respuesta.mensaje = "No fue posible encontrar el Tabulador ";
                    respuesta.respuesta = valores;
                }
            }
            catch(Exception ex) 
            { 
                respuesta.exito = false;
                respuesta.mensaje = "Ocurrió un error en getValores " + ex.Message;
                respuesta.codigo = CodigoID.ERROR;
            }

            return Ok(respuesta);
        }

        /// <summary>
        /// Closes a tabulador by Id; SetAbrirTabulador below reopens one. Both forward the business
        /// respuesta on either branch, so the caller sees any TabuladorResponse data even when the
        /// change of state was refused.
        /// </summary>
        [HttpPost]
        public IHttpActionResult SetCerrarTabulador(PeticionGenerica<Tabulador> Peticion) 
        {
            var respuesta = new RespuestaGenerica<TabuladorResponse>();
            try 
            {
                var tabuladorBusiness = new TabuladorBusiness();
                var tabulador= Peticion.Datos;

                var result = tabuladorBusiness.SetCerrarTabulador(tabulador.Id);
                if (result.exito)
                {
                    respuesta.respuesta = result.respuesta;
                    respuesta.exito = true;
                    respuesta.mensaje = "OK";
                }
                else 
                { 
                    respuesta.exito = false;
                    respuesta.mensaje = "No fue posible Cerar el Tabulador " + result.mensaje;
                    respuesta.respuesta = result.respuesta;
                }
            }
            catch(Exception ex) 
            { 
                respuesta.exito = false;
                respuesta.mensaje = "Ocurrió un error en SetCerrarTabulador " + ex.Message;
                respuesta.codigo = CodigoID.ERROR;
            }

            return Ok(respuesta);
        }

        /// <summary>
        /// Reopens a tabulador by Id and replies in the same shape as SetCerrarTabulador; only the
        /// business-failure prefix differs.
        /// </summary>
        [HttpPost]
        public IHttpActionResult SetAbrirTabulador(PeticionGenerica<Tabulador> Peticion) 
        {
            var respuesta = new RespuestaGenerica<TabuladorResponse>();
            try 
            {
                var tabuladorBusiness = new TabuladorBusiness();
                var tabulador= Peticion.Datos;

                var result = tabuladorBusiness.SetAbrirTabulador(tabulador.Id);
                if (result.exito)
                {
                    respuesta.respuesta = result.respuesta;
                    respuesta.exito = true;
                    respuesta.mensaje = "OK";
                }
                else 
                { 
                    respuesta.exito = false;
                    respuesta.mensaje = "No fue posible Abrir el Tabulador " + result.mensaje;
                    respuesta.respuesta = result.respuesta;
                }
            }
            catch(Exception ex) 
            { 
                respuesta.exito = false;
                respuesta.mensaje = "Ocurrió un error en SetCerrarTabulador " + ex.Message;
                respuesta.codigo = CodigoID.ERROR;
            }

            return Ok(respuesta);
        }

        /// <summary>
        /// The business layer builds the whole RespuestaGenerica&lt;string&gt;, including exito and
        /// mensaje, and it replaces the local object. The controller adds nothing on success.
        /// </summary>
        [HttpPost]
        public IHttpActionResult ImprimirTabulador(PeticionGenerica<Tabulador> Peticion) 
        {
            var respuesta = new RespuestaGenerica<string>();
            try 
            {
                var tabuladorBusiness = new TabuladorBusiness();
                // If Peticion.Datos is null or ImprimirTabulador throws, the assignment never
                // happens, so the catch fills in the empty response created above.
                respuesta = tabuladorBusiness.ImprimirTabulador(Peticion.Datos.Id);
            }
            catch(Exception ex) 
            { 
                respuesta.exito = false;
                respuesta.mensaje = "Ocurrió un error en ImprimirTabulador " + ex.Message;
                respuesta.codigo = CodigoID.ERROR;
            }

            return Ok(respuesta);
        }

        /// <summary>
        /// Returns dispatches for a date range, station and shift. Unlike the lookup actions above,
        /// exito is true even when the list is empty, and error replies carry only the exception
        /// message, with no prefix.
        /// </summary>
        [HttpPost]
        public IHttpActionResult GetTabuladorDespachos(PeticionGenerica<DCPeticionVentasEstacionFecha> Peticion) 
        {
            var respuesta = new RespuestaGenerica<TabuladorDespachos>();
            try 
            {
                var filtro = Peticion.Datos;
                var lstresp = new List<TabuladorDespachos>();
                var negocio = new TabuladorBusiness();
                // This action reads FechaIni and FechaFin, while the sales actions below read
                // FechaInicial and FechaFinal from the same request type. Clients must fill the
                // pair that the action they call reads.
                lstresp = negocio.GetTabuladorDespachostj(
                                            filtro.FechaIni,
                                            filtro.FechaFin,
                                            filtro.Gasolinera,
                                            filtro.Turno);

                respuesta.respuesta = lstresp;
                respuesta.exito = true;
                respuesta.mensaje = "OK";
            }
            catch(Exception ex) 
            { 
                respuesta.exito = false;
                respuesta.mensaje = ex.Message;
                respuesta.codigo = CodigoID.ERROR;
            }

            return Ok(respuesta);
        }

        /// <summary>
        /// Returns the general button list from the business layer. exito is true whenever no
        /// exception occurs, even for an empty list.
        /// </summary>
        [HttpPost]
        public IHttpActionResult GetTabuladorButton(PeticionGenerica<DCPeticionVentasEstacionFecha> Peticion) 
        {
            var respuesta = new RespuestaGenerica<TabuladorButton>();
            try 
            {
                var filtro = Peticion.Datos;
                var lstresp = new List<TabuladorButton>();
                var negocio = new TabuladorBusiness();
                lstresp = negocio.ListTabuladorButtonGral();

                respuesta.respuesta = lstresp;
                respuesta.exito = true;
                respuesta.mensaje = "OK";
            }
            catch(Exception ex) 
            { 
                respuesta.exito = false;
                respuesta.mensaje = ex.Message;
                respuesta.codigo = CodigoID.ERROR;
            }

            return Ok(respuesta);
        }

        /// <summary>
        /// Filters the button list by the ValorCodigo of the posted TabuladorButton, the only field
        /// read from it.
        /// </summary>
        [HttpPost]
        public IHttpActionResult SelectGetTabuladorButton(PeticionGenerica<TabuladorButton> Peticion) 
        {
            var respuesta = new RespuestaGenerica<TabuladorButton>();
            try 
            {
                var lstresp = new List<TabuladorButton>();
                var negocio = new TabuladorBusiness();
                lstresp = negocio.GetSelectValores(Peticion.Datos.ValorCodigo);

                respuesta.respuesta = lstresp;
                respuesta.exito = true;
                respuesta.mensaje = "OK";
            }
            catch(Exception ex) 
            { 
                respuesta.exito = false;
                respuesta.mensaje = ex.Message;
                respuesta.codigo = CodigoID.ERROR;
            }

            return Ok(respuesta);
        }


        /// <summary>
        /// Returns the station-level rows for the posted EstacionId, with exito true even when none
        /// come back.
        /// </summary>
        [HttpPost]
        public IHttpActionResult GetSelectGetValorEstacion(PeticionGenerica<TabuladorEstaciones> Peticion) 
        {
            var respuesta = new RespuestaGenerica<TabuladorEstaciones>();
            try 
            {
                var lstresp = new List<TabuladorEstaciones>();
                var negocio = new TabuladorBusiness();
                lstresp = negocio.GetSelectValoresEstacion(Peticion.Datos.EstacionId);

                respuesta.respuesta = lstresp;
                respuesta.exito = true;
                respuesta.mensaje = "OK";
            }
            catch(Exception ex) 
            { 
                respuesta.exito = false;
                respuesta.mensaje = ex.Message;
                respuesta.codigo = CodigoID.ERROR;
            }

            return Ok(respuesta);
        }

        /// <summary>
        /// Narrows the rows to one island of one station, passing EstacionId and then IslaId to the
        /// business layer.
        /// </summary>
        [HttpPost]
        public IHttpActionResult GetSelectGetValorIsla(PeticionGenerica<TabuladorIsla> Peticion) 
        {
            var respuesta = new RespuestaGenerica<TabuladorIsla>();
            try 
            {
                var lstresp = new List<TabuladorIsla>();
                var negocio = new TabuladorBusiness();
                lstresp = negocio.GetSelectValoresIsla(Peticion.Datos.EstacionId, Peticion.Datos.IslaId);

                respuesta.respuesta = lstresp;
                respuesta.exito = true;
                respuesta.mensaje = "OK";
            }
            catch(Exception ex) 
            { 
                respuesta.exito = false;
                respuesta.mensaje = ex.Message;
                respuesta.codigo = CodigoID.ERROR;
            }

            return Ok(respuesta);
        }


        /// <summary>
        /// Makes one business call per item in finalvalores. The datosusuario fields, from Id
        /// through ValorInternoTarj, are the same on every call, while Despacho, Fecha, Monto,
        /// Producto and Litros change per item.
        /// </summary>
        [HttpPost]
        public IHttpActionResult InsertSolicitudValores(PeticionGenerica<TabuladorGral> Peticion) 
        {
            var respuesta = new RespuestaGenerica<TabuladorGral>();
            try 
            {
                var tabuladorBusiness = new TabuladorBusiness();
                // conFalla becomes true once a result has exito false. From then on respuesta is
                // no longer replaced, but the loop still calls the business layer for every
                // remaining dispatch.
                bool conFalla = false;
                
                foreach(var despacho in Peticion.Datos.finalvalores)
                {
                    var resultado = tabuladorBusiness.SetTabuladorDetalleVal(Peticion.Datos.datosusuario.Id,
                                                                          Peticion.Datos.datosusuario.CodigoEstacion,
                                                                          Peticion.Datos.datosusuario.CodigoRut,
                                                                          Peticion.Datos.datosusuario.CodigoTar,
                                                                          Peticion.Datos.datosusuario.Isla,
                                                                          Peticion.Datos.datosusuario.Secuencial,
                                                                          Peticion.Datos.datosusuario.CodigoValor,
                                                                          Peticion.Datos.datosusuario.Usuario,
                                                                          Peticion.Datos.datosusuario.Moneda,
                                                                          Peticion.Datos.datosusuario.Turno,
                                                                          Peticion.Datos.datosusuario.TipoCambio,
                                                                          Peticion.Datos.datosusuario.ValorInternoTarj,
                                                                          despacho.Despacho,
                                                                          despacho.Fecha,
                                                                          despacho.Monto, //Monto
                                                                          despacho.Producto,//Producto
                                                                          despacho.Litros);//Litros
                    // la primera falla se conserva: los despachos siguientes no la ocultan
                    if (!conFalla)
                        respuesta = resultado;
                    // Take three dispatches where only the second fails. After the first,
                    // respuesta is its success and conFalla is false. After the second, respuesta
                    // is that failure and conFalla turns true. The third call still runs, but its
                    // result is dropped, and conFalla stays true because respuesta still holds the
                    // failure. If finalvalores is empty, the loop never runs and the new response
                    // is returned as built.
                    conFalla = !respuesta.exito;
                }
       
            }
            catch(Exception ex) 
            { 
                // An exception partway through the loop lands here with respuesta possibly being a
                // result that an earlier call returned. Its fields are overwritten in place, and
                // the dispatches already sent are not resent.
                respuesta.exito = false;
                respuesta.mensaje = "Ocurrió un error en SetTabuladorDetalle " + ex.Message;
                respuesta.codigo = CodigoID.ERROR;
            }

            return Ok(respuesta);
        }

        /// <summary>
        /// Updates the island of a detail line identified by Id and Secuencial, also passing the
        /// station code and date. As in ImprimirTabulador, the business method supplies the whole
        /// reply.
        /// </summary>
        [HttpPost]
        public IHttpActionResult updateIslaFajilla(PeticionGenerica<TabuladorDetalleDTO> Peticion) 
        {
            var respuesta = new RespuestaGenerica<TabuladorDetalleDTO>();
            try 
            {
                var tabuladorBusiness = new TabuladorBusiness();                
                respuesta=tabuladorBusiness.setActualizarIsla(Peticion.Datos.Id,
                                                                                Peticion.Datos.Secuencial,
                                                                                Peticion.Datos.IdIsla,                                                                         
                                                                                Peticion.Datos.CodigoEstacion,
                                                                                Peticion.Datos.Fecha);         
            }
            catch(Exception ex) 
            { 
                respuesta.exito = false;
                respuesta.mensaje = "Ocurrió un error en updateIslaFajilla " + ex.Message;
                respuesta.codigo = CodigoID.ERROR;
            }

            return Ok(respuesta);
        }

        /// <summary>
        /// Returns VentasFormaPagoTotalizado rows filtered by date range, station, shift and
        /// island. exito is true even for an empty list, and errors carry only the exception text.
        /// </summary>
        [HttpPost]
        public IHttpActionResult GetVentasFormaPagoTotalizadoTab(PeticionGenerica<DCPeticionVentasEstacionFecha> Peticion) 
        {
            var respuesta = new RespuestaGenerica<VentasFormaPagoTotalizado>();
            try 
            {
                var filtro = Peticion.Datos;
                var lstresp = new List<VentasFormaPagoTotalizado>();
                var negocio = new TabuladorBusiness();
                lstresp = negocio.GetVentasFormaPag(
                                            filtro.FechaInicial,
                                            filtro.FechaFinal, 
                                            filtro.Gasolinera, 
                                            filtro.Turno, 
                                            filtro.Isla);

                respuesta.respuesta = lstresp;
                respuesta.exito = true;
                respuesta.mensaje = "OK";
            }
            catch(Exception ex) 
            { 
                respuesta.exito = false;
                respuesta.mensaje = ex.Message;
                respuesta.codigo = CodigoID.ERROR;
            }

            return Ok(respuesta);
        }
        
        /// <summary>
        /// Takes the same filters as GetVentasFormaPagoTotalizadoTab plus Valor and returns
        /// DespachosDetalleClientes rows. An empty result still counts as success.
        /// </summary>
        [HttpPost]
        public IHttpActionResult GetVentasFormaPagoClientesDetalle(PeticionGenerica<DCPeticionVentasEstacionFecha> Peticion) 
        {
            var respuesta = new RespuestaGenerica<DespachosDetalleClientes>();
            try 
            {
                var filtro = Peticion.Datos;
                var lstresp = new List<DespachosDetalleClientes>();
                var negocio = new TabuladorBusiness();
                lstresp = negocio.GetVentasFormaPagCli(
                                            filtro.FechaInicial,
                                            filtro.FechaFinal,
                                            filtro.Gasolinera,
                                            filtro.Turno,
                                            filtro.Isla,
                                            filtro.Valor);

                respuesta.respuesta = lstresp;
                respuesta.exito = true;
                respuesta.mensaje = "OK";
            }
            catch(Exception ex) 
            { 
                respuesta.exito = false;
                respuesta.mensaje = ex.Message;
                respuesta.codigo = CodigoID.ERROR;
            }

            return Ok(respuesta);
        }
        
        
        /// <summary>
        /// Takes the date range, station and shift but no island, and returns the same
        /// DespachosDetalleClientes row type as the client-detail action above.
        /// </summary>
        [HttpPost]
        public IHttpActionResult GetVentasTotalIsla(PeticionGenerica<DCPeticionVentasEstacionFecha> Peticion) 
        {
            var respuesta = new RespuestaGenerica<DespachosDetalleClientes>();
            try 
            {
                var filtro = Peticion.Datos;
                var lstresp = new List<DespachosDetalleClientes>();
                var negocio = new TabuladorBusiness();
                lstresp = negocio.GetVentasTotIsla(
                                            filtro.FechaInicial,
                                            filtro.FechaFinal,
                                            filtro.Gasolinera,
                                            filtro.Turno);

                respuesta.respuesta = lstresp;
                respuesta.exito = true;
                respuesta.mensaje = "OK";
            }
            catch(Exception ex) 
            { 
                respuesta.exito = false;
                respuesta.mensaje = ex.Message;
                respuesta.codigo = CodigoID.ERROR;
            }

            return Ok(respuesta);
        }
        
    }
}
