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
    public class TabuladorController : ApiController
    {
        [HttpPost]
        public IHttpActionResult SetTabulador(PeticionGenerica<Tabulador> Peticion) 
        {
            var ocInternalAPIResponse = new RespuestaGenerica<TabuladorResponse>();
            try 
            {
                var tabuladorBusiness= new TabuladorBusiness();
                var tabulador= Peticion.Datos;

                var result = tabuladorBusiness.SetTabulador( tabulador.CodigoEstacion,
                                                             tabulador.FechaTabular, 
                                                             tabulador.Turno, 
                                                             tabulador.Usuario);
                if (result.exito)
                {
                    ocInternalAPIResponse.respuesta = result.respuesta;
                    ocInternalAPIResponse.exito = true;
                    ocInternalAPIResponse.mensaje = "OK";
                }
                else 
                { 
                    ocInternalAPIResponse.exito = false;
                    ocInternalAPIResponse.mensaje = "No fue posible registrar el Tabulador " + result.mensaje;
                    ocInternalAPIResponse.respuesta = result.respuesta;
                }
            }
            catch(Exception ex) 
            { 
                ocInternalAPIResponse.exito = false;
                ocInternalAPIResponse.mensaje = "Ocurrió un error en SetTabulador " + ex.Message;
                ocInternalAPIResponse.codigo = CodigoID.ERROR;
            }

            return Ok(ocInternalAPIResponse);
        }

        [HttpPost]
        public IHttpActionResult SetTabuladorDetalle(PeticionGenerica<TabuladorDetalle> Peticion) 
        {
            var ocInternalAPIResponse = new RespuestaGenerica<TabuladorResponse>();
            try 
            {
                var tabuladorBusiness = new TabuladorBusiness();
                var tabuladorDetalle = Peticion.Datos;

                var tab = tabuladorBusiness.SetTabuladorDetalle(tabuladorDetalle.Id,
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
                if (tab.exito)
                {
                    ocInternalAPIResponse.respuesta = tab.respuesta;
                    ocInternalAPIResponse.exito = true;
                    ocInternalAPIResponse.mensaje = "OK";
                }
                else 
                { 
                    ocInternalAPIResponse.exito = false;
                    ocInternalAPIResponse.mensaje = "No fue posible registrar el Tabulador " + tab.mensaje;
                    ocInternalAPIResponse.respuesta = tab.respuesta;
                }
            }
            catch(Exception ex) 
            { 
                ocInternalAPIResponse.exito = false;
                ocInternalAPIResponse.mensaje = "Ocurrió un error en SetTabuladorDetalle " + ex.Message;
                ocInternalAPIResponse.codigo = CodigoID.ERROR;
            }

            return Ok(ocInternalAPIResponse);
        }

        [HttpPost]
        public IHttpActionResult SetTabuladorDetalleEliminar(PeticionGenerica<TabuladorDetalle> Peticion) 
        {
            var ocInternalAPIResponse = new RespuestaGenerica<TabuladorResponse>();
            try 
            {
                var tabuladorBusiness = new TabuladorBusiness();
                var tabuladorDetalle = Peticion.Datos;

                var tab = tabuladorBusiness.SetTabuladorDetalleEliminar(tabuladorDetalle.Id,
                                                                        tabuladorDetalle.Secuencial,
                                                                        tabuladorDetalle.UsuarioCambio, tabuladorDetalle.IdIsla,
                                                                        tabuladorDetalle.CodigoValor, tabuladorDetalle.Despacho, tabuladorDetalle.Turno);
                if (tab.exito)
                {
                    ocInternalAPIResponse.respuesta = tab.respuesta;
                    ocInternalAPIResponse.exito = true;
                    ocInternalAPIResponse.mensaje = "OK";
                }
                else 
                { 
                    ocInternalAPIResponse.exito = false;
                    ocInternalAPIResponse.mensaje = "No fue posible registrar el Tabulador " + tab.mensaje;
                    ocInternalAPIResponse.respuesta = tab.respuesta;
                }
            }
            catch(Exception ex) 
            { 
                ocInternalAPIResponse.exito = false;
                ocInternalAPIResponse.mensaje = "Ocurrió un error en SetTabuladorDetalleEliminar " + ex.Message;
                ocInternalAPIResponse.codigo = CodigoID.ERROR;
            }

            return Ok(ocInternalAPIResponse);
        }

        [HttpPost]
        public IHttpActionResult SetTabuladorDenominacion(PeticionGenerica<DCPeticionTabuladorDenominaciones> Peticion) 
        {
            var ocInternalAPIResponse = new RespuestaGenerica<List<(string, bool)>>();
            try 
            {
                var tabuladorBusiness = new TabuladorBusiness();
                var tabuladorDenominacion = Peticion.Datos;

                var dn = tabuladorBusiness.SetTabuladorDenominacion(tabuladorDenominacion);
                
                ocInternalAPIResponse.respuesta.Add(dn);
                ocInternalAPIResponse.exito = true;
                ocInternalAPIResponse.mensaje = "OK";
            }
            catch(Exception ex) 
            { 
                ocInternalAPIResponse.exito = false;
                ocInternalAPIResponse.mensaje = "Ocurrió un error en SetTabuladorDenominacion " + ex.Message;
                ocInternalAPIResponse.codigo = CodigoID.ERROR;
            }

            return Ok(ocInternalAPIResponse);
        }

        [HttpPost]
        public IHttpActionResult SetTabuladorRecolecta(PeticionGenerica<TabuladorRecolectas> Peticion) 
        {
            var ocInternalAPIResponse = new RespuestaGenerica<TabuladorResponse>();
            try 
            {
                var tabuladorBusiness = new TabuladorBusiness();
                var recolecta = Peticion.Datos;

                var dn = tabuladorBusiness.SetTabuladorRecolecta(recolecta.IdTabulador, recolecta.CodigoValor);
                if (dn.exito)
                {
                    ocInternalAPIResponse.respuesta = dn.respuesta;
                    ocInternalAPIResponse.exito = true;
                    ocInternalAPIResponse.mensaje = "OK";
                }
                else 
                { 
                    ocInternalAPIResponse.exito = false;
                    ocInternalAPIResponse.mensaje = "No fue posible registrar el Deposito " + dn.mensaje;
                    ocInternalAPIResponse.respuesta = dn.respuesta;
                }
            }
            catch(Exception ex) 
            { 
                ocInternalAPIResponse.exito = false;
                ocInternalAPIResponse.mensaje = "Ocurrió un error en SetTabuladorRecolecta " + ex.Message;
                ocInternalAPIResponse.codigo = CodigoID.ERROR;
            }

            return Ok(ocInternalAPIResponse);
        }

        [HttpPost]
        public IHttpActionResult SetTabuladorDetalleEliminarDenominacion(PeticionGenerica<TabuladorDenominacion> Peticion) 
        {
            var ocInternalAPIResponse = new RespuestaGenerica<TabuladorResponse>();
            try 
            {
                var tabuladorBusiness = new TabuladorBusiness();
                var tabuladorDenominacion = Peticion.Datos;

                var tab = tabuladorBusiness.SetTabuladorDetalleEliminarDenominacion(
                                                                        tabuladorDenominacion.Id,
                                                                        tabuladorDenominacion.Denominacion);
                if (tab.exito)
                {
                    ocInternalAPIResponse.respuesta = tab.respuesta;
                    ocInternalAPIResponse.exito = true;
                    ocInternalAPIResponse.mensaje = "OK";
                }
                else 
                { 
                    ocInternalAPIResponse.exito = false;
                    ocInternalAPIResponse.mensaje = "No fue posible registrar el Tabulador " + tab.mensaje;
                    ocInternalAPIResponse.respuesta = tab.respuesta;
                }
            }
            catch(Exception ex) 
            { 
                ocInternalAPIResponse.exito = false;
                ocInternalAPIResponse.mensaje = "Ocurrió un error en SetTabuladorDetalleEliminarDenominacion " + ex.Message;
                ocInternalAPIResponse.codigo = CodigoID.ERROR;
            }

            return Ok(ocInternalAPIResponse);
        }

        [HttpPost]
        public IHttpActionResult getTabulador(PeticionGenerica<Tabulador> Peticion) 
        { 
            var ocInternalAPIResponse = new RespuestaGenerica<Tabulador>();
            try 
            {

                var tabuladorBusiness = new TabuladorBusiness();
                var tabulador = Peticion.Datos;

                var tab = tabuladorBusiness.getTabulador(tabulador.Id);
                if (tab != null && tab.Id > 0)
                {
                    ocInternalAPIResponse.respuesta.Add(tab);
                    ocInternalAPIResponse.exito = true;
                    ocInternalAPIResponse.mensaje = "OK";
                }
                else 
                { 
                    ocInternalAPIResponse.exito = false;
                    ocInternalAPIResponse.mensaje = "No fue posible encontrar el Tabulador ";
                    ocInternalAPIResponse.respuesta.Add(tab);
                }
            }
            catch(Exception ex) 
            { 
                ocInternalAPIResponse.exito = false;
                ocInternalAPIResponse.mensaje = "Ocurrió un error en getTabulador " + ex.Message;
                ocInternalAPIResponse.codigo = CodigoID.ERROR;
            }

            return Ok(ocInternalAPIResponse);
        }

        [HttpPost]
        public IHttpActionResult getTabuladores(PeticionGenerica<Tabulador> Peticion) 
        { 
            var ocInternalAPIResponse = new RespuestaGenerica<Tabulador>();
            try 
            {

                var tabuladorBusiness = new TabuladorBusiness();
                
                var tabulador = Peticion.Datos;

                var tab = tabuladorBusiness.getTabuladores(tabulador.CodigoEstacion, tabulador.FechaTabular.ToString("yyyy-MM-dd"), tabulador.Turno);

                if (tab.Count > 0)
                {
                    ocInternalAPIResponse.respuesta = tab;
                    ocInternalAPIResponse.exito = true;
                    ocInternalAPIResponse.mensaje = "OK";
                }
                else 
                { 
                    ocInternalAPIResponse.exito = false;
                    ocInternalAPIResponse.mensaje = "No fue posible encontrar la lista Tabuladores ";
                    ocInternalAPIResponse.respuesta = tab;
                }
            }
            catch(Exception ex) 
            { 
                ocInternalAPIResponse.exito = false;
                ocInternalAPIResponse.mensaje = "Ocurrió un error en getTabuladores " + ex.Message;
                ocInternalAPIResponse.codigo = CodigoID.ERROR;
            }

            return Ok(ocInternalAPIResponse);
        }

        [HttpPost]
        public IHttpActionResult getDenominaciones() 
        { 
            var ocInternalAPIResponse = new RespuestaGenerica<TabuladorDenominacion>();
            try 
            {

                var tabuladorBusiness = new TabuladorBusiness();

                var tab = tabuladorBusiness.getDenominaciones();

                if (tab.Count > 0)
                {
                    ocInternalAPIResponse.respuesta = tab;
                    ocInternalAPIResponse.exito = true;
                    ocInternalAPIResponse.mensaje = "OK";
                }
                else 
                { 
                    ocInternalAPIResponse.exito = false;
                    ocInternalAPIResponse.mensaje = "No fue posible encontrar el Tabulador ";
                    ocInternalAPIResponse.respuesta = tab;
                }
            }
            catch(Exception ex) 
            { 
                ocInternalAPIResponse.exito = false;
                ocInternalAPIResponse.mensaje = "Ocurrió un error en getDenominaciones " + ex.Message;
                ocInternalAPIResponse.codigo = CodigoID.ERROR;
            }

            return Ok(ocInternalAPIResponse);
        }

        [HttpPost]
        public IHttpActionResult GetDenominacionesRecolecta(PeticionGenerica<TabuladorDenominacion> Peticion) 
        { 
            var ocInternalAPIResponse = new RespuestaGenerica<TabuladorDenominacion>();
            try 
            {

                var tabuladorBusiness = new TabuladorBusiness();
                var tabuladorDenominacion = Peticion.Datos;

                var tab = tabuladorBusiness.getDenominacionesRecolecta(tabuladorDenominacion.Id,tabuladorDenominacion.IdRecolecta);

                if (tab.Count > 0)
                {
                    ocInternalAPIResponse.respuesta = tab;
                    ocInternalAPIResponse.exito = true;
                    ocInternalAPIResponse.mensaje = "OK";
                }
                else 
                { 
                    ocInternalAPIResponse.exito = false;
                    ocInternalAPIResponse.mensaje = "No fue posible encontrar el Tabulador ";
                    ocInternalAPIResponse.respuesta = tab;
                }
            }
            catch(Exception ex) 
            { 
                ocInternalAPIResponse.exito = false;
                ocInternalAPIResponse.mensaje = "Ocurrió un error en getDenominaciones " + ex.Message;
                ocInternalAPIResponse.codigo = CodigoID.ERROR;
            }

            return Ok(ocInternalAPIResponse);
        }


        [HttpPost]
        public IHttpActionResult getValores() 
        { 
            var ocInternalAPIResponse = new RespuestaGenerica<Valores>();
            try 
            {
                var tabuladorBusiness = new TabuladorBusiness();
                var tab = tabuladorBusiness.getValores();

                if (tab.Count > 0)
                {
                    ocInternalAPIResponse.respuesta = tab;
                    ocInternalAPIResponse.exito = true;
                    ocInternalAPIResponse.mensaje = "OK";
                }
                else 
                { 
                    ocInternalAPIResponse.exito = false;
                    ocInternalAPIResponse.mensaje = "No fue posible encontrar el Tabulador ";
                    ocInternalAPIResponse.respuesta = tab;
                }
            }
            catch(Exception ex) 
            { 
                ocInternalAPIResponse.exito = false;
                ocInternalAPIResponse.mensaje = "Ocurrió un error en getValores " + ex.Message;
                ocInternalAPIResponse.codigo = CodigoID.ERROR;
            }

            return Ok(ocInternalAPIResponse);
        }

        [HttpPost]
        public IHttpActionResult SetCerrarTabulador(PeticionGenerica<Tabulador> Peticion) 
        {
            var ocInternalAPIResponse = new RespuestaGenerica<TabuladorResponse>();
            try 
            {
                var tabuladorBusiness = new TabuladorBusiness();
                var tabulador= Peticion.Datos;

                var result = tabuladorBusiness.SetCerrarTabulador(tabulador.Id);
                if (result.exito)
                {
                    ocInternalAPIResponse.respuesta = result.respuesta;
                    ocInternalAPIResponse.exito = true;
                    ocInternalAPIResponse.mensaje = "OK";
                }
                else 
                { 
                    ocInternalAPIResponse.exito = false;
                    ocInternalAPIResponse.mensaje = "No fue posible Cerar el Tabulador " + result.mensaje;
                    ocInternalAPIResponse.respuesta = result.respuesta;
                }
            }
            catch(Exception ex) 
            { 
                ocInternalAPIResponse.exito = false;
                ocInternalAPIResponse.mensaje = "Ocurrió un error en SetCerrarTabulador " + ex.Message;
                ocInternalAPIResponse.codigo = CodigoID.ERROR;
            }

            return Ok(ocInternalAPIResponse);
        }

        [HttpPost]
        public IHttpActionResult SetAbrirTabulador(PeticionGenerica<Tabulador> Peticion) 
        {
            var ocInternalAPIResponse = new RespuestaGenerica<TabuladorResponse>();
            try 
            {
                var tabuladorBusiness = new TabuladorBusiness();
                var tabulador= Peticion.Datos;

                var result = tabuladorBusiness.SetAbrirTabulador(tabulador.Id);
                if (result.exito)
                {
                    ocInternalAPIResponse.respuesta = result.respuesta;
                    ocInternalAPIResponse.exito = true;
                    ocInternalAPIResponse.mensaje = "OK";
                }
                else 
                { 
                    ocInternalAPIResponse.exito = false;
                    ocInternalAPIResponse.mensaje = "No fue posible Abrir el Tabulador " + result.mensaje;
                    ocInternalAPIResponse.respuesta = result.respuesta;
                }
            }
            catch(Exception ex) 
            { 
                ocInternalAPIResponse.exito = false;
                ocInternalAPIResponse.mensaje = "Ocurrió un error en SetCerrarTabulador " + ex.Message;
                ocInternalAPIResponse.codigo = CodigoID.ERROR;
            }

            return Ok(ocInternalAPIResponse);
        }

        [HttpPost]
        public IHttpActionResult ImprimirTabulador(PeticionGenerica<Tabulador> Peticion) 
        {
            var ocInternalAPIResponse = new RespuestaGenerica<string>();
            try 
            {
                var tabuladorBusiness = new TabuladorBusiness();
                var tabulador= Peticion.Datos;

                var response = tabuladorBusiness.ImprimirTabulador(tabulador.Id);
                ocInternalAPIResponse=response;
            }
            catch(Exception ex) 
            { 
                ocInternalAPIResponse.exito = false;
                ocInternalAPIResponse.mensaje = "Ocurrió un error en ImprimirTabulador " + ex.Message;
                ocInternalAPIResponse.codigo = CodigoID.ERROR;
            }

            return Ok(ocInternalAPIResponse);
        }

        [HttpPost]
        public IHttpActionResult GetTabuladorDespachos(PeticionGenerica<DCPeticionVentasEstacionFecha> Peticion) 
        {
            var ocInternalAPIResponse = new RespuestaGenerica<TabuladorDespachos>();
            try 
            {
                var ctComparacion = Peticion.Datos;
                var lstresp = new List<TabuladorDespachos>();
                var negocio = new TabuladorBusiness();
                lstresp = negocio.GetTabuladorDespachostj(
                                            ctComparacion.FechaIni,
                                            ctComparacion.FechaFin,
                                            ctComparacion.Gasolinera,
                                            ctComparacion.Turno);

                ocInternalAPIResponse.respuesta = lstresp;
                ocInternalAPIResponse.exito = true;
                ocInternalAPIResponse.mensaje = "OK";
            }
            catch(Exception ex) 
            { 
                ocInternalAPIResponse.exito = false;
                ocInternalAPIResponse.mensaje = ex.Message;
                ocInternalAPIResponse.codigo = CodigoID.ERROR;
            }

            return Ok(ocInternalAPIResponse);
        }

        [HttpPost]
        public IHttpActionResult GetTabuladorButton(PeticionGenerica<DCPeticionVentasEstacionFecha> Peticion) 
        {
            var ocInternalAPIResponse = new RespuestaGenerica<TabuladorButton>();
            try 
            {
                var ctComparacion = Peticion.Datos;
                var lstresp = new List<TabuladorButton>();
                var negocio = new TabuladorBusiness();
                lstresp = negocio.ListTabuladorButtonGral();

                ocInternalAPIResponse.respuesta = lstresp;
                ocInternalAPIResponse.exito = true;
                ocInternalAPIResponse.mensaje = "OK";
            }
            catch(Exception ex) 
            { 
                ocInternalAPIResponse.exito = false;
                ocInternalAPIResponse.mensaje = ex.Message;
                ocInternalAPIResponse.codigo = CodigoID.ERROR;
            }

            return Ok(ocInternalAPIResponse);
        }

        [HttpPost]
        public IHttpActionResult SelectGetTabuladorButton(PeticionGenerica<TabuladorButton> Peticion) 
        {
            var ocInternalAPIResponse = new RespuestaGenerica<TabuladorButton>();
            try 
            {
                var lstresp = new List<TabuladorButton>();
                var negocio = new TabuladorBusiness();
                lstresp = negocio.GetSelectValores(Peticion.Datos.ValorCodigo);

                ocInternalAPIResponse.respuesta = lstresp;
                ocInternalAPIResponse.exito = true;
                ocInternalAPIResponse.mensaje = "OK";
            }
            catch(Exception ex) 
            { 
                ocInternalAPIResponse.exito = false;
                ocInternalAPIResponse.mensaje = ex.Message;
                ocInternalAPIResponse.codigo = CodigoID.ERROR;
            }

            return Ok(ocInternalAPIResponse);
        }


        [HttpPost]
        public IHttpActionResult GetSelectGetValorEstacion(PeticionGenerica<TabuladorEstaciones> Peticion) 
        {
            var ocInternalAPIResponse = new RespuestaGenerica<TabuladorEstaciones>();
            try 
            {
                var lstresp = new List<TabuladorEstaciones>();
                var negocio = new TabuladorBusiness();
                lstresp = negocio.GetSelectValoresEstacion(Peticion.Datos.EstacionId);

                ocInternalAPIResponse.respuesta = lstresp;
                ocInternalAPIResponse.exito = true;
                ocInternalAPIResponse.mensaje = "OK";
            }
            catch(Exception ex) 
            { 
                ocInternalAPIResponse.exito = false;
                ocInternalAPIResponse.mensaje = ex.Message;
                ocInternalAPIResponse.codigo = CodigoID.ERROR;
            }

            return Ok(ocInternalAPIResponse);
        }

        [HttpPost]
        public IHttpActionResult GetSelectGetValorIsla(PeticionGenerica<TabuladorIsla> Peticion) 
        {
            var ocInternalAPIResponse = new RespuestaGenerica<TabuladorIsla>();
            try 
            {
                var lstresp = new List<TabuladorIsla>();
                var negocio = new TabuladorBusiness();
                lstresp = negocio.GetSelectValoresIsla(Peticion.Datos.EstacionId, Peticion.Datos.IslaId);

                ocInternalAPIResponse.respuesta = lstresp;
                ocInternalAPIResponse.exito = true;
                ocInternalAPIResponse.mensaje = "OK";
            }
            catch(Exception ex) 
            { 
                ocInternalAPIResponse.exito = false;
                ocInternalAPIResponse.mensaje = ex.Message;
                ocInternalAPIResponse.codigo = CodigoID.ERROR;
            }

            return Ok(ocInternalAPIResponse);
        }


        [HttpPost]
        public IHttpActionResult InsertSolicitudValores(PeticionGenerica<TabuladorGral> Peticion) 
        {
            var ocInternalAPIResponse = new RespuestaGenerica<TabuladorGral>();
            try 
            {
                var tabuladorBusiness = new TabuladorBusiness();
                bool conFalla = false;
                
                foreach(var listval in Peticion.Datos.finalvalores)
                {
                    var tab = tabuladorBusiness.SetTabuladorDetalleVal(Peticion.Datos.datosusuario.Id,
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
                                                                          listval.Despacho,
                                                                          listval.Fecha,
                                                                          listval.Monto, //Monto
                                                                          listval.Producto,//Producto
                                                                          listval.Litros);//Litros
                    // la primera falla se conserva: los despachos siguientes no la ocultan
                    if (!conFalla)
                        ocInternalAPIResponse = tab;
                    conFalla = !ocInternalAPIResponse.exito;
                }
       
            }
            catch(Exception ex) 
            { 
                ocInternalAPIResponse.exito = false;
                ocInternalAPIResponse.mensaje = "Ocurrió un error en SetTabuladorDetalle " + ex.Message;
                ocInternalAPIResponse.codigo = CodigoID.ERROR;
            }

            return Ok(ocInternalAPIResponse);
        }

        [HttpPost]
        public IHttpActionResult updateIslaFajilla(PeticionGenerica<TabuladorDetalleDTO> Peticion) 
        {
            var ocInternalAPIResponse = new RespuestaGenerica<TabuladorDetalleDTO>();
            try 
            {
                var tabuladorBusiness = new TabuladorBusiness();                
                ocInternalAPIResponse=tabuladorBusiness.setActualizarIsla(Peticion.Datos.Id,
                                                                                Peticion.Datos.Secuencial,
                                                                                Peticion.Datos.IdIsla,                                                                         
                                                                                Peticion.Datos.CodigoEstacion,
                                                                                Peticion.Datos.Fecha);         
            }
            catch(Exception ex) 
            { 
                ocInternalAPIResponse.exito = false;
                ocInternalAPIResponse.mensaje = "Ocurrió un error en updateIslaFajilla " + ex.Message;
                ocInternalAPIResponse.codigo = CodigoID.ERROR;
            }

            return Ok(ocInternalAPIResponse);
        }

        [HttpPost]
        public IHttpActionResult GetVentasFormaPagoTotalizadoTab(PeticionGenerica<DCPeticionVentasEstacionFecha> Peticion) 
        {
            var ocInternalAPIResponse = new RespuestaGenerica<VentasFormaPagoTotalizado>();
            try 
            {
                var ctComparacion = Peticion.Datos;
                var lstresp = new List<VentasFormaPagoTotalizado>();
                var negocio = new TabuladorBusiness();
                lstresp = negocio.GetVentasFormaPag(
                                            ctComparacion.FechaInicial,
                                            ctComparacion.FechaFinal, 
                                            ctComparacion.Gasolinera, 
                                            ctComparacion.Turno, 
                                            ctComparacion.Isla);

                ocInternalAPIResponse.respuesta = lstresp;
                ocInternalAPIResponse.exito = true;
                ocInternalAPIResponse.mensaje = "OK";
            }
            catch(Exception ex) 
            { 
                ocInternalAPIResponse.exito = false;
                ocInternalAPIResponse.mensaje = ex.Message;
                ocInternalAPIResponse.codigo = CodigoID.ERROR;
            }

            return Ok(ocInternalAPIResponse);
        }
        
        [HttpPost]
        public IHttpActionResult GetVentasFormaPagoClientesDetalle(PeticionGenerica<DCPeticionVentasEstacionFecha> Peticion) 
        {
            var ocInternalAPIResponse = new RespuestaGenerica<DespachosDetalleClientes>();
            try 
            {
                var ctComparacion = Peticion.Datos;
                var lstresp = new List<DespachosDetalleClientes>();
                var negocio = new TabuladorBusiness();
                lstresp = negocio.GetVentasFormaPagCli(
                                            ctComparacion.FechaInicial,
                                            ctComparacion.FechaFinal,
                                            ctComparacion.Gasolinera,
                                            ctComparacion.Turno,
                                            ctComparacion.Isla,
                                            ctComparacion.Valor);

                ocInternalAPIResponse.respuesta = lstresp;
                ocInternalAPIResponse.exito = true;
                ocInternalAPIResponse.mensaje = "OK";
            }
            catch(Exception ex) 
            { 
                ocInternalAPIResponse.exito = false;
                ocInternalAPIResponse.mensaje = ex.Message;
                ocInternalAPIResponse.codigo = CodigoID.ERROR;
            }

            return Ok(ocInternalAPIResponse);
        }
        
        
        [HttpPost]
        public IHttpActionResult GetVentasTotalIsla(PeticionGenerica<DCPeticionVentasEstacionFecha> Peticion) 
        {
            var ocInternalAPIResponse = new RespuestaGenerica<DespachosDetalleClientes>();
            try 
            {
                var ctComparacion = Peticion.Datos;
                var lstresp = new List<DespachosDetalleClientes>();
                var negocio = new TabuladorBusiness();
                lstresp = negocio.GetVentasTotIsla(
                                            ctComparacion.FechaInicial,
                                            ctComparacion.FechaFinal,
                                            ctComparacion.Gasolinera,
                                            ctComparacion.Turno);

                ocInternalAPIResponse.respuesta = lstresp;
                ocInternalAPIResponse.exito = true;
                ocInternalAPIResponse.mensaje = "OK";
            }
            catch(Exception ex) 
            { 
                ocInternalAPIResponse.exito = false;
                ocInternalAPIResponse.mensaje = ex.Message;
                ocInternalAPIResponse.codigo = CodigoID.ERROR;
            }

            return Ok(ocInternalAPIResponse);
        }
        
    }
}
