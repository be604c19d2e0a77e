/*
 * Exposes inventory, request, movement, uniform-change, return and employee operations as POST
 * actions of a Web API controller. Each action builds a fresh InventarioBusiness, forwards
 * selected fields of the request's Datos payload to one or more of its methods, and wraps the
 * outcome in a RespuestaGenerica envelope. Lookups assign the returned list to the envelope, while
 * single-record calls and inserts append one item. Every action catches any exception thrown while
 * reading the request or calling the business layer and reports it through exito false, the
 * exception message and CodigoID.WS_UPED_NOCON, then returns Ok, so a failure still arrives as an
 * ordinary response that clients must inspect. InsertSolicitud and InsertMovimiento write a header
 * first and loop over detail rows only when the returned header id is positive.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Web.Http;
using Total.Business;
using Total.Models;
using Total.Models.Peticiones.Common;
using Total.Models.Respuestas.Common;
using Total.Models.Respuestas.RespuestasProc;
using Total.Models.Views;

namespace Total.Api.Controllers
{
    /// <summary>
    /// Holds no fields, so each action works only from its own request and the business object it
    /// creates. Web API builds a new controller per request, so nothing carries over between calls.
    /// </summary>
    public class InventarioController : ApiController
    {
        #region GETS      
        /// <summary>
        /// Looks up one employee by the integer carried in Peticion.Datos and appends the returned
        /// Empleado as one item. If Peticion itself is null, reading Datos throws inside the try,
        /// so the client gets exito false with that exception's message instead of an unhandled
        /// error.
        /// </summary>
        [HttpPost]
        public IHttpActionResult GetEmpleado(PeticionGenerica<int> Peticion)
        {
            // The envelope is created before the try so the catch block can still fill it, and the
            // single return at the end has an object to send on both paths.
            RespuestaGenerica<Empleado> respuesta = new RespuestaGenerica<Empleado>();

            try
            {
                Empleado empleado = new Empleado();
                InventarioBusiness inventarioBusiness = new InventarioBusiness();


                // The returned object is appended without inspection, so exito true means only
                // that no exception was thrown, not that a matching employee exists.
                empleado = inventarioBusiness.GetEmpleado(Peticion.Datos);

                respuesta.respuesta.Add(empleado);
                // exito and mensaje are set after the Add, so if the lookup throws they are left
                // for the catch block to fill.
                respuesta.exito = true;
                respuesta.mensaje = "OK";
            }
            catch (Exception ex)
            {
                respuesta.exito = false;
                respuesta.mensaje = ex.Message;
                // codigo is assigned only on the exception path; the success path of this action
                // never sets it.
                respuesta.codigo = CodigoID.WS_UPED_NOCON;
            }
            // Ok sends the envelope as a normal success response on both the success path and the
            // caught-exception path, so only exito tells the client what happened.
            return Ok(respuesta);
        }

        /// <summary>
        /// Follows the same shape as GetEmpleado but forwards the integer to
        /// InventarioBusiness.GetEmpleadoBuscar, and the Empleado it returns is appended as one
        /// item.
        /// </summary>
        [HttpPost]
        public IHttpActionResult GetEmpleadoBuscar(PeticionGenerica<int> Peticion)
        {
            RespuestaGenerica<Empleado> respuesta = new RespuestaGenerica<Empleado>();

            try
            {
                Empleado empleado = new Empleado();
                InventarioBusiness inventarioBusiness = new InventarioBusiness();


                empleado = inventarioBusiness.GetEmpleadoBuscar(Peticion.Datos);

                respuesta.respuesta.Add(empleado);
                respuesta.exito = true;
                respuesta.mensaje = "OK";
            }
            catch (Exception ex)
            {
                respuesta.exito = false;
                respuesta.mensaje = ex.Message;
                respuesta.codigo = CodigoID.WS_UPED_NOCON;
            }
            return Ok(respuesta);
        }

        /// <summary>
        /// Takes a SelectCambiosAnti payload and returns one SelectCambiosAnti built by the
        /// business layer. The request and the response item share a type, but only three of the
        /// request's fields are read.
        /// </summary>
        [HttpPost]
        public IHttpActionResult GetEmpleadoBuscarAnticipada(PeticionGenerica<SelectCambiosAnti> Peticion)
        {
            RespuestaGenerica<SelectCambiosAnti> respuesta = new RespuestaGenerica<SelectCambiosAnti>();

            try
            {
                SelectCambiosAnti empleado = new SelectCambiosAnti();
                InventarioBusiness inventarioBusiness = new InventarioBusiness();


                // EmpleadoId, MovimientoId and MovimientoFechaCambio are read off Peticion.Datos
                // in that argument order. A null Datos raises a NullReferenceException, which the
                // catch below reports through mensaje.
                empleado = inventarioBusiness.GetEmpleadoBuscarAnticipada(Peticion.Datos.EmpleadoId, Peticion.Datos.MovimientoId, Peticion.Datos.MovimientoFechaCambio);
                respuesta.respuesta.Add(empleado);



                respuesta.exito = true;
                respuesta.mensaje = "OK";
            }
            catch (Exception ex)
            {
                respuesta.exito = false;
                respuesta.mensaje = ex.Message;
                respuesta.codigo = CodigoID.WS_UPED_NOCON;
            }
            return Ok(respuesta);
        }


        /// <summary>
        /// Forwards the integer in Datos to GetEmpleadoOtraSolicitud and appends the single
        /// Empleado it returns. Errors are handled the same way as in the other single-record
        /// lookups.
        /// </summary>
        [HttpPost]
        public IHttpActionResult GetEmpleadoOtraSolicitud(PeticionGenerica<int> Peticion)
        {
            RespuestaGenerica<Empleado> respuesta = new RespuestaGenerica<Empleado>();

            try
            {
                Empleado empleado = new Empleado();
                InventarioBusiness inventarioBusiness = new InventarioBusiness();


                empleado = inventarioBusiness.GetEmpleadoOtraSolicitud(Peticion.Datos);

                respuesta.respuesta.Add(empleado);
                respuesta.exito = true;
                respuesta.mensaje = "OK";
            }
            catch (Exception ex)
            {
                respuesta.exito = false;
                respuesta.mensaje = ex.Message;
                respuesta.codigo = CodigoID.WS_UPED_NOCON;
            }
            return Ok(respuesta);
        }

        /// <summary>
        /// Takes no request body and returns the movement-type list supplied by the business layer.
        /// </summary>
        [HttpPost]
        public IHttpActionResult GetTipoMovimiento()
        {
            RespuestaGenerica<TipoMovimiento> respuesta = new RespuestaGenerica<TipoMovimiento>();

            try
            {
                List<TipoMovimiento> tiposMovimiento = new List<TipoMovimiento>();
                InventarioBusiness inventarioBusiness = new InventarioBusiness();


                tiposMovimiento = inventarioBusiness.GetTipoMovimiento();

                // The list is assigned rather than appended, so the response carries the business
                // layer's collection as is, and an empty result still reports exito true.
                respuesta.respuesta = tiposMovimiento;
                respuesta.exito = true;
                respuesta.mensaje = "OK";
            }
            catch (Exception ex)
            {
                respuesta.exito = false;
                respuesta.mensaje = ex.Message;
                respuesta.codigo = CodigoID.WS_UPED_NOCON;
            }
            return Ok(respuesta);
        }

        /// <summary>
        /// Returns the article list from InventarioBusiness.GetArticulo. The result replaces the
        /// envelope's list, so an empty result comes back as a success with no items.
        /// </summary>
        [HttpPost]
        public IHttpActionResult GetArticulo(PeticionGenerica<PeticionModulo> Peticion)
        {
            RespuestaGenerica<Articulo> respuesta = new RespuestaGenerica<Articulo>();

            try
            {
                List<Articulo> articulos = new List<Articulo>();
                InventarioBusiness inventarioBusiness = new InventarioBusiness();


                articulos = inventarioBusiness.GetArticulo();

                // Assigning the list hands the business layer's collection straight to the
                // serializer; if GetArticulo returned null, respuesta would be null in the posted
                // reply while exito is still true.
                respuesta.respuesta = articulos;
                respuesta.exito = true;
                respuesta.mensaje = "OK";
            }
            catch (Exception ex)
            {
                respuesta.exito = false;
                respuesta.mensaje = ex.Message;
                respuesta.codigo = CodigoID.WS_UPED_NOCON;
            }
            return Ok(respuesta);
        }

        /// <summary>
        /// Returns the area list from GetArea, assigned wholesale to the envelope. It uses the same
        /// assign-then-flag order as the other list lookups.
        /// </summary>
        [HttpPost]
        public IHttpActionResult GetArea(PeticionGenerica<PeticionModulo> Peticion)
        {
            RespuestaGenerica<Area> respuesta = new RespuestaGenerica<Area>();

            try
            {
                List<Area> areas = new List<Area>();
                InventarioBusiness inventarioBusiness = new InventarioBusiness();


                areas = inventarioBusiness.GetArea();

                respuesta.respuesta = areas;
                respuesta.exito = true;
                respuesta.mensaje = "OK";
            }
            catch (Exception ex)
            {
                respuesta.exito = false;
                respuesta.mensaje = ex.Message;
                respuesta.codigo = CodigoID.WS_UPED_NOCON;
            }
            return Ok(respuesta);
        }

        /// <summary>
        /// Returns the department list from GetDepartamento. Any exception from the business layer
        /// surfaces only as mensaje and codigo.
        /// </summary>
        [HttpPost]
        public IHttpActionResult GetDepartamento(PeticionGenerica<PeticionModulo> Peticion)
        {
            RespuestaGenerica<Departamento> respuesta = new RespuestaGenerica<Departamento>();

            try
            {
                List<Departamento> departamentos = new List<Departamento>();
                InventarioBusiness inventarioBusiness = new InventarioBusiness();


                departamentos = inventarioBusiness.GetDepartamento();

                respuesta.respuesta = departamentos;
                respuesta.exito = true;
                respuesta.mensaje = "OK";
            }
            catch (Exception ex)
            {
                respuesta.exito = false;
                respuesta.mensaje = ex.Message;
                respuesta.codigo = CodigoID.WS_UPED_NOCON;
            }
            return Ok(respuesta);
        }

        /// <summary>
        /// Returns the position list from GetPuesto, replacing the envelope's list.
        /// </summary>
        [HttpPost]
        public IHttpActionResult GetPuesto(PeticionGenerica<PeticionModulo> Peticion)
        {
            RespuestaGenerica<Puesto> respuesta = new RespuestaGenerica<Puesto>();

            try
            {
                List<Puesto> puestos = new List<Puesto>();
                InventarioBusiness inventarioBusiness = new InventarioBusiness();


                puestos = inventarioBusiness.GetPuesto();

                respuesta.respuesta = puestos;
                respuesta.exito = true;
                respuesta.mensaje = "OK";
            }
            catch (Exception ex)
            {
                respuesta.exito = false;
                respuesta.mensaje = ex.Message;
                respuesta.codigo = CodigoID.WS_UPED_NOCON;
            }
            return Ok(respuesta);
        }

        /// <summary>
        /// The action is named GetEmpresas while the business method it calls is GetEmpresa. The
        /// company list that method returns replaces the envelope's list.
        /// </summary>
        [HttpPost]
        public IHttpActionResult GetEmpresas(PeticionGenerica<PeticionModulo> Peticion)
        {
            RespuestaGenerica<Empresa> respuesta = new RespuestaGenerica<Empresa>();

            try
            {
                List<Empresa> empresas = new List<Empresa>();
                InventarioBusiness inventarioBusiness = new InventarioBusiness();


                empresas = inventarioBusiness.GetEmpresa();

                respuesta.respuesta = empresas;
                respuesta.exito = true;
                respuesta.mensaje = "OK";
            }
            catch (Exception ex)
            {
                respuesta.exito = false;
                respuesta.mensaje = ex.Message;
                respuesta.codigo = CodigoID.WS_UPED_NOCON;
            }
            return Ok(respuesta);
        }

        /// <summary>
        /// Returns the Estaciones list from GetEstacion, assigned wholesale to the envelope.
        /// </summary>
        [HttpPost]
        public IHttpActionResult GetEstacion(PeticionGenerica<PeticionModulo> Peticion)
        {
            RespuestaGenerica<Estaciones> respuesta = new RespuestaGenerica<Estaciones>();

            try
            {
                List<Estaciones> estaciones = new List<Estaciones>();
                InventarioBusiness inventarioBusiness = new InventarioBusiness();


                estaciones = inventarioBusiness.GetEstacion();

                respuesta.respuesta = estaciones;
                respuesta.exito = true;
                respuesta.mensaje = "OK";
            }
            catch (Exception ex)
            {
                respuesta.exito = false;
                respuesta.mensaje = ex.Message;
                respuesta.codigo = CodigoID.WS_UPED_NOCON;
            }
            return Ok(respuesta);
        }

        /// <summary>
        /// Creates a request header from Datos.Solicitud, then one detail row for each entry of
        /// Datos.SolicitudDetalle, all tied to the header id that the business layer returns.
        /// </summary>
        [HttpPost]
        public IHttpActionResult InsertSolicitud(PeticionGenerica<SolicitudRH> Peticion)
        {
            RespuestaGenerica<int> respuesta = new RespuestaGenerica<int>();
            // Starts at 0 so that the positive-id test below treats a header insert yielding 0 or
            // a negative value as a failure.
            int solicitudId = 0;
            try
            {
                InventarioBusiness inventarioBusiness = new InventarioBusiness();

                // Only the date, employee, state and observation fields of the header are sent;
                // the new request id comes back as the return value.
                solicitudId = inventarioBusiness.InsertSolicitud(Peticion.Datos.Solicitud.SolicitudFecha, Peticion.Datos.Solicitud.EmpleadoId, Peticion.Datos.Solicitud.EstadoSolicitudId, Peticion.Datos.Solicitud.SolicitudObservaciones);

                // A positive id is the only signal that the header exists. For example, a returned
                // 42 is appended and each detail is inserted under 42, while a returned 0 skips
                // every detail and reports the fixed insert-problem message.
                if (solicitudId > 0)
                {
                    // The id is appended before the details are written. If a detail insert
                    // throws, the response still carries the id alongside exito false, and this
                    // method does not undo the header or the details already written.
                    respuesta.respuesta.Add(solicitudId);
                    // An empty SolicitudDetalle inserts the header alone and still reports
                    // success. A null one makes foreach throw after the header is already
                    // inserted.
                    foreach (var detalle in Peticion.Datos.SolicitudDetalle)
                    {
                        inventarioBusiness.InsertSolicitudDetalle(solicitudId, detalle.ArticuloId, detalle.SolicitudDetalleArticuloDescr,
                      detalle.SolicitudDetalleArticuloCantidad, detalle.TipoMovimientoId, detalle.SolicitudDetalleArticuloTipoDescr, detalle.SolicitudDetalleFecha, detalle.SolicitudDetalleObservaciones, detalle.EstadoSolicitudId);
                    }
                    respuesta.exito = true;
                    respuesta.mensaje = "OK";
                }
                else
                {
                    // This path leaves codigo unassigned; only the catch block sets
                    // CodigoID.WS_UPED_NOCON.
                    respuesta.exito = false;
                    respuesta.mensaje = "Ocurrió un problema al insertar";
                }

            }
            catch (Exception ex)
            {
                respuesta.exito = false;
                respuesta.mensaje = ex.Message;
                respuesta.codigo = CodigoID.WS_UPED_NOCON;
            }
            return Ok(respuesta);
        }

        /// <summary>
        /// Receives a SolicitudesView only to read its gasolinera value. That value is the sole
        /// argument passed to GetRecepcionSolicitud, and the resulting list replaces the envelope's
        /// list.
        /// </summary>
        [HttpPost]
        public IHttpActionResult GetSolicitudes(PeticionGenerica<SolicitudesView> Peticion) 
        {
            RespuestaGenerica<SolicitudesView> respuesta = new RespuestaGenerica<SolicitudesView>();

            try
            {
                List<SolicitudesView> solicitudes = new List<SolicitudesView>();
                InventarioBusiness inventarioBusiness = new InventarioBusiness();

                
                // The response rows are also SolicitudesView, so the client can post back a row it
                // received; only gasolinera is read from it.
                solicitudes = inventarioBusiness.GetRecepcionSolicitud(Peticion.Datos.gasolinera);

                respuesta.respuesta = solicitudes;
                respuesta.exito = true;
                respuesta.mensaje = "OK";
            }
            catch (Exception ex)
            {
                respuesta.exito = false;
                respuesta.mensaje = ex.Message;
                respuesta.codigo = CodigoID.WS_UPED_NOCON;
            }
            return Ok(respuesta);
        }


        /// <summary>
        /// Takes no request body and returns the inventory quantity list produced by
        /// GetInventarioCantidades.
        /// </summary>
        [HttpPost]
        public IHttpActionResult GetSelectInventario()
        {
            RespuestaGenerica<InventarioView> respuesta = new RespuestaGenerica<InventarioView>();

            try
            {
                List<InventarioView> inventario = new List<InventarioView>();
                InventarioBusiness inventarioBusiness = new InventarioBusiness();


                inventario = inventarioBusiness.GetInventarioCantidades();

                respuesta.respuesta = inventario;
                respuesta.exito = true;
                respuesta.mensaje = "OK";
            }
            catch (Exception ex)
            {
                respuesta.exito = false;
                respuesta.mensaje = ex.Message;
                respuesta.codigo = CodigoID.WS_UPED_NOCON;
            }
            return Ok(respuesta);
        }

        /// <summary>
        /// Reads SolDetalleId from a RespuestaSolicitud payload and returns the
        /// RecepcionSolicitudDetalle rows the business layer lists for that value.
        /// </summary>
        [HttpPost]
        public IHttpActionResult GetRecepcionSolicitudDetalle(PeticionGenerica<RespuestaSolicitud> Peticion)
        {
            RespuestaGenerica<RecepcionSolicitudDetalle> respuesta = new RespuestaGenerica<RecepcionSolicitudDetalle>();

            try
            {
                List<RecepcionSolicitudDetalle> detalles = new List<RecepcionSolicitudDetalle>();
                InventarioBusiness inventarioBusiness = new InventarioBusiness();


                detalles = inventarioBusiness.GetRecepcionSolicitudDetalle(Peticion.Datos.SolDetalleId);

                respuesta.respuesta = detalles;
                respuesta.exito = true;
                respuesta.mensaje = "OK";
            }
            catch (Exception ex)
            {
                respuesta.exito = false;
                respuesta.mensaje = ex.Message;
                respuesta.codigo = CodigoID.WS_UPED_NOCON;
            }
            return Ok(respuesta);
        }

        /// <summary>
        /// Passes only SolDetalleId to InventarioBusiness.CancelarSolicitud and returns the
        /// CancelarSolicitud object it hands back as one list item. CancelarSolicitudMovimiento and
        /// CancelarSolicitudAutor below follow the same shape with different business methods.
        /// </summary>
        [HttpPost]
        public IHttpActionResult CancelarSolicitud(PeticionGenerica<CancelarSolicitud> Peticion)
        {
            RespuestaGenerica<CancelarSolicitud> respuesta = new RespuestaGenerica<CancelarSolicitud>();

            try
            {
                CancelarSolicitud cancelacion = new CancelarSolicitud();
                InventarioBusiness inventarioBusiness = new InventarioBusiness();


                // The request and the response share the CancelarSolicitud type, but the response
                // item is whatever the business layer builds, not the posted payload.
                cancelacion = inventarioBusiness.CancelarSolicitud(Peticion.Datos.SolDetalleId);

                respuesta.respuesta.Add(cancelacion);
                respuesta.exito = true;
                respuesta.mensaje = "OK";
            }
            catch (Exception ex)
            {
                respuesta.exito = false;
                respuesta.mensaje = ex.Message;
                respuesta.codigo = CodigoID.WS_UPED_NOCON;
            }
            return Ok(respuesta);
        }

        /// <summary>
        /// Follows the InsertSolicitud pattern for movements: it writes a header from
        /// Datos.Movimiento, then one detail for each Datos.MovimientoDetalle entry under the
        /// returned movement id.
        /// </summary>
        [HttpPost]
        public IHttpActionResult InsertMovimiento(PeticionGenerica<MovimientoSolicitud> Peticion)
        {
            RespuestaGenerica<int> respuesta = new RespuestaGenerica<int>();
            // Initialised to 0 so that only a positive id from the business layer opens the detail
            // loop.
            int movimientoId = 0;
            try
            {
                InventarioBusiness inventarioBusiness = new InventarioBusiness();

                // The header's SolicitudId is sent here, and each detail also carries its own
                // SolicitudId. The two values are forwarded exactly as the client sends them, with
                // no check that they match.
                movimientoId = inventarioBusiness.InsertMovimiento(Peticion.Datos.Movimiento.MovimientoFecha,Peticion.Datos.Movimiento.SolicitudId, Peticion.Datos.Movimiento.EmpleadoId, 
                    Peticion.Datos.Movimiento.EstadoSolicitudId, Peticion.Datos.Movimiento.MovimientoObservaciones);

                // As with requests, a returned id of 0 or less skips every detail and reports the
                // fixed insert-problem message without setting codigo.
                if (movimientoId > 0)
                {
                    respuesta.respuesta.Add(movimientoId);
                    // Details are inserted in list order. A throw partway through leaves the
                    // movement id in the response and the earlier rows as already written.
                    foreach (var detalle in Peticion.Datos.MovimientoDetalle)
                    {
                        inventarioBusiness.InsertMovimientoDetalle(movimientoId, detalle.SolicitudId, detalle.ArticuloId, detalle.MovimientoDetalleArticuloDescr,
                      detalle.MovimientoDetalleArticuloCantidad, detalle.TipoMovimientoId, detalle.MovimientoDetalleArticuloTipoDescr, detalle.MovimientoDetalleFecha, detalle.MovimientoDetalleObservaciones, detalle.EstadoSolicitudId);
                    }                    
                    respuesta.exito = true;
                    respuesta.mensaje = "OK";
                }
                else
                {
                    respuesta.exito = false;
                    respuesta.mensaje = "Ocurrió un problema al insertar";
                }

            }
            catch (Exception ex)
            {
                respuesta.exito = false;
                respuesta.mensaje = ex.Message;
                respuesta.codigo = CodigoID.WS_UPED_NOCON;
            }
            return Ok(respuesta);
        }

        /// <summary>
        /// Sends the header fields, including an existing MovimientoId, to AutorizarMovimiento,
        /// then makes one AutorizarMovimientoDetalle call per detail, keyed by the id the header
        /// call returns.
        /// </summary>
        [HttpPost]
        public IHttpActionResult AutorizarMovimiento(PeticionGenerica<AutorizarMovimientoSol> Peticion)
        {
            RespuestaGenerica<int> respuesta = new RespuestaGenerica<int>();
            try
            {
                InventarioBusiness inventarioBusiness = new InventarioBusiness();

                // There is no positive-id test here, unlike InsertMovimiento. Whatever id comes
                // back, 0 included, is appended and used for every detail call.
                int movimientoId = inventarioBusiness.AutorizarMovimiento(Peticion.Datos.movimiento.MovimientoFecha,Peticion.Datos.movimiento.MovimientoId, Peticion.Datos.movimiento.SolicitudId, Peticion.Datos.movimiento.EmpleadoId,
                    Peticion.Datos.movimiento.EstadoSolicitudId, Peticion.Datos.movimiento.MovimientoObservaciones);

                
                    respuesta.respuesta.Add(movimientoId);
                    // The payload exposes lower-case movimiento and movimientoDetalle properties,
                    // unlike the capitalised Movimiento and MovimientoDetalle of
                    // MovimientoSolicitud. An empty detail list authorizes the header alone.
                    foreach (var detalle in Peticion.Datos.movimientoDetalle)
                    {
                        inventarioBusiness.AutorizarMovimientoDetalle(movimientoId, detalle.SolicitudId, detalle.ArticuloId, detalle.MovimientoDetalleArticuloDescr,
                      detalle.MovimientoDetalleArticuloCantidad, detalle.TipoMovimientoId, detalle.MovimientoDetalleArticuloTipoDescr, detalle.MovimientoDetalleFecha, detalle.MovimientoDetalleObservaciones, detalle.EstadoSolicitudId);
                    }
                    respuesta.exito = true;
                    respuesta.mensaje = "OK";
               

            }
            catch (Exception ex)
            {
                respuesta.exito = false;
                respuesta.mensaje = ex.Message;
                respuesta.codigo = CodigoID.WS_UPED_NOCON;
            }
            return Ok(respuesta);
        }

        /// <summary>
        /// Uses the same RespuestaSolicitud request type as GetRecepcionSolicitudDetalle and
        /// likewise sends only SolDetalleId, but returns RecepcionMovimientoDetalle rows from
        /// GetRecepcionMovimientoDetalle.
        /// </summary>
        [HttpPost]
        public IHttpActionResult GetRecepcionMovimientoDetalle(PeticionGenerica<RespuestaSolicitud> Peticion)
        {
            RespuestaGenerica<RecepcionMovimientoDetalle> respuesta = new RespuestaGenerica<RecepcionMovimientoDetalle>();

            try
            {
                List<RecepcionMovimientoDetalle> detalles = new List<RecepcionMovimientoDetalle>();
                InventarioBusiness inventarioBusiness = new InventarioBusiness();


                detalles = inventarioBusiness.GetRecepcionMovimientoDetalle(Peticion.Datos.SolDetalleId);

                respuesta.respuesta = detalles;
                respuesta.exito = true;
                respuesta.mensaje = "OK";
            }
            catch (Exception ex)
            {
                respuesta.exito = false;
                respuesta.mensaje = ex.Message;
                respuesta.codigo = CodigoID.WS_UPED_NOCON;
            }
            return Ok(respuesta);
        }

        /// <summary>
        /// Forwards ten payload fields, from MovimientoDetalleId through
        /// MovimientoDetalleObservaciones, to InventarioBusiness.EliminarArticulos and returns the
        /// object it hands back as one list item. DevolucionArticulos and DevolucionArticulosdb
        /// pass the same ten fields in the same order.
        /// </summary>
        [HttpPost]
        public IHttpActionResult EliminarArticulos(PeticionGenerica<EliminarArticulos> Peticion)
        {
            RespuestaGenerica<EliminarArticulos> respuesta = new RespuestaGenerica<EliminarArticulos>();

            try
            {
                EliminarArticulos eliminado = new EliminarArticulos();
                InventarioBusiness inventarioBusiness = new InventarioBusiness();


                // The whole detail row is sent, not just its id, so the client has to post back
                // every field it received for the row it is removing.
                eliminado = inventarioBusiness.EliminarArticulos(Peticion.Datos.MovimientoDetalleId, Peticion.Datos.MovimientoId, Peticion.Datos.SolicitudId,
                    Peticion.Datos.ArticuloId, Peticion.Datos.MovimientoDetalleArticuloDescr, Peticion.Datos.MovimientoDetalleArticuloCantidad,
                    Peticion.Datos.TipoMovimientoId, Peticion.Datos.MovimientoDetalleArticuloTipoDescr, Peticion.Datos.MovimientoDetalleFecha, Peticion.Datos.MovimientoDetalleObservaciones);

                respuesta.respuesta.Add(eliminado);
                respuesta.exito = true;
                respuesta.mensaje = "OK";
            }
            catch (Exception ex)
            {
                respuesta.exito = false;
                respuesta.mensaje = ex.Message;
                respuesta.codigo = CodigoID.WS_UPED_NOCON;
            }
            return Ok(respuesta);
        }

        /// <summary>
        /// Returns InventarioCantidadesView rows for the InventarioId carried in a
        /// RespuestaInventarioCantidad payload.
        /// </summary>
        [HttpPost]
        public IHttpActionResult GetSelectInventarioDetalle(PeticionGenerica<RespuestaInventarioCantidad> Peticion)
        {
            RespuestaGenerica<InventarioCantidadesView> respuesta = new RespuestaGenerica<InventarioCantidadesView>();

            try
            {
                List<InventarioCantidadesView> detalles = new List<InventarioCantidadesView>();
                InventarioBusiness inventarioBusiness = new InventarioBusiness();


                detalles = inventarioBusiness.GetSelectInventarioDetalle(Peticion.Datos.InventarioId);

                respuesta.respuesta = detalles;
                respuesta.exito = true;
                respuesta.mensaje = "OK";
            }
            catch (Exception ex)
            {
                respuesta.exito = false;
                respuesta.mensaje = ex.Message;
                respuesta.codigo = CodigoID.WS_UPED_NOCON;
            }
            return Ok(respuesta);
        }

        /// <summary>
        /// Records an in-transit quantity through InsertInventarioCantidadesTransito. The action
        /// name and the business method name differ.
        /// </summary>
        [HttpPost]
        public IHttpActionResult InsertInventarioDetalle(PeticionGenerica<InventarioCantidadesTransito> Peticion)
        {
            RespuestaGenerica<int> respuesta = new RespuestaGenerica<int>();
            int resultado = 0;
            try
            {
                InventarioBusiness inventarioBusiness = new InventarioBusiness();

                // Six payload fields are sent, in this order: inventory, article, movement type,
                // date, quantity and state.
                resultado = inventarioBusiness.InsertInventarioCantidadesTransito(Peticion.Datos.InventarioId, Peticion.Datos.ArticuloId,
                    Peticion.Datos.TipoMovimientoId, Peticion.Datos.InventarioDetalleTransitoFecha, Peticion.Datos.InventarioDetalleTransitoCantidad, Peticion.Datos.EstadoSolicitudId);

                // The integer result is appended without checking its value, so a 0 from the
                // business layer is still reported with exito true.
                respuesta.respuesta.Add(resultado);
                respuesta.exito = true;
                respuesta.mensaje = "OK";
            }
            catch (Exception ex)
            {
                respuesta.exito = false;
                respuesta.mensaje = ex.Message;
                respuesta.codigo = CodigoID.WS_UPED_NOCON;
            }
            return Ok(respuesta);
        }

        /// <summary>
        /// Lists transit rows for an InventarioId. It reuses RespuestaInventarioCantidad, the same
        /// request type as GetSelectInventarioDetalle, and reads only InventarioId from it.
        /// </summary>
        [HttpPost]
        public IHttpActionResult SelectInventarioCantidadesTransitoDetalle(PeticionGenerica<RespuestaInventarioCantidad> Peticion)
        {
            RespuestaGenerica<InventarioCantidadesTransitoDetalle> respuesta = new RespuestaGenerica<InventarioCantidadesTransitoDetalle>();
            try
            {
                List<InventarioCantidadesTransitoDetalle> transitos = new List<InventarioCantidadesTransitoDetalle>();
                InventarioBusiness inventarioBusiness = new InventarioBusiness();


                transitos = inventarioBusiness.SelectInventarioCantidadesTransitoDetalle(Peticion.Datos.InventarioId);

                respuesta.respuesta = transitos;
                respuesta.exito = true;
                respuesta.mensaje = "OK";
            }
            catch (Exception ex)
            {
                respuesta.exito = false;
                respuesta.mensaje = ex.Message;
                respuesta.codigo = CodigoID.WS_UPED_NOCON;
            }
            return Ok(respuesta);
        }

        /// <summary>
        /// Lists entry rows keyed by InventarioDetalleTransitoId, so the key is one transit row
        /// rather than a whole inventory.
        /// </summary>
        [HttpPost]
        public IHttpActionResult SelectInventarioCantidadesEntradaDetalle(PeticionGenerica<RespuestaInventarioCantidadEntrada> Peticion)
        {
            RespuestaGenerica<InventarioCantidadesEntradaDetalle> respuesta = new RespuestaGenerica<InventarioCantidadesEntradaDetalle>();
            try
            {
                List<InventarioCantidadesEntradaDetalle> entradas = new List<InventarioCantidadesEntradaDetalle>();
                InventarioBusiness inventarioBusiness = new InventarioBusiness();


                entradas = inventarioBusiness.SelectInventarioCantidadesEntradaDetalle(Peticion.Datos.InventarioDetalleTransitoId);

                respuesta.respuesta = entradas;
                respuesta.exito = true;
                respuesta.mensaje = "OK";
            }
            catch (Exception ex)
            {
                respuesta.exito = false;
                respuesta.mensaje = ex.Message;
                respuesta.codigo = CodigoID.WS_UPED_NOCON;
            }
            return Ok(respuesta);
        }

        /// <summary>
        /// Takes no request body and returns the Proveedor list from GetProveedor, assigned
        /// wholesale to the envelope.
        /// </summary>
        [HttpPost]
        public IHttpActionResult GetProveedor()
        {
            RespuestaGenerica<Proveedor> respuesta = new RespuestaGenerica<Proveedor>();
            try
            {
                List<Proveedor> proveedores = new List<Proveedor>();
                InventarioBusiness inventarioBusiness = new InventarioBusiness();


                proveedores = inventarioBusiness.GetProveedor();

                respuesta.respuesta = proveedores;
                respuesta.exito = true;
                respuesta.mensaje = "OK";
            }
            catch (Exception ex)
            {
                respuesta.exito = false;
                respuesta.mensaje = ex.Message;
                respuesta.codigo = CodigoID.WS_UPED_NOCON;
            }
            return Ok(respuesta);
        }

        /// <summary>
        /// Records a received quantity through InsertInventarioCantidadesEntrada. It sends the
        /// transit id, inventory, article, movement type, date, quantity, AlmacenId, ProveedorId,
        /// NoOrden and NoFactura, in that order.
        /// </summary>
        [HttpPost]
        public IHttpActionResult InventarioCantidadesEntrada(PeticionGenerica<InventarioCantidadesEntrada> Peticion)
        {
            RespuestaGenerica<int> respuesta = new RespuestaGenerica<int>();
            int resultado = 0;
            try
            {
                InventarioBusiness inventarioBusiness = new InventarioBusiness();

                resultado = inventarioBusiness.InsertInventarioCantidadesEntrada(Peticion.Datos.InventarioDetalleTransitoId, Peticion.Datos.InventarioId, Peticion.Datos.ArticuloId,
                  Peticion.Datos.TipoMovimientoId, Peticion.Datos.InventarioDetalleEntradaFecha, Peticion.Datos.InventarioDetalleEntradaCantidad, Peticion.Datos.AlmacenId, Peticion.Datos.ProveedorId, Peticion.Datos.NoOrden, Peticion.Datos.NoFactura);

                // As with the transit insert, the returned integer is appended unchecked, and
                // success depends only on no exception being thrown.
                respuesta.respuesta.Add(resultado);
                respuesta.exito = true;
                respuesta.mensaje = "OK";
            }
            catch (Exception ex)
            {
                respuesta.exito = false;
                respuesta.mensaje = ex.Message;
                respuesta.codigo = CodigoID.WS_UPED_NOCON;
            }
            return Ok(respuesta);
        }

        /// <summary>
        /// Sends the full transit row, all seven fields and not just its id, to
        /// EliminarInventarioTransito, and appends the integer result.
        /// </summary>
        [HttpPost]
        public IHttpActionResult EliminarInventarioTransito(PeticionGenerica<EliminarInventarioTransito> Peticion)
        {
            RespuestaGenerica<int> respuesta = new RespuestaGenerica<int>();
            int eliminado = 0;
            try
            {
                InventarioBusiness inventarioBusiness = new InventarioBusiness();

                // The argument order matches InsertInventarioDetalle, with
                // InventarioDetalleTransitoId added in front, so both calls describe the same row
                // shape.
                eliminado = inventarioBusiness.EliminarInventarioTransito(Peticion.Datos.InventarioDetalleTransitoId, Peticion.Datos.InventarioId, Peticion.Datos.ArticuloId,
                    Peticion.Datos.TipoMovimientoId, Peticion.Datos.InventarioDetalleTransitoFecha, Peticion.Datos.InventarioDetalleTransitoCantidad, Peticion.Datos.EstadoSolicitudId);

                respuesta.respuesta.Add(eliminado);
                respuesta.exito = true;
                respuesta.mensaje = "OK";
            }
            catch (Exception ex)
            {
                respuesta.exito = false;
                respuesta.mensaje = ex.Message;
                respuesta.codigo = CodigoID.WS_UPED_NOCON;
            }
            return Ok(respuesta);

        }

        /// <summary>
        /// Forwards Ejercicio, Periodo and gasolinera from a SelectCambios payload to
        /// GetSelectCambiosInv. The same SelectCambios type is used for each returned row.
        /// </summary>
        [HttpPost]
        public IHttpActionResult GetSelectCambios(PeticionGenerica<SelectCambios> Peticion)
        {
            RespuestaGenerica<SelectCambios> respuesta = new RespuestaGenerica<SelectCambios>();

            try
            {
                List<SelectCambios> cambios = new List<SelectCambios>();
                InventarioBusiness inventarioBusiness = new InventarioBusiness();

                cambios = inventarioBusiness.GetSelectCambiosInv(Peticion.Datos.Ejercicio, Peticion.Datos.Periodo, Peticion.Datos.gasolinera);

                respuesta.respuesta = cambios;
                respuesta.exito = true;
                respuesta.mensaje = "OK";
            }
            catch (Exception ex)
            {
                respuesta.exito = false;
                respuesta.mensaje = ex.Message;
                respuesta.codigo = CodigoID.WS_UPED_NOCON;
            }
            return Ok(respuesta);
        }

        /// <summary>
        /// Uses the same SelectCambios request type as GetSelectCambios but sends only EmpleadoId,
        /// to GetSelectCambiosInvAnticipada. The period and gasolinera fields of the payload are
        /// not read here.
        /// </summary>
        [HttpPost]
        public IHttpActionResult GetSelectEntregaAnti(PeticionGenerica<SelectCambios> Peticion)
        {
            RespuestaGenerica<SelectCambios> respuesta = new RespuestaGenerica<SelectCambios>();

            try
            {
                List<SelectCambios> cambios = new List<SelectCambios>();
                InventarioBusiness inventarioBusiness = new InventarioBusiness();

                cambios = inventarioBusiness.GetSelectCambiosInvAnticipada(Peticion.Datos.EmpleadoId);

                respuesta.respuesta = cambios;
                respuesta.exito = true;
                respuesta.mensaje = "OK";
            }
            catch (Exception ex)
            {
                respuesta.exito = false;
                respuesta.mensaje = ex.Message;
                respuesta.codigo = CodigoID.WS_UPED_NOCON;
            }
            return Ok(respuesta);
        }

        /// <summary>
        /// Returns rows for a given Ejercicio and Periodo from GetRecepcionCambioEncabezado.
        /// Although the action name ends in Detalle, the list holds RecepcionCambioEncabezado
        /// items.
        /// </summary>
        [HttpPost]
        public IHttpActionResult SelectRecepcionCambioDetalle(PeticionGenerica<RespuestaCambioEncabezado> Peticion)
        {
            RespuestaGenerica<RecepcionCambioEncabezado> respuesta = new RespuestaGenerica<RecepcionCambioEncabezado>();
            try
            {
                List<RecepcionCambioEncabezado> encabezados = new List<RecepcionCambioEncabezado>();
                InventarioBusiness inventarioBusiness = new InventarioBusiness();

                encabezados = inventarioBusiness.GetRecepcionCambioEncabezado(Peticion.Datos.Ejercicio, Peticion.Datos.Periodo);

                respuesta.respuesta = encabezados;
                respuesta.exito = true;
                respuesta.mensaje = "OK";
            }
            catch (Exception ex)
            {
                respuesta.exito = false;
                respuesta.mensaje = ex.Message;
                respuesta.codigo = CodigoID.WS_UPED_NOCON;
            }
            return Ok(respuesta);
        }

        /// <summary>
        /// Uses the same request and response types as SelectRecepcionCambioDetalle, but the lookup
        /// is keyed by EmpleadoId and MovimientoId through GetRecepcionCambioEncabezadoAnti.
        /// </summary>
        [HttpPost]
        public IHttpActionResult SelectRecepcionCambioDetalleAnti(PeticionGenerica<RespuestaCambioEncabezado> Peticion)
        {
            RespuestaGenerica<RecepcionCambioEncabezado> respuesta = new RespuestaGenerica<RecepcionCambioEncabezado>();
            try
            {
                List<RecepcionCambioEncabezado> encabezados = new List<RecepcionCambioEncabezado>();
                InventarioBusiness inventarioBusiness = new InventarioBusiness();

                encabezados = inventarioBusiness.GetRecepcionCambioEncabezadoAnti(Peticion.Datos.EmpleadoId, Peticion.Datos.MovimientoId);

                respuesta.respuesta = encabezados;
                respuesta.exito = true;
                respuesta.mensaje = "OK";
            }
            catch (Exception ex)
            {
                respuesta.exito = false;
                respuesta.mensaje = ex.Message;
                respuesta.codigo = CodigoID.WS_UPED_NOCON;
            }
            return Ok(respuesta);
        }

        /// <summary>
        /// Hands the whole MovimientoCambioSolicitud payload to the business layer in one call, so
        /// any header and detail handling happens there rather than in this controller.
        /// </summary>
        [HttpPost]
        public IHttpActionResult InsertCambioMovimiento(PeticionGenerica<MovimientoCambioSolicitud> Peticion)
        {
            RespuestaGenerica<int> respuesta = new RespuestaGenerica<int>();
            try
            {
                InventarioBusiness inventarioBusiness = new InventarioBusiness();

                    // The returned id is appended without a positive-id test, so a 0 still comes
                    // back with exito true.
                    int movimientoId = inventarioBusiness.InsertCambioMovimiento(Peticion.Datos);
                    respuesta.respuesta.Add(movimientoId);
                    respuesta.exito = true;
                    respuesta.mensaje = "OK";
             

            }
            catch (Exception ex)
            {
                respuesta.exito = false;
                respuesta.mensaje = ex.Message;
                respuesta.codigo = CodigoID.WS_UPED_NOCON;
            }
            return Ok(respuesta);
        }

        /// <summary>
        /// Takes no request body and returns the ReporteMovimientoEmpleado list from
        /// GetMovimientoEmpleado.
        /// </summary>
        [HttpPost]
        public IHttpActionResult GetListMovimientoEmpleado()
        {
            RespuestaGenerica<ReporteMovimientoEmpleado> respuesta = new RespuestaGenerica<ReporteMovimientoEmpleado>();

            try
            {
                List<ReporteMovimientoEmpleado> movimientos = new List<ReporteMovimientoEmpleado>();
                InventarioBusiness inventarioBusiness = new InventarioBusiness();


                movimientos = inventarioBusiness.GetMovimientoEmpleado();

                respuesta.respuesta = movimientos;
                respuesta.exito = true;
                respuesta.mensaje = "OK";
            }
            catch (Exception ex)
            {
                respuesta.exito = false;
                respuesta.mensaje = ex.Message;
                respuesta.codigo = CodigoID.WS_UPED_NOCON;
            }
            return Ok(respuesta);
        }

        /// <summary>
        /// Sends the EmpleadoId from a RecepcionCambioUniforme payload to GetRecepcionCambioUni.
        /// The response rows are of the same type as the request.
        /// </summary>
        [HttpPost]
        public IHttpActionResult SelectEmpleadoCambioUniforme(PeticionGenerica<RecepcionCambioUniforme> Peticion)
        {
            RespuestaGenerica<RecepcionCambioUniforme> respuesta = new RespuestaGenerica<RecepcionCambioUniforme>();

            try
            {
                List<RecepcionCambioUniforme> uniformes = new List<RecepcionCambioUniforme>();
                InventarioBusiness inventarioBusiness = new InventarioBusiness();


                uniformes = inventarioBusiness.GetRecepcionCambioUni(Peticion.Datos.EmpleadoId);

                respuesta.respuesta = uniformes;
                respuesta.exito = true;
                respuesta.mensaje = "OK";
            }
            catch (Exception ex)
            {
                respuesta.exito = false;
                respuesta.mensaje = ex.Message;
                respuesta.codigo = CodigoID.WS_UPED_NOCON;
            }
            return Ok(respuesta);
        }


        /// <summary>
        /// Removes one uniform detail, identified only by EmpleadoUniformesDetalleId, and returns
        /// the EliminarCambioUniformes object from EliminarUniforme as one item.
        /// </summary>
        [HttpPost]
        public IHttpActionResult EliminarUniformes(PeticionGenerica<EliminarCambioUniformes> Peticion)
        {
            RespuestaGenerica<EliminarCambioUniformes> respuesta = new RespuestaGenerica<EliminarCambioUniformes>();

            try
            {
                EliminarCambioUniformes eliminado = new EliminarCambioUniformes();
                InventarioBusiness inventarioBusiness = new InventarioBusiness();


                eliminado = inventarioBusiness.EliminarUniforme(Peticion.Datos.EmpleadoUniformesDetalleId);

                respuesta.respuesta.Add(eliminado);
                respuesta.exito = true;
                respuesta.mensaje = "OK";
            }
            catch (Exception ex)
            {
                respuesta.exito = false;
                respuesta.mensaje = ex.Message;
                respuesta.codigo = CodigoID.WS_UPED_NOCON;
            }
            return Ok(respuesta);
        }


        /// <summary>
        /// Calls InsertCambioUniformes once for each entry in Datos.uniforme, passing twelve fields
        /// each time, and reports only the last call's integer.
        /// </summary>
        [HttpPost]
        public IHttpActionResult InsertCambioMovimientos(PeticionGenerica<cambioUniforme> Peticion)
        {
            RespuestaGenerica<int> respuesta = new RespuestaGenerica<int>();
            // Stays 0 when the list is empty, so an empty uniforme list still returns exito true
            // with a single 0 appended.
            int resultado = 0;
            try
            {
                InventarioBusiness inventarioBusiness = new InventarioBusiness();
                    foreach (var uniforme in Peticion.Datos.uniforme)
                    {
                        // Each iteration overwrites resultado: calls returning 5, 6 and 7 leave
                        // only 7 in the response. A throw on the second entry leaves the first
                        // entry's write in place and reports the exception.
                        resultado = inventarioBusiness.InsertCambioUniformes(uniforme.EmpleadoId, uniforme.EmpresaId, uniforme.CentroCostosId, uniforme.AreaId,
                      uniforme.ArticuloId, uniforme.EmpleadoUniformesDetalleCantidad, uniforme.EmpleadoUniformesDetalleFecha,
                        uniforme.ArticuloDescripcion, uniforme.TipoMovimientoId, uniforme.EmpleadoUniformesDetalleArticuloTipoDescr, uniforme.EstadoSolicitudId, uniforme.EmpleadoUniformesDetalleId);
                    }
                respuesta.respuesta.Add(resultado);
                respuesta.exito = true;
                respuesta.mensaje = "OK";

            }
            catch (Exception ex)
            {
                respuesta.exito = false;
                respuesta.mensaje = ex.Message;
                respuesta.codigo = CodigoID.WS_UPED_NOCON;
            }
            return Ok(respuesta);
        }

        /// <summary>
        /// Runs the same loop as InsertCambioMovimientos over a cambioUniformenuevo payload, but
        /// each entry goes to InsertNuevoMovimientos with the same twelve fields in the same order.
        /// </summary>
        [HttpPost]
        public IHttpActionResult InsertNuevoMovimientos(PeticionGenerica<cambioUniformenuevo> Peticion)
        {
            RespuestaGenerica<int> respuesta = new RespuestaGenerica<int>();
            int resultado = 0;
            try
            {
                InventarioBusiness inventarioBusiness = new InventarioBusiness();
                foreach (var uniforme in Peticion.Datos.uniforme)
                {
                    resultado = inventarioBusiness.InsertNuevoMovimientos(uniforme.EmpleadoId, uniforme.EmpresaId, uniforme.CentroCostosId, uniforme.AreaId,
                  uniforme.ArticuloId, uniforme.EmpleadoUniformesDetalleCantidad, uniforme.EmpleadoUniformesDetalleFecha,
                    uniforme.ArticuloDescripcion, uniforme.TipoMovimientoId, uniforme.EmpleadoUniformesDetalleArticuloTipoDescr, uniforme.EstadoSolicitudId, uniforme.EmpleadoUniformesDetalleId);
                }
                // Only the last call's result is appended, or 0 when the list was empty.
                respuesta.respuesta.Add(resultado);
                respuesta.exito = true;
                respuesta.mensaje = "OK";

            }
            catch (Exception ex)
            {
                respuesta.exito = false;
                respuesta.mensaje = ex.Message;
                respuesta.codigo = CodigoID.WS_UPED_NOCON;
            }
            return Ok(respuesta);
        }


        /// <summary>
        /// Sends FechaInicial, FechaFinal and Gasolinera to GetSelectCambiosUni and returns the
        /// EntregaUniformesMes rows. The range values are passed on exactly as received.
        /// </summary>
        [HttpPost]
        public IHttpActionResult GetEntregaMes(PeticionGenerica<RespuestaUniformeMes> Peticion)
        {
            RespuestaGenerica<EntregaUniformesMes> respuesta = new RespuestaGenerica<EntregaUniformesMes>();

            try
            {
                List<EntregaUniformesMes> entregas = new List<EntregaUniformesMes>();
                InventarioBusiness inventarioBusiness = new InventarioBusiness();
                
                entregas = inventarioBusiness.GetSelectCambiosUni(Peticion.Datos.FechaInicial, Peticion.Datos.FechaFinal, Peticion.Datos.Gasolinera);

                respuesta.respuesta = entregas;
                respuesta.exito = true;
                respuesta.mensaje = "OK";
            }
            catch (Exception ex)
            {
                respuesta.exito = false;
                respuesta.mensaje = ex.Message;
                respuesta.codigo = CodigoID.WS_UPED_NOCON;
            }
            return Ok(respuesta);
        }


        /// <summary>
        /// Forwards Ejercicio and Periodo to GetSelectCambiosInvCompras. The request type and the
        /// returned row type are both SelectCambiosCompras.
        /// </summary>
        [HttpPost]
        public IHttpActionResult GetSelectCompraMes(PeticionGenerica<SelectCambiosCompras> Peticion)
        {
            RespuestaGenerica<SelectCambiosCompras> respuesta = new RespuestaGenerica<SelectCambiosCompras>();

            try
            {
                List<SelectCambiosCompras> compras = new List<SelectCambiosCompras>();
                InventarioBusiness inventarioBusiness = new InventarioBusiness();

                compras = inventarioBusiness.GetSelectCambiosInvCompras(Peticion.Datos.Ejercicio, Peticion.Datos.Periodo);

                respuesta.respuesta = compras;
                respuesta.exito = true;
                respuesta.mensaje = "OK";
            }
            catch (Exception ex)
            {
                respuesta.exito = false;
                respuesta.mensaje = ex.Message;
                respuesta.codigo = CodigoID.WS_UPED_NOCON;
            }
            return Ok(respuesta);
        }


        /// <summary>
        /// Returns, as one list item, the integer that GetEmpleadoValida gives for an EmpleadoId.
        /// The controller does not interpret the value, and exito only reports that no exception
        /// occurred.
        /// </summary>
        [HttpPost]
        public IHttpActionResult GetValidaEmpleado(PeticionGenerica<EmpleadoUniforme> Peticion)
        {
            RespuestaGenerica<int> respuesta = new RespuestaGenerica<int>();
            int validacion = 0;



            try
            {
                InventarioBusiness inventarioBusiness = new InventarioBusiness();

                validacion = inventarioBusiness.GetEmpleadoValida(Peticion.Datos.EmpleadoId);

                respuesta.respuesta.Add(validacion);






                respuesta.exito = true;
                respuesta.mensaje = "OK";
            }
            catch (Exception ex)
            {
                respuesta.exito = false;
                respuesta.mensaje = ex.Message;
                respuesta.codigo = CodigoID.WS_UPED_NOCON;
            }
            return Ok(respuesta);
        }


        /// <summary>
        /// Works like CancelarSolicitud, reading only SolDetalleId, except that the business method
        /// called is CancelarSolicitudPre.
        /// </summary>
        [HttpPost]
        public IHttpActionResult CancelarSolicitudMovimiento(PeticionGenerica<CancelarSolicitud> Peticion)
        {
            RespuestaGenerica<CancelarSolicitud> respuesta = new RespuestaGenerica<CancelarSolicitud>();

            try
            {
                CancelarSolicitud cancelacion = new CancelarSolicitud();
                InventarioBusiness inventarioBusiness = new InventarioBusiness();


                cancelacion = inventarioBusiness.CancelarSolicitudPre(Peticion.Datos.SolDetalleId);

                respuesta.respuesta.Add(cancelacion);
                respuesta.exito = true;
                respuesta.mensaje = "OK";
            }
            catch (Exception ex)
            {
                respuesta.exito = false;
                respuesta.mensaje = ex.Message;
                respuesta.codigo = CodigoID.WS_UPED_NOCON;
            }
            return Ok(respuesta);
        }

        /// <summary>
        /// Works like CancelarSolicitud, reading only SolDetalleId, except that the business method
        /// called is CancelarSolicitudAutor.
        /// </summary>
        [HttpPost]
        public IHttpActionResult CancelarSolicitudAutor(PeticionGenerica<CancelarSolicitud> Peticion)
        {
            RespuestaGenerica<CancelarSolicitud> respuesta = new RespuestaGenerica<CancelarSolicitud>();

            try
            {
                CancelarSolicitud cancelacion = new CancelarSolicitud();
                InventarioBusiness inventarioBusiness = new InventarioBusiness();


                cancelacion = inventarioBusiness.CancelarSolicitudAutor(Peticion.Datos.SolDetalleId);

                respuesta.respuesta.Add(cancelacion);
                respuesta.exito = true;
                respuesta.mensaje = "OK";
            }
            catch (Exception ex)
            {
                respuesta.exito = false;
                respuesta.mensaje = ex.Message;
                respuesta.codigo = CodigoID.WS_UPED_NOCON;
            }
            return Ok(respuesta);
        }

        /// <summary>
        /// Sends EmpleadoId and gasolinera to GetEmpleadoDevolucion. The request and each returned
        /// row share the EmpleadoDevolucion type.
        /// </summary>
        [HttpPost]
        public IHttpActionResult GetEmpleadoDevolucion(PeticionGenerica<EmpleadoDevolucion> Peticion)
        {
            RespuestaGenerica<EmpleadoDevolucion> respuesta = new RespuestaGenerica<EmpleadoDevolucion>();

            try
            {
                List<EmpleadoDevolucion> devoluciones = new List<EmpleadoDevolucion>();
                InventarioBusiness inventarioBusiness = new InventarioBusiness();


                devoluciones = inventarioBusiness.GetEmpleadoDevolucion(Peticion.Datos.EmpleadoId, Peticion.Datos.gasolinera);

                respuesta.respuesta = devoluciones;
                respuesta.exito = true;
                respuesta.mensaje = "OK";
            }
            catch (Exception ex)
            {
                respuesta.exito = false;
                respuesta.mensaje = ex.Message;
                respuesta.codigo = CodigoID.WS_UPED_NOCON;
            }
            return Ok(respuesta);
        }

        /// <summary>
        /// Sends EmpleadoId and MovimientoId to GetRecepcionDevolucionEncabezado and returns the
        /// list with the same type as the request.
        /// </summary>
        [HttpPost]
        public IHttpActionResult SelectRecepcionDevolucion(PeticionGenerica<RespuestaDevolucionEncabezado> Peticion)
        {
            RespuestaGenerica<RespuestaDevolucionEncabezado> respuesta = new RespuestaGenerica<RespuestaDevolucionEncabezado>();
            try
            {
                List<RespuestaDevolucionEncabezado> encabezados = new List<RespuestaDevolucionEncabezado>();
                InventarioBusiness inventarioBusiness = new InventarioBusiness();

                encabezados = inventarioBusiness.GetRecepcionDevolucionEncabezado(Peticion.Datos.EmpleadoId, Peticion.Datos.MovimientoId);

                respuesta.respuesta = encabezados;
                respuesta.exito = true;
                respuesta.mensaje = "OK";
            }
            catch (Exception ex)
            {
                respuesta.exito = false;
                respuesta.mensaje = ex.Message;
                respuesta.codigo = CodigoID.WS_UPED_NOCON;
            }
            return Ok(respuesta);
        }


        /// <summary>
        /// Forwards the same ten detail fields as EliminarArticulos to
        /// InventarioBusiness.DevolucionArticulos and appends the DevolucionArticulos object it
        /// returns.
        /// </summary>
        [HttpPost]
        public IHttpActionResult DevolucionArticulos(PeticionGenerica<DevolucionArticulos> Peticion)
        {
            RespuestaGenerica<DevolucionArticulos> respuesta = new RespuestaGenerica<DevolucionArticulos>();

            try
            {
                DevolucionArticulos devolucion = new DevolucionArticulos();
                InventarioBusiness inventarioBusiness = new InventarioBusiness();


                devolucion = inventarioBusiness.DevolucionArticulos(Peticion.Datos.MovimientoDetalleId, Peticion.Datos.MovimientoId, Peticion.Datos.SolicitudId,
                    Peticion.Datos.ArticuloId, Peticion.Datos.MovimientoDetalleArticuloDescr, Peticion.Datos.MovimientoDetalleArticuloCantidad,
                    Peticion.Datos.TipoMovimientoId, Peticion.Datos.MovimientoDetalleArticuloTipoDescr, Peticion.Datos.MovimientoDetalleFecha, Peticion.Datos.MovimientoDetalleObservaciones);

                respuesta.respuesta.Add(devolucion);
                respuesta.exito = true;
                respuesta.mensaje = "OK";
            }
            catch (Exception ex)
            {
                respuesta.exito = false;
                respuesta.mensaje = ex.Message;
                respuesta.codigo = CodigoID.WS_UPED_NOCON;
            }
            return Ok(respuesta);
        }

        /// <summary>
        /// Takes the same inputs and fills the envelope the same way as DevolucionArticulos; the
        /// only difference is that it calls DevolucionArticulosdb.
        /// </summary>
        [HttpPost]
        public IHttpActionResult DevolucionArticulosdb(PeticionGenerica<DevolucionArticulos> Peticion)
        {
            RespuestaGenerica<DevolucionArticulos> respuesta = new RespuestaGenerica<DevolucionArticulos>();

            try
            {
                DevolucionArticulos devolucion = new DevolucionArticulos();
                InventarioBusiness inventarioBusiness = new InventarioBusiness();


                devolucion = inventarioBusiness.DevolucionArticulosdb(Peticion.Datos.MovimientoDetalleId, Peticion.Datos.MovimientoId, Peticion.Datos.SolicitudId,
                    Peticion.Datos.ArticuloId, Peticion.Datos.MovimientoDetalleArticuloDescr, Peticion.Datos.MovimientoDetalleArticuloCantidad,
                    Peticion.Datos.TipoMovimientoId, Peticion.Datos.MovimientoDetalleArticuloTipoDescr, Peticion.Datos.MovimientoDetalleFecha, Peticion.Datos.MovimientoDetalleObservaciones);

                respuesta.respuesta.Add(devolucion);
                respuesta.exito = true;
                respuesta.mensaje = "OK";
            }
            catch (Exception ex)
            {
                respuesta.exito = false;
                respuesta.mensaje = ex.Message;
                respuesta.codigo = CodigoID.WS_UPED_NOCON;
            }
            return Ok(respuesta);
        }

        /// <summary>
        /// Inserts one return detail for each entry of Datos.MovimientoDetalle, passing eleven
        /// fields including EstadoSolicitudId. No header is created here and no id is appended, so
        /// the client learns the outcome only from exito and mensaje.
        /// </summary>
        [HttpPost]
        public IHttpActionResult InsertDevolucionArticulos(PeticionGenerica<MovimientoDevolucion> Peticion)
        {
            RespuestaGenerica<int> respuesta = new RespuestaGenerica<int>();
            try
            {
                InventarioBusiness inventarioBusiness = new InventarioBusiness();
               
                    // An empty list makes no calls and still reports success. A throw partway
                    // through leaves the earlier details written and reports the exception.
                    foreach (var detalle in Peticion.Datos.MovimientoDetalle)
                    {
                        inventarioBusiness.InsertDevolucionDetalle(detalle.MovimientoDetalleId, detalle.MovimientoId, detalle.SolicitudId, detalle.ArticuloId,
                      detalle.MovimientoDetalleArticuloDescr, detalle.MovimientoDetalleArticuloCantidad, detalle.TipoMovimientoId, detalle.MovimientoDetalleArticuloTipoDescr, detalle.MovimientoDetalleFecha, detalle.MovimientoDetalleObservaciones, detalle.EstadoSolicitudId);
                    }
                    respuesta.exito = true;
                    respuesta.mensaje = "OK";
               

            }
            catch (Exception ex)
            {
                respuesta.exito = false;
                respuesta.mensaje = ex.Message;
                respuesta.codigo = CodigoID.WS_UPED_NOCON;
            }
            return Ok(respuesta);
        }

        #endregion
        /// <summary>
        /// Queries GetInventario with an ArticuloId and a requested quantity. Unlike the other
        /// actions, it gets back a full RespuestaGenerica, and that envelope's exito decides the
        /// outcome here.
        /// </summary>
        [HttpPost]
        public IHttpActionResult GetEmpleadoInventario(PeticionGenerica<Inventario> Peticion)
        {
            RespuestaGenerica<InventarioResponse> respuesta = new RespuestaGenerica<InventarioResponse>();

            try
            {
                InventarioBusiness inventarioBusiness = new InventarioBusiness();

                RespuestaGenerica<InventarioResponse> resultado = inventarioBusiness.GetInventario(Peticion.Datos.ArticuloId, Peticion.Datos.SolicitudDetalleArticuloCantidad);



                // On success the business list is passed through with the message "Se agrego a la
                // lista ". On failure the business message is appended to "No fue posible
                // registrar ", so a business message X becomes "No fue posible registrar X", the
                // business list is not copied, and codigo stays unset.
                if (resultado.exito)
                {
                    respuesta.respuesta = resultado.respuesta;
                    respuesta.exito = true;
                    respuesta.mensaje = "Se agrego a la lista ";
                }
                else 
                {
                    respuesta.exito = false;
                    respuesta.mensaje = "No fue posible registrar " + resultado.mensaje;
                }
            }
            catch (Exception ex)
            {
                respuesta.exito = false;
                // The catch puts a fixed phrase in front of the exception message, whereas most
                // actions return ex.Message alone.
                respuesta.mensaje = "Ocurrió un error en SetPapeleta " + ex.Message;
                respuesta.codigo = CodigoID.WS_UPED_NOCON;
            }
            return Ok(respuesta);
        }


        /// <summary>
        /// Passes the whole InventarioEmpleado payload to GetInventarioEmpleado and returns the
        /// InventarioExistenciaResponse rows. Its catch uses the same prefixed message as
        /// GetEmpleadoInventario.
        /// </summary>
        [HttpPost]
        public IHttpActionResult GetEmpleadoInventarioGene(PeticionGenerica<InventarioEmpleado> Peticion)
        {
            RespuestaGenerica<InventarioExistenciaResponse> respuesta = new RespuestaGenerica<InventarioExistenciaResponse>();

            try
            {
                List<InventarioExistenciaResponse> lista = new List<InventarioExistenciaResponse>();
                InventarioBusiness inventarioBusiness = new InventarioBusiness();

                lista = inventarioBusiness.GetInventarioEmpleado(Peticion.Datos);


                respuesta.respuesta = lista;
                respuesta.exito = true;
                respuesta.mensaje = "OK";
            }
            catch (Exception ex)
            {
                respuesta.exito = false;
                respuesta.mensaje = "Ocurrió un error en SetPapeleta " + ex.Message;
                respuesta.codigo = CodigoID.WS_UPED_NOCON;
            }
            return Ok(respuesta);
        }

        /// <summary>
        /// Creates an employee from twelve Empleado fields, with EmpleadoId sent by the client
        /// along with the rest. Nothing is appended to the response list, so success shows only
        /// through exito.
        /// </summary>
        [HttpPost]
        public IHttpActionResult InsertEmpleados(PeticionGenerica<Empleado> Peticion)
        {
            RespuestaGenerica<int> respuesta = new RespuestaGenerica<int>();
            try
            {
                // Peticion.Datos is read inside the try, so a missing payload fails with a
                // NullReferenceException message in mensaje rather than escaping the action.
                var empleado = Peticion.Datos;
                InventarioBusiness inventarioBusiness = new InventarioBusiness();
                inventarioBusiness.InsertEmpleados(empleado.EmpleadoId, empleado.EmpleadoNombre, empleado.EmpleadoRFC, empleado.EmpleadoPaterno, empleado.EmpleadoMaterno,
                empleado.EmpleadoFechaIngreso, empleado.DepartamentoId, empleado.AreaId, empleado.PuestoId, empleado.EmpresaId, empleado.EstacionesId, empleado.EmpleadoEstatus);
                respuesta.exito = true;
                respuesta.mensaje = "OK";

            }
            catch (Exception ex)
            {
                respuesta.exito = false;
                respuesta.mensaje = ex.Message;
                respuesta.codigo = CodigoID.WS_UPED_NOCON;
            }
            return Ok(respuesta);
        }

        /// <summary>
        /// Sends the same twelve fields, in the same order, as InsertEmpleados, but to
        /// ModificarEmpleados. Nothing is appended to the response list.
        /// </summary>
        [HttpPost]
        public IHttpActionResult ModificarEmpleado(PeticionGenerica<Empleado> Peticion)
        {
            RespuestaGenerica<int> respuesta = new RespuestaGenerica<int>();
            try
            {
                var empleado = Peticion.Datos;
                InventarioBusiness inventarioBusiness = new InventarioBusiness();
                inventarioBusiness.ModificarEmpleados(empleado.EmpleadoId, empleado.EmpleadoNombre, empleado.EmpleadoRFC, empleado.EmpleadoPaterno, empleado.EmpleadoMaterno,
                empleado.EmpleadoFechaIngreso, empleado.DepartamentoId, empleado.AreaId, empleado.PuestoId, empleado.EmpresaId, empleado.EstacionesId, empleado.EmpleadoEstatus);
                respuesta.exito = true;
                respuesta.mensaje = "OK";

            }
            catch (Exception ex)
            {
                respuesta.exito = false;
                respuesta.mensaje = ex.Message;
                respuesta.codigo = CodigoID.WS_UPED_NOCON;
            }
            return Ok(respuesta);
        }


        /// <summary>
        /// Returns the employee list from GetSelectAltaEmpleados, using the same Empleado type that
        /// the insert and update actions accept.
        /// </summary>
        [HttpPost]
        public IHttpActionResult GetAltaEmpleados(PeticionGenerica<PeticionModulo> Peticion)
        {
            RespuestaGenerica<Empleado> respuesta = new RespuestaGenerica<Empleado>();

            try
            {
                List<Empleado> empleados = new List<Empleado>();
                InventarioBusiness inventarioBusiness = new InventarioBusiness();


                empleados = inventarioBusiness.GetSelectAltaEmpleados();

                // The list replaces the envelope's list, so a client can take an Empleado from it
                // and post it to ModificarEmpleado with all twelve fields filled.
                respuesta.respuesta = empleados;
                respuesta.exito = true;
                respuesta.mensaje = "OK";
            }
            catch (Exception ex)
            {
                respuesta.exito = false;
                respuesta.mensaje = ex.Message;
                respuesta.codigo = CodigoID.WS_UPED_NOCON;
            }
            return Ok(respuesta);
        }
    }
}
