/*
 * Serves sales and station reports as POST actions that share one pattern. Each action takes Datos
 * from the PeticionGenerica and passes its FechaInicial and FechaFinal, plus any action-specific
 * filters, to a new VentasBusiness. The returned list goes straight into respuesta. Unlike the
 * user actions, success here does not depend on the row count, so an empty report still comes back
 * with exito true and mensaje OK. Any exception is caught and returned with exito false, its
 * message and CodigoID.NoExiste, and every action answers through Ok, so clients must read exito
 * rather than the HTTP status.
 */
using Total.Business;
using Total.Models.Common;
using Total.Models.Peticiones;
using Total.Models.Peticiones.Common;
using Total.Models.Respuestas;
using Total.Models.Respuestas.Common;
using System;
using System.Collections.Generic;
using System.Web.Http;
using Total.Models;
using Total.Models.Reportes;

namespace Total.Api.Controllers
{
    /// <summary>
    /// Keeps no state between requests, because each action constructs its own VentasBusiness that
    /// lives only for that call.
    /// </summary>
    public class VentasController : ApiController
    {
        /// <summary>
        /// Returns sales per station over a date range, with the station taken from Gasolinera. The
        /// dates pass through with no range check here, so whatever order they arrive in reaches
        /// the business layer unchanged.
        /// </summary>
        [HttpPost]
        public IHttpActionResult GetVentasEstacionFecha(PeticionGenerica<DCPeticionVentasEstacionFecha> Peticion)
        {
            RespuestaGenerica<VentasEstacionFecha> _res = new RespuestaGenerica<VentasEstacionFecha>();

            try
            {
                DCPeticionVentasEstacionFecha Dato = Peticion.Datos;
                List<VentasEstacionFecha> VentasEstacionFecha = new List<VentasEstacionFecha>();
                VentasBusiness _business = new VentasBusiness();

                VentasEstacionFecha = _business.GetVentasEstacionFecha(Dato.FechaInicial, Dato.FechaFinal, Dato.Gasolinera);

                // The list replaces respuesta as it is, so each row is one element and zero rows
                // still count as success.
                _res.respuesta = VentasEstacionFecha;
                _res.exito = true;
                _res.mensaje = "OK";
            }
            catch (Exception ex)
            {
                // A null Peticion or Datos also ends here, as a NullReferenceException whose
                // message becomes mensaje.
                _res.exito = false;
                _res.mensaje = ex.Message;
                _res.codigo = CodigoID.NoExiste;
            }

            return Ok(_res);
        }

        /// <summary>
        /// Filters credit sales by the lowercase tipo member of the request; no Gasolinera value is
        /// sent.
        /// </summary>
        [HttpPost]
        public IHttpActionResult GetVentasCredito(PeticionGenerica<DCPeticionVentasCredito> Peticion)
        {
            RespuestaGenerica<VentasCredito> _res = new RespuestaGenerica<VentasCredito>();

            try
            {
                DCPeticionVentasCredito Dato = Peticion.Datos;
                List<VentasCredito> ventasCredito = new List<VentasCredito>();
                VentasBusiness _business = new VentasBusiness();

                // tipo goes in as the third argument, the position other actions use for the
                // station.
                ventasCredito = _business.GetVentasCredito(Dato.FechaInicial, Dato.FechaFinal, Dato.tipo);

                _res.respuesta = ventasCredito;
                _res.exito = true;
                _res.mensaje = "OK";
            }
            catch (Exception ex)
            {
                _res.exito = false;
                _res.mensaje = ex.Message;
                _res.codigo = CodigoID.NoExiste;
            }

            return Ok(_res);
        }

        /// <summary>
        /// Queries payment-method sales for the date range only. DCBase carries a Gasolinera value,
        /// as GetTickVales shows, but this action passes just the two dates.
        /// </summary>
        [HttpPost]
        public IHttpActionResult GetVentasFormaPago(PeticionGenerica<DCBase> Peticion)
        {
            RespuestaGenerica<VentasFormaPago> _res = new RespuestaGenerica<VentasFormaPago>();

            try
            {
                DCBase Dato = Peticion.Datos;
                List<VentasFormaPago> ventasFormaPago = new List<VentasFormaPago>();
                VentasBusiness _business = new VentasBusiness();

                ventasFormaPago = _business.GetVentasFormaPago(Dato.FechaInicial, Dato.FechaFinal);

                _res.respuesta = ventasFormaPago;
                _res.exito = true;
                _res.mensaje = "OK";
            }
            catch (Exception ex)
            {
                _res.exito = false;
                _res.mensaje = ex.Message;
                _res.codigo = CodigoID.NoExiste;
            }

            return Ok(_res);
        }

        /// <summary>
        /// Uses the same DCBase request as GetVentasFormaPago but also narrows the query by
        /// Gasolinera, so it forwards three values.
        /// </summary>
        [HttpPost]
        public IHttpActionResult GetTickVales(PeticionGenerica<DCBase> Peticion)
        {
            RespuestaGenerica<TickVales> _res = new RespuestaGenerica<TickVales>();

            try
            {
                DCBase Dato = Peticion.Datos;
                List<TickVales> tickVales = new List<TickVales>();
                VentasBusiness _business = new VentasBusiness();

                tickVales = _business.GetTickVales(Dato.FechaInicial, Dato.FechaFinal, Dato.Gasolinera);

                _res.respuesta = tickVales;
                _res.exito = true;
                _res.mensaje = "OK";
            }
            catch (Exception ex)
            {
                _res.exito = false;
                _res.mensaje = ex.Message;
                _res.codigo = CodigoID.NoExiste;
            }

            return Ok(_res);
        }

        /// <summary>
        /// Takes the same request type and the same three arguments (dates, then station) as
        /// GetVentasEstacionFecha, and returns GastosAEstacion rows.
        /// </summary>
        [HttpPost]
        public IHttpActionResult GetGastosAEstacion(PeticionGenerica<DCPeticionVentasEstacionFecha> Peticion)
        {
            RespuestaGenerica<GastosAEstacion> _res = new RespuestaGenerica<GastosAEstacion>();

            try
            {
                DCPeticionVentasEstacionFecha Dato = Peticion.Datos;
                List<GastosAEstacion> gastos = new List<GastosAEstacion>();
                VentasBusiness _business = new VentasBusiness();

                gastos = _business.GetGastosAEstacion(Dato.FechaInicial, Dato.FechaFinal, Dato.Gasolinera);

                _res.respuesta = gastos;
                _res.exito = true;
                _res.mensaje = "OK";
            }
            catch (Exception ex)
            {
                _res.exito = false;
                _res.mensaje = ex.Message;
                _res.codigo = CodigoID.NoExiste;
            }

            return Ok(_res);
        }
        /// <summary>
        /// Forwards the dates and the station to GetVentasMasCien and returns its rows without
        /// further filtering; any selection rule belongs to the business method.
        /// </summary>
        [HttpPost]
        public IHttpActionResult GetVentasMasCien(PeticionGenerica<DCPeticionVentasEstacionFecha> Peticion)
        {
            RespuestaGenerica<VentasMasCien> _res = new RespuestaGenerica<VentasMasCien>();

            try
            {
                DCPeticionVentasEstacionFecha Dato = Peticion.Datos;
                List<VentasMasCien> ventasMasCiens = new List<VentasMasCien>();
                VentasBusiness _business = new VentasBusiness();

                ventasMasCiens = _business.GetVentasMasCien(Dato.FechaInicial, Dato.FechaFinal, Dato.Gasolinera);

                _res.respuesta = ventasMasCiens;
                _res.exito = true;
                _res.mensaje = "OK";
            }
            catch (Exception ex)
            {
                _res.exito = false;
                _res.mensaje = ex.Message;
                _res.codigo = CodigoID.NoExiste;
            }

            return Ok(_res);
        }

        /// <summary>
        /// Returns concept values for the station and range. GetConceptosValoresTotalizado uses the
        /// same arguments and result type but calls a different business method.
        /// </summary>
        [HttpPost]
        public IHttpActionResult GetConceptosValores(PeticionGenerica<DCPeticionVentasEstacionFecha> Peticion)
        {
            RespuestaGenerica<ConceptosValores> _res = new RespuestaGenerica<ConceptosValores>();

            try
            {
                DCPeticionVentasEstacionFecha Dato = Peticion.Datos;
                List<ConceptosValores> conceptosValores = new List<ConceptosValores>();
                VentasBusiness _business = new VentasBusiness();

                conceptosValores = _business.GetConceptosValores(Dato.FechaInicial, Dato.FechaFinal, Dato.Gasolinera);

                _res.respuesta = conceptosValores;
                _res.exito = true;
                _res.mensaje = "OK";
            }
            catch (Exception ex)
            {
                _res.exito = false;
                _res.mensaje = ex.Message;
                _res.codigo = CodigoID.NoExiste;
            }

            return Ok(_res);
        }

        /// <summary>
        /// Shares its arguments and the ConceptosValores result type with GetConceptosValores but
        /// calls GetConceptosValoresTotalizados. The two actions differ only in what the business
        /// layer returns.
        /// </summary>
        [HttpPost]
        public IHttpActionResult GetConceptosValoresTotalizado(PeticionGenerica<DCPeticionVentasEstacionFecha> Peticion)
        {
            RespuestaGenerica<ConceptosValores> _res = new RespuestaGenerica<ConceptosValores>();

            try
            {
                DCPeticionVentasEstacionFecha Dato = Peticion.Datos;
                List<ConceptosValores> conceptosValores = new List<ConceptosValores>();
                VentasBusiness _business = new VentasBusiness();

                conceptosValores = _business.GetConceptosValoresTotalizados(Dato.FechaInicial, Dato.FechaFinal, Dato.Gasolinera);

                _res.respuesta = conceptosValores;
                _res.exito = true;
                _res.mensaje = "OK";
            }
            catch (Exception ex)
            {
                _res.exito = false;
                _res.mensaje = ex.Message;
                _res.codigo = CodigoID.NoExiste;
            }

            return Ok(_res);
        }

        /// <summary>
        /// Uses DCPeticionVentasEstacionFechaGeneral, which adds Tipo to the dates and station. All
        /// four values go to GetVentasClientes.
        /// </summary>
        [HttpPost]
        public IHttpActionResult GetVentasClientes(PeticionGenerica<DCPeticionVentasEstacionFechaGeneral> Peticion)
        {
            RespuestaGenerica<VentasClientes> _res = new RespuestaGenerica<VentasClientes>();

            try
            {
                DCPeticionVentasEstacionFechaGeneral Dato = Peticion.Datos;
                List<VentasClientes> VentasCliente = new List<VentasClientes>();
                VentasBusiness _business = new VentasBusiness();

                // The arguments go in this order: initial date, final date, station, then Tipo.
                VentasCliente = _business.GetVentasClientes(Dato.FechaInicial, Dato.FechaFinal, Dato.Gasolinera, Dato.Tipo);

                _res.respuesta = VentasCliente;
                _res.exito = true;
                _res.mensaje = "OK";
            }
            catch (Exception ex)
            {
                _res.exito = false;
                _res.mensaje = ex.Message;
                _res.codigo = CodigoID.NoExiste;
            }

            return Ok(_res);
        }

        /// <summary>
        /// Adds the request's Producto to the dates and station, and returns the VentasVsDespachos
        /// rows exactly as the business method produced them.
        /// </summary>
        [HttpPost]
        public IHttpActionResult GetVentasVsDespachos(PeticionGenerica<DCPeticionVentasEstacionFecha> Peticion)
        {
            RespuestaGenerica<VentasVsDespachos> _res = new RespuestaGenerica<VentasVsDespachos>();

            try
            {
                DCPeticionVentasEstacionFecha Dato = Peticion.Datos;
                List<VentasVsDespachos> VentasVsDespacho = new List<VentasVsDespachos>();
                VentasBusiness _business = new VentasBusiness();

                VentasVsDespacho = _business.GetVentasVsDespachos(Dato.FechaInicial, Dato.FechaFinal, Dato.Gasolinera, Dato.Producto);

                _res.respuesta = VentasVsDespacho;
                _res.exito = true;
                _res.mensaje = "OK";
            }
            catch (Exception ex)
            {
                _res.exito = false;
                _res.mensaje = ex.Message;
                _res.codigo = CodigoID.NoExiste;
            }

            return Ok(_res);
        }

        /// <summary>
        /// The action name and the business method name differ. This endpoint calls
        /// GetVentasFormaPag with the dates and station, so a search for the action name in the
        /// business layer will not find it.
        /// </summary>
        [HttpPost]
        public IHttpActionResult GetVentasFormaPagoTotalizado(PeticionGenerica<DCPeticionVentasEstacionFecha> Peticion)
        {
            RespuestaGenerica<VentasFormaPagoTotalizado> _res = new RespuestaGenerica<VentasFormaPagoTotalizado>();

            try
            {
                DCPeticionVentasEstacionFecha Dato = Peticion.Datos;
                List<VentasFormaPagoTotalizado> ventasFormaPagoTotalizado = new List<VentasFormaPagoTotalizado>();
                VentasBusiness _business = new VentasBusiness();

                ventasFormaPagoTotalizado = _business.GetVentasFormaPag(Dato.FechaInicial, Dato.FechaFinal, Dato.Gasolinera);

                _res.respuesta = ventasFormaPagoTotalizado;
                _res.exito = true;
                _res.mensaje = "OK";
            }
            catch (Exception ex)
            {
                _res.exito = false;
                _res.mensaje = ex.Message;
                _res.codigo = CodigoID.NoExiste;
            }

            return Ok(_res);
        }

        /// <summary>
        /// Calls GetVentasFormaPagProducto, where Producto narrows the rows in addition to the
        /// dates and station.
        /// </summary>
        [HttpPost]
        public IHttpActionResult GetVentasFormaPagoTotalizadoProducto(PeticionGenerica<DCPeticionVentasEstacionFecha> Peticion)
        {
            RespuestaGenerica<VentasFormaPagoProductos> _res = new RespuestaGenerica<VentasFormaPagoProductos>();

            try
            {
                DCPeticionVentasEstacionFecha Dato = Peticion.Datos;
                List<VentasFormaPagoProductos> ventasFormaPagoProductos = new List<VentasFormaPagoProductos>();
                VentasBusiness _business = new VentasBusiness();

                // Producto is the fourth argument, after the two dates and the station.
                ventasFormaPagoProductos = _business.GetVentasFormaPagProducto(Dato.FechaInicial, Dato.FechaFinal, Dato.Gasolinera, Dato.Producto);

                _res.respuesta = ventasFormaPagoProductos;
                _res.exito = true;
                _res.mensaje = "OK";
            }
            catch (Exception ex)
            {
                _res.exito = false;
                _res.mensaje = ex.Message;
                _res.codigo = CodigoID.NoExiste;
            }

            return Ok(_res);
        }

        /// <summary>
        /// Calls GetVentasFormaPagDeta with the dates and station only; the request's Producto is
        /// not forwarded.
        /// </summary>
        [HttpPost]
        public IHttpActionResult GetVentasFormaPagoTotalizadoDetProd(PeticionGenerica<DCPeticionVentasEstacionFecha> Peticion)
        {
            RespuestaGenerica<VentasFormaPagoDetalle> _res = new RespuestaGenerica<VentasFormaPagoDetalle>();

            try
            {
                DCPeticionVentasEstacionFecha Dato = Peticion.Datos;
                List<VentasFormaPagoDetalle> ventasFormaPagoDetalle = new List<VentasFormaPagoDetalle>();
                VentasBusiness _business = new VentasBusiness();

                ventasFormaPagoDetalle = _business.GetVentasFormaPagDeta(Dato.FechaInicial, Dato.FechaFinal, Dato.Gasolinera);

                _res.respuesta = ventasFormaPagoDetalle;
                _res.exito = true;
                _res.mensaje = "OK";
            }
            catch (Exception ex)
            {
                _res.exito = false;
                _res.mensaje = ex.Message;
                _res.codigo = CodigoID.NoExiste;
            }

            return Ok(_res);
        }

        /// <summary>
        /// Calls GetVentasProdCombDetalle and is the only action here that forwards Dato.Unidad,
        /// passed after the dates and station.
        /// </summary>
        [HttpPost]
        public IHttpActionResult GetVentasComProDetalle(PeticionGenerica<DCPeticionVentasEstacionFecha> Peticion)
        {
            RespuestaGenerica<VentasCombustibleProductosDetalle> _res = new RespuestaGenerica<VentasCombustibleProductosDetalle>();

            try
            {
                DCPeticionVentasEstacionFecha Dato = Peticion.Datos;
                List<VentasCombustibleProductosDetalle> ventasCombustibleDetalle = new List<VentasCombustibleProductosDetalle>();
                VentasBusiness _business = new VentasBusiness();

                // Unidad is the fourth argument, in the position other actions use for Producto.
                ventasCombustibleDetalle = _business.GetVentasProdCombDetalle(Dato.FechaInicial, Dato.FechaFinal, Dato.Gasolinera, Dato.Unidad);

                _res.respuesta = ventasCombustibleDetalle;
                _res.exito = true;
                _res.mensaje = "OK";
            }
            catch (Exception ex)
            {
                _res.exito = false;
                _res.mensaje = ex.Message;
                _res.codigo = CodigoID.NoExiste;
            }

            return Ok(_res);
        }

        /// <summary>
        /// Calls GetConceptosManual with the dates and station and returns its rows as
        /// VentasManuales.
        /// </summary>
        [HttpPost]
        public IHttpActionResult GetConceptosManuales(PeticionGenerica<DCPeticionVentasEstacionFecha> Peticion)
        {
            RespuestaGenerica<VentasManuales> _res = new RespuestaGenerica<VentasManuales>();

            try
            {
                DCPeticionVentasEstacionFecha Dato = Peticion.Datos;
                List<VentasManuales> ventasManuales = new List<VentasManuales>();
                VentasBusiness _business = new VentasBusiness();

                ventasManuales = _business.GetConceptosManual(Dato.FechaInicial, Dato.FechaFinal, Dato.Gasolinera);

                _res.respuesta = ventasManuales;
                _res.exito = true;
                _res.mensaje = "OK";
            }
            catch (Exception ex)
            {
                _res.exito = false;
                _res.mensaje = ex.Message;
                _res.codigo = CodigoID.NoExiste;
            }

            return Ok(_res);
        }

        /// <summary>
        /// Returns invoice sales for the dates and station through GetVentasFacturas, following the
        /// shared pattern with no extra filters.
        /// </summary>
        [HttpPost]
        public IHttpActionResult GetVentasFacturas(PeticionGenerica<DCPeticionVentasEstacionFecha> Peticion)
        {
            RespuestaGenerica<VentasFacturas> _res = new RespuestaGenerica<VentasFacturas>();

            try
            {
                DCPeticionVentasEstacionFecha Dato = Peticion.Datos;
                List<VentasFacturas> ventasFacturas = new List<VentasFacturas>();
                VentasBusiness _business = new VentasBusiness();

                ventasFacturas = _business.GetVentasFacturas(Dato.FechaInicial, Dato.FechaFinal, Dato.Gasolinera);

                _res.respuesta = ventasFacturas;
                _res.exito = true;
                _res.mensaje = "OK";
            }
            catch (Exception ex)
            {
                _res.exito = false;
                _res.mensaje = ex.Message;
                _res.codigo = CodigoID.NoExiste;
            }

            return Ok(_res);
        }
    }
}
