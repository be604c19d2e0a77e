/*
 * Passes inventory, request, movement, uniform-change, return and employee operations through to
 * InventarioRepository, so callers never deal with connection strings. Each public method first
 * asks DataRepository.ConexionTG() for the connection string, stores it in ConnectionStringTG, and
 * hands it to the repository as the first argument. Most methods forward their parameters
 * unchanged and return the repository's result. InsertCambioMovimiento and GetInventarioEmpleado
 * do more: each loops over a collection and makes one repository call per element. No method reads
 * the stored connection string before setting it, so methods can be called in any order.
 */
using System;
using System.Collections.Generic;
using Total.Models;
using Total.Models.Respuestas;
using Total.Data;
using Total.Models.Respuestas.RespuestasProc;
using Total.Models.Respuestas.Common;
using Total.Models.Views;

namespace Total.Business
{
    /// <summary>
    /// Stateless apart from the two repositories and the cached connection string, so one instance
    /// can serve any sequence of calls; nothing must be initialized beyond the constructor.
    /// </summary>
    public class InventarioBusiness
    {
        /// <summary>
        /// Holds the value fetched by the most recent call; every method overwrites it right before
        /// use, so a stale value is never passed on.
        /// </summary>
        string ConnectionStringTG;
        /// <summary>
        /// Public and settable so another DataRepository can be assigned after construction; the
        /// next method call then takes its connection string from the new instance.
        /// </summary>
        public DataRepository DataRepository { get; set; }
        /// <summary>
        /// Receives every data call made by this class; replacing it redirects all of them, since
        /// no method creates its own repository.
        /// </summary>
        public InventarioRepository InventarioRepository { get; set; }
        /// <summary>
        /// Builds fresh repositories with their parameterless constructors, so a new
        /// InventarioBusiness is ready for use without further setup.
        /// </summary>
        public InventarioBusiness()
        {
            DataRepository = new DataRepository();
            InventarioRepository = new InventarioRepository();
        }

        /// <summary>
        /// Returns whatever InventarioRepository.GetEmpleado yields for the id; no null or
        /// not-found handling happens here.
        /// </summary>
        public Empleado GetEmpleado(int EmpleadoIds)
        {
            this.ConnectionStringTG = this.DataRepository.ConexionTG();
            return InventarioRepository.GetEmpleado(this.ConnectionStringTG, EmpleadoIds);
        }

        /// <summary>
        /// Makes the same repository call with the same arguments as GetEmpleado, so both return
        /// the same result for a given id.
        /// </summary>
        public Empleado GetEmpleadoBuscar(int EmpleadoIds)
        {
            this.ConnectionStringTG = this.DataRepository.ConexionTG();
            return InventarioRepository.GetEmpleado(this.ConnectionStringTG, EmpleadoIds);
        }
        /// <summary>
        /// MovimientoFechaCambio stays a string and is neither parsed nor checked here, so its
        /// format is whatever the repository expects.
        /// </summary>
        public SelectCambiosAnti GetEmpleadoBuscarAnticipada(int EmpleadoId, int MovimientoId, string MovimientoFechaCambio)
        {
            this.ConnectionStringTG = this.DataRepository.ConexionTG();
            return InventarioRepository.GetEmpleadoAnticipado(this.ConnectionStringTG, EmpleadoId, MovimientoId, MovimientoFechaCambio);
        }

        /// <summary>
        /// Goes to a different repository method than GetEmpleado, even though it takes the same
        /// single id.
        /// </summary>
        public Empleado GetEmpleadoOtraSolicitud(int EmpleadoIds)
        {
            this.ConnectionStringTG = this.DataRepository.ConexionTG();
            return InventarioRepository.GetEmpleadoOtraSolicitud(this.ConnectionStringTG, EmpleadoIds);
        }

        /// <summary>
        /// The catalog getters that follow (movement types, articles, areas, departments,
        /// positions, companies, stations) take no filter and return the repository's list as is.
        /// </summary>
        public List<TipoMovimiento> GetTipoMovimiento()
        {
            this.ConnectionStringTG = this.DataRepository.ConexionTG();
            return InventarioRepository.GetTipoMovimiento(this.ConnectionStringTG);
        }

        public List<Articulo> GetArticulo()
        {
            this.ConnectionStringTG = this.DataRepository.ConexionTG();
            return InventarioRepository.GetArticulo(this.ConnectionStringTG);
        }

        public List<Area> GetArea()
        {
            this.ConnectionStringTG = this.DataRepository.ConexionTG();
            return InventarioRepository.GetArea(this.ConnectionStringTG);
        }

        public List<Departamento> GetDepartamento()
        {
            this.ConnectionStringTG = this.DataRepository.ConexionTG();
            return InventarioRepository.GetDepartamento(this.ConnectionStringTG);
        }

        public List<Puesto> GetPuesto()
        {
            this.ConnectionStringTG = this.DataRepository.ConexionTG();
            return InventarioRepository.GetPuesto(this.ConnectionStringTG);
        }

        public List<Empresa> GetEmpresa()
        {
            this.ConnectionStringTG = this.DataRepository.ConexionTG();
            return InventarioRepository.GetEmpresa(this.ConnectionStringTG);
        }

        public List<Estaciones> GetEstacion()
        {
            this.ConnectionStringTG = this.DataRepository.ConexionTG();
            return InventarioRepository.GetEstacion(this.ConnectionStringTG);
        }

        /// <summary>
        /// The trailing 0 fills the repository parameter that InsertCambioMovimiento fills with
        /// movimiento.SolicitudId, so requests created here carry 0 in that slot; the returned int
        /// is later used as the SolicitudId for detail rows.
        /// </summary>
        public int InsertSolicitud(DateTime SolicitudFecha, int EmpleadoId, int SolicitudEstatus, string SolicitudObservaciones)
        {
            this.ConnectionStringTG = this.DataRepository.ConexionTG();
            return InventarioRepository.InsertSolicitud(this.ConnectionStringTG, SolicitudFecha, EmpleadoId, SolicitudEstatus, SolicitudObservaciones,0);

        }

        /// <summary>
        /// SolicitudId is expected to be the value returned by InsertSolicitud; every argument
        /// reaches the repository in the same order it arrives here.
        /// </summary>
        public SolicitudDetalle InsertSolicitudDetalle(int SolicitudId, int ArticuloId,
            string SolicitudDetalleArticuloDescr, int SolicitudDetalleArticuloCantidad, int TipoMovimientoId,
           string SolicitudDetalleArticuloTipoDescr, DateTime SolicitudDetalleFecha, string SolicitudDetalleObservaciones, int EstadoSolicitudId)
        {
            this.ConnectionStringTG = this.DataRepository.ConexionTG();
            return InventarioRepository.InsertSolicitudDetalle(this.ConnectionStringTG, SolicitudId, ArticuloId,
            SolicitudDetalleArticuloDescr, SolicitudDetalleArticuloCantidad, TipoMovimientoId,
           SolicitudDetalleArticuloTipoDescr, SolicitudDetalleFecha, SolicitudDetalleObservaciones, EstadoSolicitudId);

        }

        /// <summary>
        /// gasolinera is passed through as the only filter for the request list.
        /// </summary>
        public List<SolicitudesView> GetRecepcionSolicitud(int gasolinera)
        {
            this.ConnectionStringTG = this.DataRepository.ConexionTG();
            return InventarioRepository.SelectRecepcionSolicitud(this.ConnectionStringTG, gasolinera);
        }

        /// <summary>
        /// Takes no parameter, so the repository decides which inventory rows are included.
        /// </summary>
        public List<InventarioView> GetInventarioCantidades()
        {
            this.ConnectionStringTG = this.DataRepository.ConexionTG();
            return InventarioRepository.SelectInventarioCantidades(this.ConnectionStringTG);
        }

        /// <summary>
        /// Fetches detail rows for one request; pair with GetRecepcionSolicitud to get headers
        /// first.
        /// </summary>
        public List<RecepcionSolicitudDetalle> GetRecepcionSolicitudDetalle(int SolicitudId)
        {
            this.ConnectionStringTG = this.DataRepository.ConexionTG();
            return InventarioRepository.SelectRecepcionSolicitudDetalle(this.ConnectionStringTG, SolicitudId);
        }

        /// <summary>
        /// The three cancel methods take the same SolicitudId but each calls its own repository
        /// procedure, so choosing the wrong one changes which cancellation is recorded.
        /// </summary>
        public CancelarSolicitud CancelarSolicitud( int SolicitudId)
        {
            this.ConnectionStringTG = this.DataRepository.ConexionTG();
            return InventarioRepository.CancelarSolicitud(this.ConnectionStringTG, SolicitudId);
        }

        /// <summary>
        /// Variant of the cancellation routed to CancelarSolicitudPre.
        /// </summary>
        public CancelarSolicitud CancelarSolicitudPre(int SolicitudId)
        {
            this.ConnectionStringTG = this.DataRepository.ConexionTG();
            return InventarioRepository.CancelarSolicitudPre(this.ConnectionStringTG, SolicitudId);
        }

        /// <summary>
        /// Variant of the cancellation routed to CancelarSolicitudAutor.
        /// </summary>
        public CancelarSolicitud CancelarSolicitudAutor(int SolicitudId)
        {
            this.ConnectionStringTG = this.DataRepository.ConexionTG();
            return InventarioRepository.CancelarSolicitudAutor(this.ConnectionStringTG, SolicitudId);
        }

        /// <summary>
        /// Returns the repository's int result; InsertMovimientoDetalle takes a MovimientoId, so
        /// callers need a movement id before adding detail rows.
        /// </summary>
        public int InsertMovimiento(DateTime MovimientoFecha, int SolicitudId, int EmpleadoId, int EstadoSolicitudId, string MovimientoObservaciones)
        {
            this.ConnectionStringTG = this.DataRepository.ConexionTG();
            return InventarioRepository.InsertMovimiento(this.ConnectionStringTG, MovimientoFecha, SolicitudId, EmpleadoId, EstadoSolicitudId, MovimientoObservaciones);
        }

        /// <summary>
        /// Forwards every argument in order, including both MovimientoId and SolicitudId, so each
        /// detail row is linked to its movement and its request.
        /// </summary>
        public MovimientoDetalle InsertMovimientoDetalle(int MovimientoId,int SolicitudId, int ArticuloId,
            string MovimientoDetalleArticuloDescr,int MovimientoDetalleArticuloCantidad, int TipoMovimientoId, 
            string MovimientoDetalleArticuloTipoDescr, DateTime MovimientoDetalleFecha, string MovimientoDetalleObservaciones, int EstadoSolicitudId)
        {
            this.ConnectionStringTG = this.DataRepository.ConexionTG();
            return InventarioRepository.InsertMovimientoDetalle(this.ConnectionStringTG, MovimientoId,SolicitudId, ArticuloId,
            MovimientoDetalleArticuloDescr, MovimientoDetalleArticuloCantidad, TipoMovimientoId,
            MovimientoDetalleArticuloTipoDescr, MovimientoDetalleFecha, MovimientoDetalleObservaciones, EstadoSolicitudId);
        }

        /// <summary>
        /// The repository takes MovimientoId before MovimientoFecha, the reverse of this signature;
        /// the swap is done in the call below, so keep it if either signature changes.
        /// </summary>
        public int AutorizarMovimiento(DateTime MovimientoFecha, int MovimientoId,int SolicitudId, int EmpleadoId, int EstadoSolicitudId, string MovimientoObservaciones)
        {
            this.ConnectionStringTG = this.DataRepository.ConexionTG();
            return InventarioRepository.AutorizarMovimiento(this.ConnectionStringTG, MovimientoId, MovimientoFecha, SolicitudId, EmpleadoId, EstadoSolicitudId, MovimientoObservaciones);
        }

        /// <summary>
        /// Same parameter list as InsertMovimientoDetalle, but it calls the authorization procedure
        /// and returns an AutorizarMovimientoDetalle.
        /// </summary>
        public AutorizarMovimientoDetalle AutorizarMovimientoDetalle(int MovimientoId, int SolicitudId, int ArticuloId,
            string MovimientoDetalleArticuloDescr, int MovimientoDetalleArticuloCantidad, int TipoMovimientoId, 
            string MovimientoDetalleArticuloTipoDescr, DateTime MovimientoDetalleFecha, string MovimientoDetalleObservaciones, int EstadoSolicitudId)
        {
            this.ConnectionStringTG = this.DataRepository.ConexionTG();
            return InventarioRepository.AutorizarMovimientoDetalle(this.ConnectionStringTG, MovimientoId, SolicitudId, ArticuloId,
            MovimientoDetalleArticuloDescr, MovimientoDetalleArticuloCantidad, TipoMovimientoId,
            MovimientoDetalleArticuloTipoDescr, MovimientoDetalleFecha, MovimientoDetalleObservaciones, EstadoSolicitudId);
        }

        /// <summary>
        /// Looks up movement detail by SolicitudId, not by movement id.
        /// </summary>
        public List<RecepcionMovimientoDetalle> GetRecepcionMovimientoDetalle(int SolicitudId)
        {
            this.ConnectionStringTG = this.DataRepository.ConexionTG();
            return InventarioRepository.SelectRecepcionMovimientoDetalle(this.ConnectionStringTG, SolicitudId);
        }

        /// <summary>
        /// Returns the quantity rows for the single inventory record given by InventarioId.
        /// </summary>
        public List<InventarioCantidadesView> GetSelectInventarioDetalle(int InventarioId)
        {
            this.ConnectionStringTG = this.DataRepository.ConexionTG();
            return InventarioRepository.SelectInventarioDetalle(this.ConnectionStringTG, InventarioId);
        }

        /// <summary>
        /// Takes MovimientoDetalleId in addition to the movement detail fields, which identifies
        /// the exact row to remove; there is no EstadoSolicitudId here, unlike the insert methods.
        /// </summary>
        public EliminarArticulos EliminarArticulos(int MovimientoDetalleId, int MovimientoId, int SolicitudId, int ArticuloId,
            string MovimientoDetalleArticuloDescr, int MovimientoDetalleArticuloCantidad, int TipoMovimientoId,
            string MovimientoDetalleArticuloTipoDescr, DateTime MovimientoDetalleFecha, string MovimientoDetalleObservaciones)
        {
            this.ConnectionStringTG = this.DataRepository.ConexionTG();
            return InventarioRepository.EliminarArticulos(this.ConnectionStringTG, MovimientoDetalleId, MovimientoId, SolicitudId, ArticuloId,
            MovimientoDetalleArticuloDescr, MovimientoDetalleArticuloCantidad, TipoMovimientoId,
            MovimientoDetalleArticuloTipoDescr, MovimientoDetalleFecha, MovimientoDetalleObservaciones);
        }

        /// <summary>
        /// Forwards to the repository method InventarioCantidadesTransito; the public name adds an
        /// Insert prefix that the repository method lacks.
        /// </summary>
        public int InsertInventarioCantidadesTransito(int InventarioId, int ArticuloId, int TipoMovimientoId, DateTime InventarioDetalleTransitoFecha, int InventarioDetalleTransitoCantidad,int EstadoSolicitud)
        {
            this.ConnectionStringTG = this.DataRepository.ConexionTG();
            return InventarioRepository.InventarioCantidadesTransito(this.ConnectionStringTG, InventarioId,ArticuloId,TipoMovimientoId,
              InventarioDetalleTransitoFecha, InventarioDetalleTransitoCantidad,EstadoSolicitud);
        }

        /// <summary>
        /// Filtered by InventarioId; the InventarioDetalleTransitoId values it yields are what
        /// SelectInventarioCantidadesEntradaDetalle and InsertInventarioCantidadesEntrada take.
        /// </summary>
        public List<InventarioCantidadesTransitoDetalle> SelectInventarioCantidadesTransitoDetalle(int InventarioId)
        {
            this.ConnectionStringTG = this.DataRepository.ConexionTG();
            return InventarioRepository.InventarioCantidadesTransitoDetalle(this.ConnectionStringTG, InventarioId);
        }

        /// <summary>
        /// Filtered by a transit detail id, not by inventory id.
        /// </summary>
        public List<InventarioCantidadesEntradaDetalle> SelectInventarioCantidadesEntradaDetalle(int InventarioDetalleTransitoId)
        {
            this.ConnectionStringTG = this.DataRepository.ConexionTG();
            return InventarioRepository.InventarioCantidadesEntradaDetalle(this.ConnectionStringTG, InventarioDetalleTransitoId);
        }

        public List<Proveedor> GetProveedor()
        {
            this.ConnectionStringTG = this.DataRepository.ConexionTG();
            return InventarioRepository.GetProveedor(this.ConnectionStringTG);
        }

        /// <summary>
        /// Records an entry against a transit row given by InventarioDetalleTransitoId, along with
        /// warehouse, supplier, order and invoice data; NoOrden and NoFactura are passed as text
        /// without checks.
        /// </summary>
        public int InsertInventarioCantidadesEntrada(int InventarioDetalleTransitoId, int InventarioId, int ArticuloId, int TipoMovimientoId, DateTime InventarioDetalleEntradaFecha, int InventarioDetalleEntradaCantidad, int AlmacenId, int ProveedorId, string NoOrden, string NoFactura)
        {
            this.ConnectionStringTG = this.DataRepository.ConexionTG();
            return InventarioRepository.InventarioCantidadesEntrada(this.ConnectionStringTG, InventarioDetalleTransitoId, InventarioId, ArticuloId, TipoMovimientoId,
              InventarioDetalleEntradaFecha, InventarioDetalleEntradaCantidad, AlmacenId, ProveedorId, NoOrden, NoFactura);
        }

        /// <summary>
        /// Takes the full transit row values plus its id and passes all of them to the repository
        /// in order.
        /// </summary>
        public int EliminarInventarioTransito(int InventarioDetalleTransitoId, int InventarioId, int ArticuloId, int TipoMovimientoId, DateTime InventarioDetalleTransitoFecha, int InventarioDetalleTransitoCantidad, int EstadoSolicitudId)
        {
            this.ConnectionStringTG = this.DataRepository.ConexionTG();
            return InventarioRepository.EliminarInventarioTransito(this.ConnectionStringTG, InventarioDetalleTransitoId, InventarioId,ArticuloId,TipoMovimientoId,
                InventarioDetalleTransitoFecha, InventarioDetalleTransitoCantidad, EstadoSolicitudId);
        }       

        /// <summary>
        /// Ejercicio and Periodo select the period and gasolinera the station; all three reach the
        /// repository unchanged.
        /// </summary>
        public List<SelectCambios> GetSelectCambiosInv(int Ejercicio, int Periodo, int gasolinera)
        {
            this.ConnectionStringTG = this.DataRepository.ConexionTG();
            return InventarioRepository.GetSelectCambios(this.ConnectionStringTG, Ejercicio, Periodo, gasolinera);
        }
        /// <summary>
        /// Takes only EmpleadoId, with no period filter, and returns the same SelectCambios row
        /// type as GetSelectCambiosInv.
        /// </summary>
        public List<SelectCambios> GetSelectCambiosInvAnticipada(int EmpleadoId)
        {
            this.ConnectionStringTG = this.DataRepository.ConexionTG();
            return InventarioRepository.GetSelectCambiosAnticipada(this.ConnectionStringTG, EmpleadoId);
        }

        /// <summary>
        /// Filtered only by period, with no station parameter, unlike GetSelectCambiosInv.
        /// </summary>
        public List<RecepcionCambioEncabezado> GetRecepcionCambioEncabezado(int Ejercicio, int Periodo)
        {
            this.ConnectionStringTG = this.DataRepository.ConexionTG();
            return InventarioRepository.SelectRecepcionCambioEncabezado(this.ConnectionStringTG, Ejercicio, Periodo);
        }

        /// <summary>
        /// Filtered by employee and movement instead of period, but returns the same header type.
        /// </summary>
        public List<RecepcionCambioEncabezado> GetRecepcionCambioEncabezadoAnti(int EmpleadoId, int MovimientoId)
        {
            this.ConnectionStringTG = this.DataRepository.ConexionTG();
            return InventarioRepository.SelectRecepcionCambioEncabezadoAnti(this.ConnectionStringTG, EmpleadoId, MovimientoId);
        }

         /// <summary>
         /// Turns one movement with its detail lines into a request with matching detail rows, and
         /// returns the new request id.
         /// </summary>
         public int InsertCambioMovimiento(MovimientoCambioSolicitud cambios)
        {
            this.ConnectionStringTG = this.DataRepository.ConexionTG();
            
            // A null cambios or a null movimiento throws NullReferenceException before any
            // repository call, because the header fields are read from it.
            Movimiento movimiento = cambios.movimiento;
            // Status is fixed at 6 and movimiento.SolicitudId fills the slot that InsertSolicitud
            // fills with 0, so the new request keeps the id of the request it comes from; the
            // returned int is the id the detail rows use.
            int solicitud = InventarioRepository.InsertSolicitud(this.ConnectionStringTG, movimiento.MovimientoFecha, movimiento.EmpleadoId, 6, movimiento.MovimientoObservaciones, movimiento.SolicitudId);
            // One detail insert per line, in list order; for example, if the header call returns
            // 42 and there are three lines, three detail calls go out, each with SolicitudId 42.
            // An empty list yields a header only.
            foreach (var detalle in cambios.movimientoDetalle)
            {
                // Movement detail fields map one to one onto request detail fields; the returned
                // SolicitudDetalle is discarded, and an exception here propagates after the header
                // call has already run, because nothing in this method groups the calls.
                InventarioRepository.InsertSolicitudDetalle(this.ConnectionStringTG, solicitud, detalle.ArticuloId,
            detalle.MovimientoDetalleArticuloDescr, detalle.MovimientoDetalleArticuloCantidad, detalle.TipoMovimientoId,
           detalle.MovimientoDetalleArticuloTipoDescr, detalle.MovimientoDetalleFecha, detalle.MovimientoDetalleObservaciones, detalle.EstadoSolicitudId);
            }
            // Returns the header id even when there were no detail lines.
            return solicitud;
        }

        /// <summary>
        /// Takes no filter, so every row the repository returns is included.
        /// </summary>
        public List<ReporteMovimientoEmpleado> GetMovimientoEmpleado()
        {
            this.ConnectionStringTG = this.DataRepository.ConexionTG();
            return InventarioRepository.GetMovimientoEmpleado(this.ConnectionStringTG);
        }

        /// <summary>
        /// Filtered by employee only.
        /// </summary>
        public List<RecepcionCambioUniforme> GetRecepcionCambioUni(int EmpleadoId)
        {
            this.ConnectionStringTG = this.DataRepository.ConexionTG();
            return InventarioRepository.SelectRecepcionCambioUni(this.ConnectionStringTG, EmpleadoId);
        }

        /// <summary>
        /// Removes one uniform detail row by its id and returns the repository's
        /// EliminarCambioUniformes result.
        /// </summary>
        public EliminarCambioUniformes EliminarUniforme(int EmpleadoUniformesDetalleId)
        {
            this.ConnectionStringTG = this.DataRepository.ConexionTG();
            return InventarioRepository.EliminarUniforme(this.ConnectionStringTG, EmpleadoUniformesDetalleId);
        }

        /// <summary>
        /// InsertCambioUniformes and InsertNuevoMovimientos take the same twelve parameters in the
        /// same order but call different repository methods, so keep both signatures in step when
        /// changing either.
        /// </summary>
        public int InsertCambioUniformes(int EmpleadoId,int EmpresaId,int CentroCostosId,int AreaId,int ArticuloId,int EmpleadoUniformesDetalleCantidad, 
       DateTime EmpleadoUniformesDetalleFecha,string EmpleadoUniformesDetalleArticuloDescr, int TipoMovimientoId,string EmpleadoUniformesDetalleArticuloTipoDescr,int EstadoSolicitudId,int EmpleadoUniformesDetalleId)
        {
            this.ConnectionStringTG = this.DataRepository.ConexionTG();
            return InventarioRepository.InsertCambioUniformes(this.ConnectionStringTG, EmpleadoId, EmpresaId, CentroCostosId, AreaId, ArticuloId, EmpleadoUniformesDetalleCantidad,
                EmpleadoUniformesDetalleFecha, EmpleadoUniformesDetalleArticuloDescr, TipoMovimientoId, EmpleadoUniformesDetalleArticuloTipoDescr, EstadoSolicitudId,EmpleadoUniformesDetalleId);
        }
        /// <summary>
        /// Same inputs as InsertCambioUniformes, routed to InsertNuevoMovimientos;
        /// EmpleadoUniformesDetalleId is again passed last.
        /// </summary>
        public int InsertNuevoMovimientos(int EmpleadoId, int EmpresaId, int CentroCostosId, int AreaId, int ArticuloId, int EmpleadoUniformesDetalleCantidad,
       DateTime EmpleadoUniformesDetalleFecha, string EmpleadoUniformesDetalleArticuloDescr, int TipoMovimientoId, string EmpleadoUniformesDetalleArticuloTipoDescr, int EstadoSolicitudId,int EmpleadoUniformesDetalleId)
        {
            this.ConnectionStringTG = this.DataRepository.ConexionTG();
            return InventarioRepository.InsertNuevoMovimientos(this.ConnectionStringTG, EmpleadoId, EmpresaId, CentroCostosId, AreaId, ArticuloId, EmpleadoUniformesDetalleCantidad,
                EmpleadoUniformesDetalleFecha, EmpleadoUniformesDetalleArticuloDescr, TipoMovimientoId, EmpleadoUniformesDetalleArticuloTipoDescr, EstadoSolicitudId, EmpleadoUniformesDetalleId);
        }

        /// <summary>
        /// FechaInicial and FechaFinal are strings passed through without parsing, so their format
        /// is whatever the repository expects.
        /// </summary>
        public List<EntregaUniformesMes> GetSelectCambiosUni(string FechaInicial, string FechaFinal, int Gasolinera)
        {
            this.ConnectionStringTG = this.DataRepository.ConexionTG();
            return InventarioRepository.GetEntregaMes(this.ConnectionStringTG, FechaInicial, FechaFinal,Gasolinera);
        }

        /// <summary>
        /// Period filter only; returns the SelectCambiosCompras row type instead of SelectCambios.
        /// </summary>
        public List<SelectCambiosCompras> GetSelectCambiosInvCompras(int Ejercicio, int Periodo)
        {
            this.ConnectionStringTG = this.DataRepository.ConexionTG();
            return InventarioRepository.GetSelectCambiosCompra(this.ConnectionStringTG, Ejercicio, Periodo);
        }
        /// <summary>
        /// Returns the int from GetEmpleadoVal unchanged; what that value means is decided in the
        /// repository.
        /// </summary>
        public int GetEmpleadoValida(int EmpleadoId)
        {
            this.ConnectionStringTG = this.DataRepository.ConexionTG();
            return InventarioRepository.GetEmpleadoVal(this.ConnectionStringTG, EmpleadoId);
        }
        /// <summary>
        /// Filtered by employee and station.
        /// </summary>
        public List<EmpleadoDevolucion> GetEmpleadoDevolucion(int EmpleadoIds, int Gasolinera)
        {
            this.ConnectionStringTG = this.DataRepository.ConexionTG();
            return InventarioRepository.GetDevolucionEmpleado(this.ConnectionStringTG, EmpleadoIds, Gasolinera);
        }

        /// <summary>
        /// Filtered by employee and movement, like GetRecepcionCambioEncabezadoAnti, but it returns
        /// RespuestaDevolucionEncabezado rows.
        /// </summary>
        public List<RespuestaDevolucionEncabezado> GetRecepcionDevolucionEncabezado(int EmpleadoId, int MovimientoId)
        {
            this.ConnectionStringTG = this.DataRepository.ConexionTG();
            return InventarioRepository.SelectRecepcionDevEncabezado(this.ConnectionStringTG, EmpleadoId, MovimientoId);
        }

        /// <summary>
        /// DevolucionArticulos and DevolucionArticulosdb take the same parameters but call
        /// DevolArticulos and DevolArticulosdb respectively, so the choice of method picks the
        /// repository routine.
        /// </summary>
        public DevolucionArticulos DevolucionArticulos(int MovimientoDetalleId, int MovimientoId, int SolicitudId, int ArticuloId,
            string MovimientoDetalleArticuloDescr, int MovimientoDetalleArticuloCantidad, int TipoMovimientoId,
            string MovimientoDetalleArticuloTipoDescr, DateTime MovimientoDetalleFecha, string MovimientoDetalleObservaciones)
        {
            this.ConnectionStringTG = this.DataRepository.ConexionTG();
            return InventarioRepository.DevolArticulos(this.ConnectionStringTG, MovimientoDetalleId, MovimientoId, SolicitudId, ArticuloId,
            MovimientoDetalleArticuloDescr, MovimientoDetalleArticuloCantidad, TipoMovimientoId,
            MovimientoDetalleArticuloTipoDescr, MovimientoDetalleFecha, MovimientoDetalleObservaciones);
        }

        /// <summary>
        /// Same inputs as DevolucionArticulos, routed to DevolArticulosdb.
        /// </summary>
        public DevolucionArticulos DevolucionArticulosdb(int MovimientoDetalleId, int MovimientoId, int SolicitudId, int ArticuloId,
            string MovimientoDetalleArticuloDescr, int MovimientoDetalleArticuloCantidad, int TipoMovimientoId,
            string MovimientoDetalleArticuloTipoDescr, DateTime MovimientoDetalleFecha, string MovimientoDetalleObservaciones)
        {
            this.ConnectionStringTG = this.DataRepository.ConexionTG();
            return InventarioRepository.DevolArticulosdb(this.ConnectionStringTG, MovimientoDetalleId, MovimientoId, SolicitudId, ArticuloId,
            MovimientoDetalleArticuloDescr, MovimientoDetalleArticuloCantidad, TipoMovimientoId,
            MovimientoDetalleArticuloTipoDescr, MovimientoDetalleFecha, MovimientoDetalleObservaciones);
        }

        /// <summary>
        /// Takes MovimientoDetalleId in addition to the fields of InsertMovimientoDetalle, and
        /// returns a MovimientoDetalle just as that method does.
        /// </summary>
        public MovimientoDetalle InsertDevolucionDetalle(int MovimientoDetalleId, int MovimientoId, int SolicitudId, int ArticuloId,
            string MovimientoDetalleArticuloDescr, int MovimientoDetalleArticuloCantidad, int TipoMovimientoId, 
            string MovimientoDetalleArticuloTipoDescr, DateTime MovimientoDetalleFecha, string MovimientoDetalleObservaciones, int EstadoSolicitudId)
        {
            this.ConnectionStringTG = this.DataRepository.ConexionTG();
            return InventarioRepository.InsertDevolucionDetalle(this.ConnectionStringTG, MovimientoDetalleId, MovimientoId,SolicitudId, ArticuloId,
            MovimientoDetalleArticuloDescr, MovimientoDetalleArticuloCantidad, TipoMovimientoId,
            MovimientoDetalleArticuloTipoDescr, MovimientoDetalleFecha, MovimientoDetalleObservaciones, EstadoSolicitudId);
        }

        /// <summary>
        /// Checks a single article and quantity; the result comes wrapped in the repository's
        /// RespuestaGenerica.
        /// </summary>
        public RespuestaGenerica<InventarioResponse> GetInventario(int ArticuloId, int SolicitudDetalleArticuloCantidad)
        {
            this.ConnectionStringTG = this.DataRepository.ConexionTG();
            return InventarioRepository.GetInventario(this.ConnectionStringTG, ArticuloId, SolicitudDetalleArticuloCantidad);
        }

        /// <summary>
        /// Checks stock for each detail line of the request and returns one response per line, in
        /// the same order; for example, two lines give a list of two, and an empty list gives an
        /// empty result.
        /// </summary>
        public List<InventarioExistenciaResponse> GetInventarioEmpleado(InventarioEmpleado inventarioEmpleado)
        {
            // Created before the loop, so the method returns an empty list rather than null when
            // there are no lines.
            List<InventarioExistenciaResponse> respuestas = new List<InventarioExistenciaResponse>();
            // Fetched once and reused for every line in the loop.
            this.ConnectionStringTG = this.DataRepository.ConexionTG();
            foreach (var detalle in inventarioEmpleado.movimientoDetalle)
            {
                // Only ArticuloId and the quantity of each line are sent; a null
                // inventarioEmpleado or a null movimientoDetalle throws at the foreach.
                respuestas.Add( InventarioRepository.GetInventarioEmpleado(this.ConnectionStringTG, detalle.ArticuloId, detalle.MovimientoDetalleArticuloCantidad));
            }
            return respuestas;
        }
        /// <summary>
        /// Forwards all twelve employee fields in order and returns the repository's int.
        /// </summary>
        public int InsertEmpleados(int EmpleadoId, string EmpleadoNombre, string EmpleadoRFC, string EmpleadoPaterno,
            string EmpleadoMaterno, DateTime EmpleadoFechaIngreso, int DepartamentoId, int AreaId, int PuestoId,
            int EmpresaId, int EstacionesId, bool EmpleadoEstatus)
        {
            this.ConnectionStringTG = this.DataRepository.ConexionTG();
            return InventarioRepository.InsertEmpleados(this.ConnectionStringTG, EmpleadoId,
                EmpleadoNombre, EmpleadoRFC, EmpleadoPaterno, EmpleadoMaterno, EmpleadoFechaIngreso,
                DepartamentoId, AreaId, PuestoId, EmpresaId, EstacionesId, EmpleadoEstatus);
        }

        /// <summary>
        /// Same parameters and order as InsertEmpleados, routed to ModificarEmpleados.
        /// </summary>
        public int ModificarEmpleados(int EmpleadoId, string EmpleadoNombre, string EmpleadoRFC, string EmpleadoPaterno,
            string EmpleadoMaterno, DateTime EmpleadoFechaIngreso, int DepartamentoId, int AreaId, int PuestoId,
            int EmpresaId, int EstacionesId, bool EmpleadoEstatus)
        {
            this.ConnectionStringTG = this.DataRepository.ConexionTG();
            return InventarioRepository.ModificarEmpleados(this.ConnectionStringTG, EmpleadoId,
                EmpleadoNombre, EmpleadoRFC, EmpleadoPaterno, EmpleadoMaterno, EmpleadoFechaIngreso,
                DepartamentoId, AreaId, PuestoId, EmpresaId, EstacionesId, EmpleadoEstatus);
        }

        /// <summary>
        /// Takes no filter and returns the employee list exactly as the repository builds it.
        /// </summary>
        public List<Empleado> GetSelectAltaEmpleados()
        {
            this.ConnectionStringTG = this.DataRepository.ConexionTG();
            return InventarioRepository.GetSelectEmpleados(this.ConnectionStringTG);
        }

    }
}
