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
    public class InventarioController : ApiController
    {
        #region GETS      
        [HttpPost]
        public IHttpActionResult GetEmpleado(PeticionGenerica<int> Peticion)
        {
            RespuestaGenerica<Empleado> respuesta = new RespuestaGenerica<Empleado>();

            try
            {
                Empleado verify = new Empleado();
                InventarioBusiness wsDatos = new InventarioBusiness();


                verify = wsDatos.GetEmpleado(Peticion.Datos);

                respuesta.respuesta.Add(verify);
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

        [HttpPost]
        public IHttpActionResult GetEmpleadoBuscar(PeticionGenerica<int> Peticion)
        {
            RespuestaGenerica<Empleado> respuesta = new RespuestaGenerica<Empleado>();

            try
            {
                Empleado verify = new Empleado();
                InventarioBusiness wsDatos = new InventarioBusiness();


                verify = wsDatos.GetEmpleadoBuscar(Peticion.Datos);

                respuesta.respuesta.Add(verify);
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

        [HttpPost]
        public IHttpActionResult GetEmpleadoBuscarAnticipada(PeticionGenerica<SelectCambiosAnti> Peticion)
        {
            RespuestaGenerica<SelectCambiosAnti> respuesta = new RespuestaGenerica<SelectCambiosAnti>();

            try
            {
                SelectCambiosAnti verify = new SelectCambiosAnti();
                InventarioBusiness wsDatos = new InventarioBusiness();


                verify = wsDatos.GetEmpleadoBuscarAnticipada(Peticion.Datos.EmpleadoId, Peticion.Datos.MovimientoId, Peticion.Datos.MovimientoFechaCambio);
                respuesta.respuesta.Add(verify);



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


        [HttpPost]
        public IHttpActionResult GetEmpleadoOtraSolicitud(PeticionGenerica<int> Peticion)
        {
            RespuestaGenerica<Empleado> respuesta = new RespuestaGenerica<Empleado>();

            try
            {
                Empleado verify = new Empleado();
                InventarioBusiness wsDatos = new InventarioBusiness();


                verify = wsDatos.GetEmpleadoOtraSolicitud(Peticion.Datos);

                respuesta.respuesta.Add(verify);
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

        [HttpPost]
        public IHttpActionResult GetTipoMovimiento()
        {
            RespuestaGenerica<TipoMovimiento> respuesta = new RespuestaGenerica<TipoMovimiento>();

            try
            {
                List<TipoMovimiento> verify = new List<TipoMovimiento>();
                InventarioBusiness wsDatos = new InventarioBusiness();


                verify = wsDatos.GetTipoMovimiento();

                respuesta.respuesta = verify;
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

        [HttpPost]
        public IHttpActionResult GetArticulo(PeticionGenerica<PeticionModulo> Peticion)
        {
            RespuestaGenerica<Articulo> respuesta = new RespuestaGenerica<Articulo>();

            try
            {
                List<Articulo> verify = new List<Articulo>();
                InventarioBusiness wsDatos = new InventarioBusiness();


                verify = wsDatos.GetArticulo();

                respuesta.respuesta = verify;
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

        [HttpPost]
        public IHttpActionResult GetArea(PeticionGenerica<PeticionModulo> Peticion)
        {
            RespuestaGenerica<Area> respuesta = new RespuestaGenerica<Area>();

            try
            {
                List<Area> verify = new List<Area>();
                InventarioBusiness wsDatos = new InventarioBusiness();


                verify = wsDatos.GetArea();

                respuesta.respuesta = verify;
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

        [HttpPost]
        public IHttpActionResult GetDepartamento(PeticionGenerica<PeticionModulo> Peticion)
        {
            RespuestaGenerica<Departamento> respuesta = new RespuestaGenerica<Departamento>();

            try
            {
                List<Departamento> verify = new List<Departamento>();
                InventarioBusiness wsDatos = new InventarioBusiness();


                verify = wsDatos.GetDepartamento();

                respuesta.respuesta = verify;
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

        [HttpPost]
        public IHttpActionResult GetPuesto(PeticionGenerica<PeticionModulo> Peticion)
        {
            RespuestaGenerica<Puesto> respuesta = new RespuestaGenerica<Puesto>();

            try
            {
                List<Puesto> verify = new List<Puesto>();
                InventarioBusiness wsDatos = new InventarioBusiness();


                verify = wsDatos.GetPuesto();

                respuesta.respuesta = verify;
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

        [HttpPost]
        public IHttpActionResult GetEmpresas(PeticionGenerica<PeticionModulo> Peticion)
        {
            RespuestaGenerica<Empresa> respuesta = new RespuestaGenerica<Empresa>();

            try
            {
                List<Empresa> verify = new List<Empresa>();
                InventarioBusiness wsDatos = new InventarioBusiness();


                verify = wsDatos.GetEmpresa();

                respuesta.respuesta = verify;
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

        [HttpPost]
        public IHttpActionResult GetEstacion(PeticionGenerica<PeticionModulo> Peticion)
        {
            RespuestaGenerica<Estaciones> respuesta = new RespuestaGenerica<Estaciones>();

            try
            {
                List<Estaciones> verify = new List<Estaciones>();
                InventarioBusiness wsDatos = new InventarioBusiness();


                verify = wsDatos.GetEstacion();

                respuesta.respuesta = verify;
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

        [HttpPost]
        public IHttpActionResult InsertSolicitud(PeticionGenerica<SolicitudRH> Peticion)
        {
            RespuestaGenerica<int> respuesta = new RespuestaGenerica<int>();
            int verify = 0;
            try
            {
                InventarioBusiness wsDatos = new InventarioBusiness();

                verify = wsDatos.InsertSolicitud(Peticion.Datos.Solicitud.SolicitudFecha, Peticion.Datos.Solicitud.EmpleadoId, Peticion.Datos.Solicitud.EstadoSolicitudId, Peticion.Datos.Solicitud.SolicitudObservaciones);

                if (verify > 0)
                {
                    respuesta.respuesta.Add(verify);
                    foreach (var obj in Peticion.Datos.SolicitudDetalle)
                    {
                        wsDatos.InsertSolicitudDetalle(verify, obj.ArticuloId, obj.SolicitudDetalleArticuloDescr,
                      obj.SolicitudDetalleArticuloCantidad, obj.TipoMovimientoId, obj.SolicitudDetalleArticuloTipoDescr, obj.SolicitudDetalleFecha, obj.SolicitudDetalleObservaciones, obj.EstadoSolicitudId);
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

        [HttpPost]
        public IHttpActionResult GetSolicitudes(PeticionGenerica<SolicitudesView> Peticion) 
        {
            RespuestaGenerica<SolicitudesView> respuesta = new RespuestaGenerica<SolicitudesView>();

            try
            {
                List<SolicitudesView> verify = new List<SolicitudesView>();
                InventarioBusiness wsDatos = new InventarioBusiness();

                
                verify = wsDatos.GetRecepcionSolicitud(Peticion.Datos.gasolinera);

                respuesta.respuesta = verify;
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


        [HttpPost]
        public IHttpActionResult GetSelectInventario()
        {
            RespuestaGenerica<InventarioView> respuesta = new RespuestaGenerica<InventarioView>();

            try
            {
                List<InventarioView> verify = new List<InventarioView>();
                InventarioBusiness wsDatos = new InventarioBusiness();


                verify = wsDatos.GetInventarioCantidades();

                respuesta.respuesta = verify;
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

        [HttpPost]
        public IHttpActionResult GetRecepcionSolicitudDetalle(PeticionGenerica<RespuestaSolicitud> Peticion)
        {
            RespuestaGenerica<RecepcionSolicitudDetalle> respuesta = new RespuestaGenerica<RecepcionSolicitudDetalle>();

            try
            {
                List<RecepcionSolicitudDetalle> verify = new List<RecepcionSolicitudDetalle>();
                InventarioBusiness wsDatos = new InventarioBusiness();


                verify = wsDatos.GetRecepcionSolicitudDetalle(Peticion.Datos.SolDetalleId);

                respuesta.respuesta = verify;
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

        [HttpPost]
        public IHttpActionResult CancelarSolicitud(PeticionGenerica<CancelarSolicitud> Peticion)
        {
            RespuestaGenerica<CancelarSolicitud> respuesta = new RespuestaGenerica<CancelarSolicitud>();

            try
            {
                CancelarSolicitud verify = new CancelarSolicitud();
                InventarioBusiness wsDatos = new InventarioBusiness();


                verify = wsDatos.CancelarSolicitud(Peticion.Datos.SolDetalleId);

                respuesta.respuesta.Add(verify);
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

        [HttpPost]
        public IHttpActionResult InsertMovimiento(PeticionGenerica<MovimientoSolicitud> Peticion)
        {
            RespuestaGenerica<int> respuesta = new RespuestaGenerica<int>();
            int verify = 0;
            try
            {
                InventarioBusiness wsDatos = new InventarioBusiness();

                verify = wsDatos.InsertMovimiento(Peticion.Datos.Movimiento.MovimientoFecha,Peticion.Datos.Movimiento.SolicitudId, Peticion.Datos.Movimiento.EmpleadoId, 
                    Peticion.Datos.Movimiento.EstadoSolicitudId, Peticion.Datos.Movimiento.MovimientoObservaciones);

                if (verify > 0)
                {
                    respuesta.respuesta.Add(verify);
                    foreach (var obj in Peticion.Datos.MovimientoDetalle)
                    {
                        wsDatos.InsertMovimientoDetalle(verify, obj.SolicitudId, obj.ArticuloId, obj.MovimientoDetalleArticuloDescr,
                      obj.MovimientoDetalleArticuloCantidad, obj.TipoMovimientoId, obj.MovimientoDetalleArticuloTipoDescr, obj.MovimientoDetalleFecha, obj.MovimientoDetalleObservaciones, obj.EstadoSolicitudId);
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

        [HttpPost]
        public IHttpActionResult AutorizarMovimiento(PeticionGenerica<AutorizarMovimientoSol> Peticion)
        {
            RespuestaGenerica<int> respuesta = new RespuestaGenerica<int>();
            try
            {
                int verify = Peticion.Datos.movimiento.SolicitudId;
                InventarioBusiness wsDatos = new InventarioBusiness();

                verify = wsDatos.AutorizarMovimiento(Peticion.Datos.movimiento.MovimientoFecha,Peticion.Datos.movimiento.MovimientoId, Peticion.Datos.movimiento.SolicitudId, Peticion.Datos.movimiento.EmpleadoId,
                    Peticion.Datos.movimiento.EstadoSolicitudId, Peticion.Datos.movimiento.MovimientoObservaciones);

                
                    respuesta.respuesta.Add(verify);
                    foreach (var obj in Peticion.Datos.movimientoDetalle)
                    {
                        wsDatos.AutorizarMovimientoDetalle(verify, obj.SolicitudId, obj.ArticuloId, obj.MovimientoDetalleArticuloDescr,
                      obj.MovimientoDetalleArticuloCantidad, obj.TipoMovimientoId, obj.MovimientoDetalleArticuloTipoDescr, obj.MovimientoDetalleFecha, obj.MovimientoDetalleObservaciones, obj.EstadoSolicitudId);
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

        [HttpPost]
        public IHttpActionResult GetRecepcionMovimientoDetalle(PeticionGenerica<RespuestaSolicitud> Peticion)
        {
            RespuestaGenerica<RecepcionMovimientoDetalle> respuesta = new RespuestaGenerica<RecepcionMovimientoDetalle>();

            try
            {
                List<RecepcionMovimientoDetalle> verify = new List<RecepcionMovimientoDetalle>();
                InventarioBusiness wsDatos = new InventarioBusiness();


                verify = wsDatos.GetRecepcionMovimientoDetalle(Peticion.Datos.SolDetalleId);

                respuesta.respuesta = verify;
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

        [HttpPost]
        public IHttpActionResult EliminarArticulos(PeticionGenerica<EliminarArticulos> Peticion)
        {
            RespuestaGenerica<EliminarArticulos> respuesta = new RespuestaGenerica<EliminarArticulos>();

            try
            {
                EliminarArticulos verify = new EliminarArticulos();
                InventarioBusiness wsDatos = new InventarioBusiness();


                verify = wsDatos.EliminarArticulos(Peticion.Datos.MovimientoDetalleId, Peticion.Datos.MovimientoId, Peticion.Datos.SolicitudId,
                    Peticion.Datos.ArticuloId, Peticion.Datos.MovimientoDetalleArticuloDescr, Peticion.Datos.MovimientoDetalleArticuloCantidad,
                    Peticion.Datos.TipoMovimientoId, Peticion.Datos.MovimientoDetalleArticuloTipoDescr, Peticion.Datos.MovimientoDetalleFecha, Peticion.Datos.MovimientoDetalleObservaciones);

                respuesta.respuesta.Add(verify);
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

        [HttpPost]
        public IHttpActionResult GetSelectInventarioDetalle(PeticionGenerica<RespuestaInventarioCantidad> Peticion)
        {
            RespuestaGenerica<InventarioCantidadesView> respuesta = new RespuestaGenerica<InventarioCantidadesView>();

            try
            {
                List<InventarioCantidadesView> verify = new List<InventarioCantidadesView>();
                InventarioBusiness wsDatos = new InventarioBusiness();


                verify = wsDatos.GetSelectInventarioDetalle(Peticion.Datos.InventarioId);

                respuesta.respuesta = verify;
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

        [HttpPost]
        public IHttpActionResult InsertInventarioDetalle(PeticionGenerica<InventarioCantidadesTransito> Peticion)
        {
            RespuestaGenerica<int> respuesta = new RespuestaGenerica<int>();
            int verify = 0;
            try
            {
                InventarioBusiness wsDatos = new InventarioBusiness();

                verify = wsDatos.InsertInventarioCantidadesTransito(Peticion.Datos.InventarioId, Peticion.Datos.ArticuloId,
                    Peticion.Datos.TipoMovimientoId, Peticion.Datos.InventarioDetalleTransitoFecha, Peticion.Datos.InventarioDetalleTransitoCantidad, Peticion.Datos.EstadoSolicitudId);

                respuesta.respuesta.Add(verify);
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

        [HttpPost]
        public IHttpActionResult SelectInventarioCantidadesTransitoDetalle(PeticionGenerica<RespuestaInventarioCantidad> Peticion)
        {
            RespuestaGenerica<InventarioCantidadesTransitoDetalle> respuesta = new RespuestaGenerica<InventarioCantidadesTransitoDetalle>();
            try
            {
                List<InventarioCantidadesTransitoDetalle> verify = new List<InventarioCantidadesTransitoDetalle>();
                InventarioBusiness wsDatos = new InventarioBusiness();


                verify = wsDatos.SelectInventarioCantidadesTransitoDetalle(Peticion.Datos.InventarioId);

                respuesta.respuesta = verify;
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

        [HttpPost]
        public IHttpActionResult SelectInventarioCantidadesEntradaDetalle(PeticionGenerica<RespuestaInventarioCantidadEntrada> Peticion)
        {
            RespuestaGenerica<InventarioCantidadesEntradaDetalle> respuesta = new RespuestaGenerica<InventarioCantidadesEntradaDetalle>();
            try
            {
                List<InventarioCantidadesEntradaDetalle> verify = new List<InventarioCantidadesEntradaDetalle>();
                InventarioBusiness wsDatos = new InventarioBusiness();


                verify = wsDatos.SelectInventarioCantidadesEntradaDetalle(Peticion.Datos.InventarioDetalleTransitoId);

                respuesta.respuesta = verify;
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

        [HttpPost]
        public IHttpActionResult GetProveedor()
        {
            RespuestaGenerica<Proveedor> respuesta = new RespuestaGenerica<Proveedor>();
            try
            {
                List<Proveedor> verify = new List<Proveedor>();
                InventarioBusiness wsDatos = new InventarioBusiness();


                verify = wsDatos.GetProveedor();

                respuesta.respuesta = verify;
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

        [HttpPost]
        public IHttpActionResult InventarioCantidadesEntrada(PeticionGenerica<InventarioCantidadesEntrada> Peticion)
        {
            RespuestaGenerica<int> respuesta = new RespuestaGenerica<int>();
            int verify = 0;
            try
            {
                InventarioBusiness wsDatos = new InventarioBusiness();

                verify = wsDatos.InsertInventarioCantidadesEntrada(Peticion.Datos.InventarioDetalleTransitoId, Peticion.Datos.InventarioId, Peticion.Datos.ArticuloId,
                  Peticion.Datos.TipoMovimientoId, Peticion.Datos.InventarioDetalleEntradaFecha, Peticion.Datos.InventarioDetalleEntradaCantidad, Peticion.Datos.AlmacenId, Peticion.Datos.ProveedorId, Peticion.Datos.NoOrden, Peticion.Datos.NoFactura);

                respuesta.respuesta.Add(verify);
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

        [HttpPost]
        public IHttpActionResult EliminarInventarioTransito(PeticionGenerica<EliminarInventarioTransito> Peticion)
        {
            RespuestaGenerica<int> respuesta = new RespuestaGenerica<int>();
            int verify = 0;
            try
            {
                InventarioBusiness wsDatos = new InventarioBusiness();

                verify = wsDatos.EliminarInventarioTransito(Peticion.Datos.InventarioDetalleTransitoId, Peticion.Datos.InventarioId, Peticion.Datos.ArticuloId,
                    Peticion.Datos.TipoMovimientoId, Peticion.Datos.InventarioDetalleTransitoFecha, Peticion.Datos.InventarioDetalleTransitoCantidad, Peticion.Datos.EstadoSolicitudId);

                respuesta.respuesta.Add(verify);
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

        [HttpPost]
        public IHttpActionResult GetSelectCambios(PeticionGenerica<SelectCambios> Peticion)
        {
            RespuestaGenerica<SelectCambios> respuesta = new RespuestaGenerica<SelectCambios>();

            try
            {
                List<SelectCambios> verify = new List<SelectCambios>();
                InventarioBusiness wsDatos = new InventarioBusiness();

                verify = wsDatos.GetSelectCambiosInv(Peticion.Datos.Ejercicio, Peticion.Datos.Periodo, Peticion.Datos.gasolinera);

                respuesta.respuesta = verify;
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

        [HttpPost]
        public IHttpActionResult GetSelectEntregaAnti(PeticionGenerica<SelectCambios> Peticion)
        {
            RespuestaGenerica<SelectCambios> respuesta = new RespuestaGenerica<SelectCambios>();

            try
            {
                List<SelectCambios> verify = new List<SelectCambios>();
                InventarioBusiness wsDatos = new InventarioBusiness();

                verify = wsDatos.GetSelectCambiosInvAnticipada(Peticion.Datos.EmpleadoId);

                respuesta.respuesta = verify;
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

        [HttpPost]
        public IHttpActionResult SelectRecepcionCambioDetalle(PeticionGenerica<RespuestaCambioEncabezado> Peticion)
        {
            RespuestaGenerica<RecepcionCambioEncabezado> respuesta = new RespuestaGenerica<RecepcionCambioEncabezado>();
            try
            {
                List<RecepcionCambioEncabezado> verify = new List<RecepcionCambioEncabezado>();
                InventarioBusiness wsDatos = new InventarioBusiness();

                verify = wsDatos.GetRecepcionCambioEncabezado(Peticion.Datos.Ejercicio, Peticion.Datos.Periodo);

                respuesta.respuesta = verify;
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

        [HttpPost]
        public IHttpActionResult SelectRecepcionCambioDetalleAnti(PeticionGenerica<RespuestaCambioEncabezado> Peticion)
        {
            RespuestaGenerica<RecepcionCambioEncabezado> respuesta = new RespuestaGenerica<RecepcionCambioEncabezado>();
            try
            {
                List<RecepcionCambioEncabezado> verify = new List<RecepcionCambioEncabezado>();
                InventarioBusiness wsDatos = new InventarioBusiness();

                verify = wsDatos.GetRecepcionCambioEncabezadoAnti(Peticion.Datos.EmpleadoId, Peticion.Datos.MovimientoId);

                respuesta.respuesta = verify;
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

        [HttpPost]
        public IHttpActionResult InsertCambioMovimiento(PeticionGenerica<MovimientoCambioSolicitud> Peticion)
        {
            RespuestaGenerica<int> respuesta = new RespuestaGenerica<int>();
            try
            {
                InventarioBusiness wsDatos = new InventarioBusiness();

                    int verify = wsDatos.InsertCambioMovimiento(Peticion.Datos);
                    respuesta.respuesta.Add(verify);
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

        [HttpPost]
        public IHttpActionResult GetListMovimientoEmpleado()
        {
            RespuestaGenerica<ReporteMovimientoEmpleado> respuesta = new RespuestaGenerica<ReporteMovimientoEmpleado>();

            try
            {
                List<ReporteMovimientoEmpleado> verify = new List<ReporteMovimientoEmpleado>();
                InventarioBusiness wsDatos = new InventarioBusiness();


                verify = wsDatos.GetMovimientoEmpleado();

                respuesta.respuesta = verify;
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

        [HttpPost]
        public IHttpActionResult SelectEmpleadoCambioUniforme(PeticionGenerica<RecepcionCambioUniforme> Peticion)
        {
            RespuestaGenerica<RecepcionCambioUniforme> respuesta = new RespuestaGenerica<RecepcionCambioUniforme>();

            try
            {
                List<RecepcionCambioUniforme> verify = new List<RecepcionCambioUniforme>();
                InventarioBusiness wsDatos = new InventarioBusiness();


                verify = wsDatos.GetRecepcionCambioUni(Peticion.Datos.EmpleadoId);

                respuesta.respuesta = verify;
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


        [HttpPost]
        public IHttpActionResult EliminarUniformes(PeticionGenerica<EliminarCambioUniformes> Peticion)
        {
            RespuestaGenerica<EliminarCambioUniformes> respuesta = new RespuestaGenerica<EliminarCambioUniformes>();

            try
            {
                EliminarCambioUniformes verify = new EliminarCambioUniformes();
                InventarioBusiness wsDatos = new InventarioBusiness();


                verify = wsDatos.EliminarUniforme(Peticion.Datos.EmpleadoUniformesDetalleId);

                respuesta.respuesta.Add(verify);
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


        [HttpPost]
        public IHttpActionResult InsertCambioMovimientos(PeticionGenerica<cambioUniforme> Peticion)
        {
            RespuestaGenerica<int> respuesta = new RespuestaGenerica<int>();
            int verify = 0;
            try
            {
                InventarioBusiness wsDatos = new InventarioBusiness();
                    foreach (var obj in Peticion.Datos.uniforme)
                    {
                        verify = wsDatos.InsertCambioUniformes(obj.EmpleadoId, obj.EmpresaId, obj.CentroCostosId, obj.AreaId,
                      obj.ArticuloId, obj.EmpleadoUniformesDetalleCantidad, obj.EmpleadoUniformesDetalleFecha,
                        obj.ArticuloDescripcion, obj.TipoMovimientoId, obj.EmpleadoUniformesDetalleArticuloTipoDescr, obj.EstadoSolicitudId, obj.EmpleadoUniformesDetalleId);
                    }
                respuesta.respuesta.Add(verify);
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

        [HttpPost]
        public IHttpActionResult InsertNuevoMovimientos(PeticionGenerica<cambioUniformenuevo> Peticion)
        {
            RespuestaGenerica<int> respuesta = new RespuestaGenerica<int>();
            int verify = 0;
            try
            {
                InventarioBusiness wsDatos = new InventarioBusiness();
                foreach (var obj in Peticion.Datos.uniforme)
                {
                    verify = wsDatos.InsertNuevoMovimientos(obj.EmpleadoId, obj.EmpresaId, obj.CentroCostosId, obj.AreaId,
                  obj.ArticuloId, obj.EmpleadoUniformesDetalleCantidad, obj.EmpleadoUniformesDetalleFecha,
                    obj.ArticuloDescripcion, obj.TipoMovimientoId, obj.EmpleadoUniformesDetalleArticuloTipoDescr, obj.EstadoSolicitudId, obj.EmpleadoUniformesDetalleId);
                }
                respuesta.respuesta.Add(verify);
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


        [HttpPost]
        public IHttpActionResult GetEntregaMes(PeticionGenerica<RespuestaUniformeMes> Peticion)
        {
            RespuestaGenerica<EntregaUniformesMes> respuesta = new RespuestaGenerica<EntregaUniformesMes>();

            try
            {
                List<EntregaUniformesMes> verify = new List<EntregaUniformesMes>();
                InventarioBusiness wsDatos = new InventarioBusiness();
                
                verify = wsDatos.GetSelectCambiosUni(Peticion.Datos.FechaInicial, Peticion.Datos.FechaFinal, Peticion.Datos.Gasolinera);

                respuesta.respuesta = verify;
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


        [HttpPost]
        public IHttpActionResult GetSelectCompraMes(PeticionGenerica<SelectCambiosCompras> Peticion)
        {
            RespuestaGenerica<SelectCambiosCompras> respuesta = new RespuestaGenerica<SelectCambiosCompras>();

            try
            {
                List<SelectCambiosCompras> verify = new List<SelectCambiosCompras>();
                InventarioBusiness wsDatos = new InventarioBusiness();

                verify = wsDatos.GetSelectCambiosInvCompras(Peticion.Datos.Ejercicio, Peticion.Datos.Periodo);

                respuesta.respuesta = verify;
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


        [HttpPost]
        public IHttpActionResult GetValidaEmpleado(PeticionGenerica<EmpleadoUniforme> Peticion)
        {
            RespuestaGenerica<int> respuesta = new RespuestaGenerica<int>();
            int verify = 0;



            try
            {
                InventarioBusiness wsDatos = new InventarioBusiness();

                verify = wsDatos.GetEmpleadoValida(Peticion.Datos.EmpleadoId);

                respuesta.respuesta.Add(verify);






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


        [HttpPost]
        public IHttpActionResult CancelarSolicitudMovimiento(PeticionGenerica<CancelarSolicitud> Peticion)
        {
            RespuestaGenerica<CancelarSolicitud> respuesta = new RespuestaGenerica<CancelarSolicitud>();

            try
            {
                CancelarSolicitud verify = new CancelarSolicitud();
                InventarioBusiness wsDatos = new InventarioBusiness();


                verify = wsDatos.CancelarSolicitudPre(Peticion.Datos.SolDetalleId);

                respuesta.respuesta.Add(verify);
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

        [HttpPost]
        public IHttpActionResult CancelarSolicitudAutor(PeticionGenerica<CancelarSolicitud> Peticion)
        {
            RespuestaGenerica<CancelarSolicitud> respuesta = new RespuestaGenerica<CancelarSolicitud>();

            try
            {
                CancelarSolicitud verify = new CancelarSolicitud();
                InventarioBusiness wsDatos = new InventarioBusiness();


                verify = wsDatos.CancelarSolicitudAutor(Peticion.Datos.SolDetalleId);

                respuesta.respuesta.Add(verify);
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

        [HttpPost]
        public IHttpActionResult GetEmpleadoDevolucion(PeticionGenerica<EmpleadoDevolucion> Peticion)
        {
            RespuestaGenerica<EmpleadoDevolucion> respuesta = new RespuestaGenerica<EmpleadoDevolucion>();

            try
            {
                List<EmpleadoDevolucion> verify = new List<EmpleadoDevolucion>();
                InventarioBusiness wsDatos = new InventarioBusiness();


                verify = wsDatos.GetEmpleadoDevolucion(Peticion.Datos.EmpleadoId, Peticion.Datos.gasolinera);

                respuesta.respuesta = verify;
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

        [HttpPost]
        public IHttpActionResult SelectRecepcionDevolucion(PeticionGenerica<RespuestaDevolucionEncabezado> Peticion)
        {
            RespuestaGenerica<RespuestaDevolucionEncabezado> respuesta = new RespuestaGenerica<RespuestaDevolucionEncabezado>();
            try
            {
                List<RespuestaDevolucionEncabezado> verify = new List<RespuestaDevolucionEncabezado>();
                InventarioBusiness wsDatos = new InventarioBusiness();

                verify = wsDatos.GetRecepcionDevolucionEncabezado(Peticion.Datos.EmpleadoId, Peticion.Datos.MovimientoId);

                respuesta.respuesta = verify;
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


        [HttpPost]
        public IHttpActionResult DevolucionArticulos(PeticionGenerica<DevolucionArticulos> Peticion)
        {
            RespuestaGenerica<DevolucionArticulos> respuesta = new RespuestaGenerica<DevolucionArticulos>();

            try
            {
                DevolucionArticulos verify = new DevolucionArticulos();
                InventarioBusiness wsDatos = new InventarioBusiness();


                verify = wsDatos.DevolucionArticulos(Peticion.Datos.MovimientoDetalleId, Peticion.Datos.MovimientoId, Peticion.Datos.SolicitudId,
                    Peticion.Datos.ArticuloId, Peticion.Datos.MovimientoDetalleArticuloDescr, Peticion.Datos.MovimientoDetalleArticuloCantidad,
                    Peticion.Datos.TipoMovimientoId, Peticion.Datos.MovimientoDetalleArticuloTipoDescr, Peticion.Datos.MovimientoDetalleFecha, Peticion.Datos.MovimientoDetalleObservaciones);

                respuesta.respuesta.Add(verify);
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

        [HttpPost]
        public IHttpActionResult DevolucionArticulosdb(PeticionGenerica<DevolucionArticulos> Peticion)
        {
            RespuestaGenerica<DevolucionArticulos> respuesta = new RespuestaGenerica<DevolucionArticulos>();

            try
            {
                DevolucionArticulos verify = new DevolucionArticulos();
                InventarioBusiness wsDatos = new InventarioBusiness();


                verify = wsDatos.DevolucionArticulosdb(Peticion.Datos.MovimientoDetalleId, Peticion.Datos.MovimientoId, Peticion.Datos.SolicitudId,
                    Peticion.Datos.ArticuloId, Peticion.Datos.MovimientoDetalleArticuloDescr, Peticion.Datos.MovimientoDetalleArticuloCantidad,
                    Peticion.Datos.TipoMovimientoId, Peticion.Datos.MovimientoDetalleArticuloTipoDescr, Peticion.Datos.MovimientoDetalleFecha, Peticion.Datos.MovimientoDetalleObservaciones);

                respuesta.respuesta.Add(verify);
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

        [HttpPost]
        public IHttpActionResult InsertDevolucionArticulos(PeticionGenerica<MovimientoDevolucion> Peticion)
        {
            RespuestaGenerica<int> respuesta = new RespuestaGenerica<int>();
            try
            {
                InventarioBusiness wsDatos = new InventarioBusiness();
               
                    foreach (var obj in Peticion.Datos.MovimientoDetalle)
                    {
                        wsDatos.InsertDevolucionDetalle(obj.MovimientoDetalleId, obj.MovimientoId, obj.SolicitudId, obj.ArticuloId,
                      obj.MovimientoDetalleArticuloDescr, obj.MovimientoDetalleArticuloCantidad, obj.TipoMovimientoId, obj.MovimientoDetalleArticuloTipoDescr, obj.MovimientoDetalleFecha, obj.MovimientoDetalleObservaciones, obj.EstadoSolicitudId);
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
        [HttpPost]
        public IHttpActionResult GetEmpleadoInventario(PeticionGenerica<Inventario> Peticion)
        {
            RespuestaGenerica<InventarioResponse> respuesta = new RespuestaGenerica<InventarioResponse>();

            try
            {
                InventarioBusiness wsDatos = new InventarioBusiness();

                RespuestaGenerica<InventarioResponse> verify = wsDatos.GetInventario(Peticion.Datos.ArticuloId, Peticion.Datos.SolicitudDetalleArticuloCantidad);



                respuesta.mensaje = "OK";

                if (verify.exito == true)
                {
                    respuesta.respuesta = verify.respuesta;
                    respuesta.exito = true;
                    respuesta.mensaje = "Se agrego a la lista ";
                }
                else 
                {
                    respuesta.exito = false;
                    respuesta.mensaje = "No fue posible registrar " + verify.mensaje;
                }
            }
            catch (Exception ex)
            {
                respuesta.exito = false;
                respuesta.mensaje = "Ocurrió un error en SetPapeleta " + ex.Message;
                respuesta.codigo = CodigoID.WS_UPED_NOCON;
            }
            return Ok(respuesta);
        }


        [HttpPost]
        public IHttpActionResult GetEmpleadoInventarioGene(PeticionGenerica<InventarioEmpleado> Peticion)
        {
            RespuestaGenerica<InventarioExistenciaResponse> respuesta = new RespuestaGenerica<InventarioExistenciaResponse>();

            try
            {
                List<InventarioExistenciaResponse> lista = new List<InventarioExistenciaResponse>();
                InventarioBusiness wsDatos = new InventarioBusiness();

                lista = wsDatos.GetInventarioEmpleado(Peticion.Datos);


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

        [HttpPost]
        public IHttpActionResult InsertEmpleados(PeticionGenerica<Empleado> Peticion)
        {
            RespuestaGenerica<int> respuesta = new RespuestaGenerica<int>();
            int verify = 0;
            try
            {
                var lista = Peticion.Datos;
                InventarioBusiness wsDatos = new InventarioBusiness();
                verify = wsDatos.InsertEmpleados(lista.EmpleadoId, lista.EmpleadoNombre, lista.EmpleadoRFC, lista.EmpleadoPaterno, lista.EmpleadoMaterno,
                lista.EmpleadoFechaIngreso, lista.DepartamentoId, lista.AreaId, lista.PuestoId, lista.EmpresaId, lista.EstacionesId, lista.EmpleadoEstatus);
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

        [HttpPost]
        public IHttpActionResult ModificarEmpleado(PeticionGenerica<Empleado> Peticion)
        {
            RespuestaGenerica<int> respuesta = new RespuestaGenerica<int>();
            int verify = 0;
            try
            {
                var lista = Peticion.Datos;
                InventarioBusiness wsDatos = new InventarioBusiness();
                verify = wsDatos.ModificarEmpleados(lista.EmpleadoId, lista.EmpleadoNombre, lista.EmpleadoRFC, lista.EmpleadoPaterno, lista.EmpleadoMaterno,
                lista.EmpleadoFechaIngreso, lista.DepartamentoId, lista.AreaId, lista.PuestoId, lista.EmpresaId, lista.EstacionesId, lista.EmpleadoEstatus);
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


        [HttpPost]
        public IHttpActionResult GetAltaEmpleados(PeticionGenerica<PeticionModulo> Peticion)
        {
            RespuestaGenerica<Empleado> respuesta = new RespuestaGenerica<Empleado>();

            try
            {
                List<Empleado> verify = new List<Empleado>();
                InventarioBusiness wsDatos = new InventarioBusiness();


                verify = wsDatos.GetSelectAltaEmpleados();

                respuesta.respuesta = verify;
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
