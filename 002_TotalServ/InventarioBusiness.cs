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
    public class InventarioBusiness
    {
        string ConnectionSringTG;
        public DataRepository DataRepository { get; set; }
        public InventarioRepository InventarioRepository { get; set; }
        public InventarioBusiness()
        {
            DataRepository = new DataRepository();
            InventarioRepository = new InventarioRepository();
        }

        public Empleado GetEmpleado(int EmpleadoIds)
        {
            this.ConnectionSringTG = this.DataRepository.ConexioTG();
            Empleado listEmpleado = InventarioRepository.GetEmpleado(this.ConnectionSringTG, EmpleadoIds);
            return listEmpleado;
        }

        public Empleado GetEmpleadoBuscar(int EmpleadoIds)
        {
            this.ConnectionSringTG = this.DataRepository.ConexioTG();
            Empleado listEmpleado = InventarioRepository.GetEmpleado(this.ConnectionSringTG, EmpleadoIds);
            return listEmpleado;
        }
        public SelectCambiosAnti GetEmpleadoBuscarAnticipada(int EmpleadoId, int MovimientoId, string MovimientoFechaCambio)
        {
            this.ConnectionSringTG = this.DataRepository.ConexioTG();
            SelectCambiosAnti listEmpleado = InventarioRepository.GetEmpleadoAnticipado(this.ConnectionSringTG, EmpleadoId, MovimientoId, MovimientoFechaCambio);
            return listEmpleado;
        }

        public Empleado GetEmpleadoOtraSolicitud(int EmpleadoIds)
        {
            this.ConnectionSringTG = this.DataRepository.ConexioTG();
            Empleado listEmpleado = InventarioRepository.GetEmpleadoOtraSolicitud(this.ConnectionSringTG, EmpleadoIds);
            return listEmpleado;
        }

        public List<TipoMovimiento> GetTipoMovimiento()
        {
            this.ConnectionSringTG = this.DataRepository.ConexioTG();
            List<TipoMovimiento> listTipoMovimiento = InventarioRepository.GetTipoMovimiento(this.ConnectionSringTG);
            return listTipoMovimiento;
        }

        public List<Articulo> GetArticulo()
        {
            this.ConnectionSringTG = this.DataRepository.ConexioTG();
            List<Articulo> listArticulo = InventarioRepository.GetArticulo(this.ConnectionSringTG);
            return listArticulo;
        }

        public List<Area> GetArea()
        {
            this.ConnectionSringTG = this.DataRepository.ConexioTG();
            List<Area> listArea = InventarioRepository.GetArea(this.ConnectionSringTG);
            return listArea;
        }

        public List<Departamento> GetDepartamento()
        {
            this.ConnectionSringTG = this.DataRepository.ConexioTG();
            List<Departamento> listDepartamento = InventarioRepository.GetDepartamento(this.ConnectionSringTG);
            return listDepartamento;
        }

        public List<Puesto> GetPuesto()
        {
            this.ConnectionSringTG = this.DataRepository.ConexioTG();
            List<Puesto> listPuesto = InventarioRepository.GetPuesto(this.ConnectionSringTG);
            return listPuesto;
        }

        public List<Empresa> GetEmpresa()
        {
            this.ConnectionSringTG = this.DataRepository.ConexioTG();
            List<Empresa> listEmpresa = InventarioRepository.GetEmpresa(this.ConnectionSringTG);
            return listEmpresa;
        }

        public List<Estaciones> GetEstacion()
        {
            this.ConnectionSringTG = this.DataRepository.ConexioTG();
            List<Estaciones> listEstaciones = InventarioRepository.GetEstacion(this.ConnectionSringTG);
            return listEstaciones;
        }

        public int GetSolicitud(DateTime SolicitudFecha, int EmpleadoId, int SolicitudEstatus, string SolicitudObservaciones)
        {
            this.ConnectionSringTG = this.DataRepository.ConexioTG();
            int solicitud = InventarioRepository.InsertSolicitud(this.ConnectionSringTG, SolicitudFecha, EmpleadoId, SolicitudEstatus, SolicitudObservaciones,0);
            return solicitud;

        }

        public SolicitudDetalle GetSolicitudDetalle(int SolicitudId, int ArticuloId,
            string SolicitudDetalleArticuloDescr, int SolicitudDetalleArticuloCantidad, int TipoMovimientoId,
           string SolicitudDetalleArticuloTipoDescr, DateTime SolicitudDetalleFecha, string SolicitudDetalleObservaciones, int EstadoSolicitudId)
        {
            this.ConnectionSringTG = this.DataRepository.ConexioTG();
            SolicitudDetalle solicitud = InventarioRepository.InsertSolicitudDetalle(this.ConnectionSringTG, SolicitudId, ArticuloId,
            SolicitudDetalleArticuloDescr, SolicitudDetalleArticuloCantidad, TipoMovimientoId,
           SolicitudDetalleArticuloTipoDescr, SolicitudDetalleFecha, SolicitudDetalleObservaciones, EstadoSolicitudId);
            return solicitud;

        }

        public List<SolicitudesView> GetRecepcionSolicitud(int gasolinera)
        {
            this.ConnectionSringTG = this.DataRepository.ConexioTG();
            List<SolicitudesView> solicituds = InventarioRepository.SelectRecepcionSolicitud(this.ConnectionSringTG, gasolinera);
            return solicituds;
        }

        public List<InventarioView> GetInventarioCantidades()
        {
            this.ConnectionSringTG = this.DataRepository.ConexioTG();
            List<InventarioView> inventario = InventarioRepository.SelectInventarioCantidades(this.ConnectionSringTG);
            return inventario;
        }

        public List<RecepcionSolicitudDetalle> GetRecepcionSolicitudDetalle(int SolicitudId)
        {
            this.ConnectionSringTG = this.DataRepository.ConexioTG();
            List<RecepcionSolicitudDetalle> recepcion = InventarioRepository.SelectRecepcionSolicitudDetalle(this.ConnectionSringTG, SolicitudId);
            return recepcion;
        }

        public CancelarSolicitud GetCancelarSolicitud( int SolicitudId)
        {
            this.ConnectionSringTG = this.DataRepository.ConexioTG();
            CancelarSolicitud cancelars = InventarioRepository.CancelarSolicitud(this.ConnectionSringTG, SolicitudId);
            return cancelars;
        }

        public CancelarSolicitud GetCancelarSolicitudPreau(int SolicitudId)
        {
            this.ConnectionSringTG = this.DataRepository.ConexioTG();
            CancelarSolicitud cancelars = InventarioRepository.CancelarSolicitudPre(this.ConnectionSringTG, SolicitudId);
            return cancelars;
        }

        public CancelarSolicitud GetCancelarSolicitudAut(int SolicitudId)
        {
            this.ConnectionSringTG = this.DataRepository.ConexioTG();
            CancelarSolicitud cancelars = InventarioRepository.CancelarSolicitudAutor(this.ConnectionSringTG, SolicitudId);
            return cancelars;
        }

        public int GetMovimiento(DateTime MovimientoFecha, int SolicitudId, int EmpleadoId, int EstadoSolicitudId, string MovimientoObservaciones)
        {
            this.ConnectionSringTG = this.DataRepository.ConexioTG();
            int movimiento = InventarioRepository.InsertMovimiento(this.ConnectionSringTG, MovimientoFecha, SolicitudId, EmpleadoId, EstadoSolicitudId, MovimientoObservaciones);
            return movimiento;
        }

        public MovimientoDetalle GetMovimientoDetalle(int MovimientoId,int SolicitudId, int ArticuloId,
            string MovimientoDetalleArticuloDescr,int MovimientoDetalleArticuloCantidad, int TipoMovimientoId, 
            string MovimientoDetalleArticuloTipoDescr, DateTime MovimientoDetalleFecha, string MovimientoDetalleObservaciones, int EstadoSolicitudId)
        {
            this.ConnectionSringTG = this.DataRepository.ConexioTG();
            MovimientoDetalle detalles = InventarioRepository.InsertMovimientoDetalle(this.ConnectionSringTG, MovimientoId,SolicitudId, ArticuloId,
            MovimientoDetalleArticuloDescr, MovimientoDetalleArticuloCantidad, TipoMovimientoId,
            MovimientoDetalleArticuloTipoDescr, MovimientoDetalleFecha, MovimientoDetalleObservaciones, EstadoSolicitudId);
            return detalles;
        }

        public int GetAutorizarMovimiento(DateTime MovimientoFecha, int MovimientoId,int SolicitudId, int EmpleadoId, int EstadoSolicitudId, string MovimientoObservaciones)
        {
            this.ConnectionSringTG = this.DataRepository.ConexioTG();
            int movimiento = InventarioRepository.AutorizarMovimiento(this.ConnectionSringTG, MovimientoId, MovimientoFecha, SolicitudId, EmpleadoId, EstadoSolicitudId, MovimientoObservaciones);
            return movimiento;
        }

        public AutorizarMovimientoDetalle GetAutorizarMovimientoDetalle(int MovimientoId, int SolicitudId, int ArticuloId,
            string MovimientoDetalleArticuloDescr, int MovimientoDetalleArticuloCantidad, int TipoMovimientoId, 
            string MovimientoDetalleArticuloTipoDescr, DateTime MovimientoDetalleFecha, string MovimientoDetalleObservaciones, int EstadoSolicitudId)
        {
            this.ConnectionSringTG = this.DataRepository.ConexioTG();
            AutorizarMovimientoDetalle aus = InventarioRepository.AutorizarMovimientoDetalle(this.ConnectionSringTG, MovimientoId, SolicitudId, ArticuloId,
            MovimientoDetalleArticuloDescr, MovimientoDetalleArticuloCantidad, TipoMovimientoId,
            MovimientoDetalleArticuloTipoDescr, MovimientoDetalleFecha, MovimientoDetalleObservaciones, EstadoSolicitudId);
            return aus;
        }

        public List<RecepcionMovimientoDetalle> GetRecepcionMovimientoDetalle(int SolicitudId)
        {
            this.ConnectionSringTG = this.DataRepository.ConexioTG();
            List<RecepcionMovimientoDetalle> recepcions = InventarioRepository.SelectRecepcionMovimientoDetalle(this.ConnectionSringTG, SolicitudId);
            return recepcions;
        }

        public List<InventarioCantidadesView> GetSelectInventarioDetalle(int InventarioId)
        {
            this.ConnectionSringTG = this.DataRepository.ConexioTG();
            List<InventarioCantidadesView> inventariodetalle = InventarioRepository.SelectInventarioDetalle(this.ConnectionSringTG, InventarioId);
            return inventariodetalle;
        }

        public EliminarArticulos EliminarArticulos(int MovimientoDetalleId, int MovimientoId, int SolicitudId, int ArticuloId,
            string MovimientoDetalleArticuloDescr, int MovimientoDetalleArticuloCantidad, int TipoMovimientoId,
            string MovimientoDetalleArticuloTipoDescr, DateTime MovimientoDetalleFecha, string MovimientoDetalleObservaciones)
        {
            this.ConnectionSringTG = this.DataRepository.ConexioTG();
            EliminarArticulos elimars = InventarioRepository.EliminarArticulos(this.ConnectionSringTG, MovimientoDetalleId, MovimientoId, SolicitudId, ArticuloId,
            MovimientoDetalleArticuloDescr, MovimientoDetalleArticuloCantidad, TipoMovimientoId,
            MovimientoDetalleArticuloTipoDescr, MovimientoDetalleFecha, MovimientoDetalleObservaciones);
            return elimars;
        }

        public int GetInventarioCantidadesTransito(int InventarioId, int ArticuloId, int TipoMovimientoId, DateTime InventarioDetalleTransitoFecha, int InventarioDetalleTransitoCantidad,int EstadoSolicitud)
        {
            this.ConnectionSringTG = this.DataRepository.ConexioTG();
            int transitos = InventarioRepository.InventarioCantidadesTransito(this.ConnectionSringTG, InventarioId,ArticuloId,TipoMovimientoId,
              InventarioDetalleTransitoFecha, InventarioDetalleTransitoCantidad,EstadoSolicitud);
            return transitos;
        }

        public List<InventarioCantidadesTransitoDetalle> SelectInventarioCantidadesTransitoDetalle(int InventarioId)
        {
            this.ConnectionSringTG = this.DataRepository.ConexioTG();
            List<InventarioCantidadesTransitoDetalle> transitodetalle = InventarioRepository.InventarioCantidadesTransitoDetalle(this.ConnectionSringTG, InventarioId);
            return transitodetalle;
        }

        public List<InventarioCantidadesEntradaDetalle> SelectInventarioCantidadesEntradaDetalle(int InventarioDetalleTransitoId)
        {
            this.ConnectionSringTG = this.DataRepository.ConexioTG();
            List<InventarioCantidadesEntradaDetalle> entradadetalle = InventarioRepository.InventarioCantidadesEntradaDetalle(this.ConnectionSringTG, InventarioDetalleTransitoId);
            return entradadetalle;
        }

        public List<Proveedor> GetProveedor()
        {
            this.ConnectionSringTG = this.DataRepository.ConexioTG();
            List< Proveedor> proveedor = InventarioRepository.GetProveedor(this.ConnectionSringTG);
            return proveedor;
        }

        public int GetInventarioCantidadesEntrada(int InventarioDetalleTransitoId, int InventarioId, int ArticuloId, int TipoMovimientoId, DateTime InventarioDetalleEntradaFecha, int InventarioDetalleEntradaCantidad, int AlmacenId, int ProveedorId, string NoOrden, string NoFactura)
        {
            this.ConnectionSringTG = this.DataRepository.ConexioTG();
            int entradas = InventarioRepository.InventarioCantidadesEntrada(this.ConnectionSringTG, InventarioDetalleTransitoId, InventarioId, ArticuloId, TipoMovimientoId,
              InventarioDetalleEntradaFecha, InventarioDetalleEntradaCantidad, AlmacenId, ProveedorId, NoOrden, NoFactura);
            return entradas;
        }

        public int GetEliminarInventarioTransito(int InventarioDetalleTransitoId, int InventarioId, int ArticuloId, int TipoMovimientoId, DateTime InventarioDetalleTransitoFecha, int InventarioDetalleTransitoCantidad, int EstadoSolicitudId)
        {
            this.ConnectionSringTG = this.DataRepository.ConexioTG();
            int transitos = InventarioRepository.EliminarInventarioTransito(this.ConnectionSringTG, InventarioDetalleTransitoId, InventarioId,ArticuloId,TipoMovimientoId,
                InventarioDetalleTransitoFecha, InventarioDetalleTransitoCantidad, EstadoSolicitudId);
            return transitos;
        }       

        public List<SelectCambios> GetSelectCambiosInv(int Ejercicio, int Periodo, int gasolinera)
        {
            this.ConnectionSringTG = this.DataRepository.ConexioTG();
            List<SelectCambios> selectCambios = InventarioRepository.GetSelectCambios(this.ConnectionSringTG, Ejercicio, Periodo, gasolinera);
            return selectCambios;
        }
        public List<SelectCambios> GetSelectCambiosInvAnticipada(int EmpleadoId)
        {
            this.ConnectionSringTG = this.DataRepository.ConexioTG();
            List<SelectCambios> selectCambios = InventarioRepository.GetSelectCambiosAnticipada(this.ConnectionSringTG, EmpleadoId);
            return selectCambios;
        }

        public List<RecepcionCambioEncabezado> GetRecepcionCambioEncabezado(int Ejercicio, int Periodo)
        {
            this.ConnectionSringTG = this.DataRepository.ConexioTG();
            List<RecepcionCambioEncabezado> respuestacambio = InventarioRepository.SelectRecepcionCambioEncabezado(this.ConnectionSringTG, Ejercicio, Periodo);
            return respuestacambio;
        }

        public List<RecepcionCambioEncabezado> GetRecepcionCambioEncabezadoAnti(int EmpleadoId, int MovimientoId)
        {
            this.ConnectionSringTG = this.DataRepository.ConexioTG();
            List<RecepcionCambioEncabezado> respuestacambio = InventarioRepository.SelectRecepcionCambioEncabezadoAnti(this.ConnectionSringTG, EmpleadoId, MovimientoId);
            return respuestacambio;
        }

         public int GetCambioMovimiento(MovimientoCambioSolicitud cambios)
        {
            this.ConnectionSringTG = this.DataRepository.ConexioTG();
            
            Movimiento getmovimiento = cambios.movimiento;
            int solicitud = InventarioRepository.InsertSolicitud(this.ConnectionSringTG, getmovimiento.MovimientoFecha, getmovimiento.EmpleadoId, 6, getmovimiento.MovimientoObservaciones, getmovimiento.SolicitudId);
            foreach (var i in cambios.movimientoDetalle)
            {
                InventarioRepository.InsertSolicitudDetalle(this.ConnectionSringTG, solicitud, i.ArticuloId,
            i.MovimientoDetalleArticuloDescr, i.MovimientoDetalleArticuloCantidad, i.TipoMovimientoId,
           i.MovimientoDetalleArticuloTipoDescr, i.MovimientoDetalleFecha, i.MovimientoDetalleObservaciones, i.EstadoSolicitudId);
            }
            return solicitud;
        }

        public List<ReporteMovimientoEmpleado> GetMovimientoEmpleado()
        {
            this.ConnectionSringTG = this.DataRepository.ConexioTG();
            List < ReporteMovimientoEmpleado > movimiento = InventarioRepository.GetMoviEmpelado(this.ConnectionSringTG);
            return movimiento;
        }

        public List<RecepcionCambioUniforme> GetRecepcionCambioUni(int EmpleadoId)
        {
            this.ConnectionSringTG = this.DataRepository.ConexioTG();
            List<RecepcionCambioUniforme> uniformeses = InventarioRepository.SelectRecepcionCambioUni(this.ConnectionSringTG, EmpleadoId);
            return uniformeses;
        }

        public EliminarCambioUniformes EliminarUnis(int EmpleadoUniformesDetalleId)
        {
            this.ConnectionSringTG = this.DataRepository.ConexioTG();
            EliminarCambioUniformes unis = InventarioRepository.EliminarUniforme(this.ConnectionSringTG, EmpleadoUniformesDetalleId);
            return unis;
        }

        public int GetUniformesEmp(int EmpleadoId,int EmpresaId,int CentroCostosId,int AreaId,int ArticuloId,int EmpleadoUniformesDetalleCantidad, 
       DateTime EmpleadoUniformesDetalleFecha,string EmpleadoUniformesDetalleArticuloDescr, int TipoMovimientoId,string EmpleadoUniformesDetalleArticuloTipoDescr,int EstadoSolicitudId,int EmpleadoUniformesDetalleId)
        {
            this.ConnectionSringTG = this.DataRepository.ConexioTG();
            int cambiouni = InventarioRepository.InsertCambioUniformes(this.ConnectionSringTG, EmpleadoId, EmpresaId, CentroCostosId, AreaId, ArticuloId, EmpleadoUniformesDetalleCantidad,
                EmpleadoUniformesDetalleFecha, EmpleadoUniformesDetalleArticuloDescr, TipoMovimientoId, EmpleadoUniformesDetalleArticuloTipoDescr, EstadoSolicitudId,EmpleadoUniformesDetalleId);
            return cambiouni;
        }
        public int GetUniformesEmpNuevo(int EmpleadoId, int EmpresaId, int CentroCostosId, int AreaId, int ArticuloId, int EmpleadoUniformesDetalleCantidad,
       DateTime EmpleadoUniformesDetalleFecha, string EmpleadoUniformesDetalleArticuloDescr, int TipoMovimientoId, string EmpleadoUniformesDetalleArticuloTipoDescr, int EstadoSolicitudId,int EmpleadoUniformesDetalleId)
        {
            this.ConnectionSringTG = this.DataRepository.ConexioTG();
            int cambiouni = InventarioRepository.InsertNuevoMovimientos(this.ConnectionSringTG, EmpleadoId, EmpresaId, CentroCostosId, AreaId, ArticuloId, EmpleadoUniformesDetalleCantidad,
                EmpleadoUniformesDetalleFecha, EmpleadoUniformesDetalleArticuloDescr, TipoMovimientoId, EmpleadoUniformesDetalleArticuloTipoDescr, EstadoSolicitudId, EmpleadoUniformesDetalleId);
            return cambiouni;
        }

        public List<EntregaUniformesMes> GetSelectCambiosUni(string FechaInicial, string FechaFinal, int Gasolinera)
        {
            this.ConnectionSringTG = this.DataRepository.ConexioTG();
            List<EntregaUniformesMes> EntregaUniformes = InventarioRepository.GetEntregaMes(this.ConnectionSringTG, FechaInicial, FechaFinal,Gasolinera);
            return EntregaUniformes;
        }

        public List<SelectCambiosCompras> GetSelectCambiosInvCompras(int Ejercicio, int Periodo)
        {
            this.ConnectionSringTG = this.DataRepository.ConexioTG();
            List<SelectCambiosCompras> selectCambios = InventarioRepository.GetSelectCambiosCompra(this.ConnectionSringTG, Ejercicio, Periodo);
            return selectCambios;
        }
        public int GetEmpleadoValida(int EmpleadoId)
        {
            this.ConnectionSringTG = this.DataRepository.ConexioTG();
            int SelectEmpleado = InventarioRepository.GetEmpleadoVal(this.ConnectionSringTG, EmpleadoId);
            return SelectEmpleado;
        }
        public List<EmpleadoDevolucion> GetEmpleadoDev(int EmpleadoIds, int Gasolinera)
        {
            this.ConnectionSringTG = this.DataRepository.ConexioTG();
            List<EmpleadoDevolucion> SelectEmpleado = InventarioRepository.GetDevolucionEmpleado(this.ConnectionSringTG, EmpleadoIds, Gasolinera);
            return SelectEmpleado;
        }

        public List<RespuestaDevolucionEncabezado> GetRecepcionDevolucionEncabezado(int EmpleadoId, int MovimientoId)
        {
            this.ConnectionSringTG = this.DataRepository.ConexioTG();
            List<RespuestaDevolucionEncabezado> respuestadevolucion = InventarioRepository.SelectRecepcionDevEncabezado(this.ConnectionSringTG, EmpleadoId, MovimientoId);
            return respuestadevolucion;
        }

        public DevolucionArticulos DeArticulos(int MovimientoDetalleId, int MovimientoId, int SolicitudId, int ArticuloId,
            string MovimientoDetalleArticuloDescr, int MovimientoDetalleArticuloCantidad, int TipoMovimientoId,
            string MovimientoDetalleArticuloTipoDescr, DateTime MovimientoDetalleFecha, string MovimientoDetalleObservaciones)
        {
            this.ConnectionSringTG = this.DataRepository.ConexioTG();
            DevolucionArticulos deves = InventarioRepository.DevolArticulos(this.ConnectionSringTG, MovimientoDetalleId, MovimientoId, SolicitudId, ArticuloId,
            MovimientoDetalleArticuloDescr, MovimientoDetalleArticuloCantidad, TipoMovimientoId,
            MovimientoDetalleArticuloTipoDescr, MovimientoDetalleFecha, MovimientoDetalleObservaciones);
            return deves;
        }

        public DevolucionArticulos DeArticulosdb(int MovimientoDetalleId, int MovimientoId, int SolicitudId, int ArticuloId,
            string MovimientoDetalleArticuloDescr, int MovimientoDetalleArticuloCantidad, int TipoMovimientoId,
            string MovimientoDetalleArticuloTipoDescr, DateTime MovimientoDetalleFecha, string MovimientoDetalleObservaciones)
        {
            this.ConnectionSringTG = this.DataRepository.ConexioTG();
            DevolucionArticulos deves = InventarioRepository.DevolArticulosdb(this.ConnectionSringTG, MovimientoDetalleId, MovimientoId, SolicitudId, ArticuloId,
            MovimientoDetalleArticuloDescr, MovimientoDetalleArticuloCantidad, TipoMovimientoId,
            MovimientoDetalleArticuloTipoDescr, MovimientoDetalleFecha, MovimientoDetalleObservaciones);
            return deves;
        }

        public MovimientoDetalle GetDevolucionDetalle(int MovimientoDetalleId, int MovimientoId, int SolicitudId, int ArticuloId,
            string MovimientoDetalleArticuloDescr, int MovimientoDetalleArticuloCantidad, int TipoMovimientoId, 
            string MovimientoDetalleArticuloTipoDescr, DateTime MovimientoDetalleFecha, string MovimientoDetalleObservaciones, int EstadoSolicitudId)
        {
            this.ConnectionSringTG = this.DataRepository.ConexioTG();
            MovimientoDetalle detalles = InventarioRepository.InsertDevolucionDetalle(this.ConnectionSringTG, MovimientoDetalleId, MovimientoId,SolicitudId, ArticuloId,
            MovimientoDetalleArticuloDescr, MovimientoDetalleArticuloCantidad, TipoMovimientoId,
            MovimientoDetalleArticuloTipoDescr, MovimientoDetalleFecha, MovimientoDetalleObservaciones, EstadoSolicitudId);
            return detalles;
        }

        public RespuestaGenerica<InventarioResponse> GetInve(int ArticuloId, int SolicitudDetalleArticuloCantidad)
        {
            this.ConnectionSringTG = this.DataRepository.ConexioTG();
            RespuestaGenerica<InventarioResponse> inve = InventarioRepository.GetInventario(this.ConnectionSringTG, ArticuloId, SolicitudDetalleArticuloCantidad);
            return inve;
        }

        public List<InventarioResponses> GetInven(InventarioEmpp inventarios)
        {
            List<InventarioResponses> getresponses = new List<InventarioResponses>();
            this.ConnectionSringTG = this.DataRepository.ConexioTG();
            foreach (var i in inventarios.movimientoDetalle)
            {
                getresponses.Add( InventarioRepository.GetInventarioEmpleado(this.ConnectionSringTG, i.ArticuloId, i.MovimientoDetalleArticuloCantidad));
            }
            return getresponses;
        }
        public int InsertEmpleados(int EmpleadoId, string EmpleadoNombre, string EmpleadoRFC, string EmpleadoPaterno,
            string EmpleadoMaterno, DateTime EmpleadoFechaIngreso, int DepartamentoId, int AreaId, int PuestoId,
            int EmpresaId, int EstacionesId, bool EmpleadoEstatus)
        {
            this.ConnectionSringTG = this.DataRepository.ConexioTG();
            int InserSelectPrintEmpleado = InventarioRepository.InsertEmpleadoss(this.ConnectionSringTG, EmpleadoId,
                EmpleadoNombre, EmpleadoRFC, EmpleadoPaterno, EmpleadoMaterno, EmpleadoFechaIngreso,
                DepartamentoId, AreaId, PuestoId, EmpresaId, EstacionesId, EmpleadoEstatus);
            return InserSelectPrintEmpleado;
        }

        public int ModificarEmpleados(int EmpleadoId, string EmpleadoNombre, string EmpleadoRFC, string EmpleadoPaterno,
            string EmpleadoMaterno, DateTime EmpleadoFechaIngreso, int DepartamentoId, int AreaId, int PuestoId,
            int EmpresaId, int EstacionesId, bool EmpleadoEstatus)
        {
            this.ConnectionSringTG = this.DataRepository.ConexioTG();
            int InserSelectPrintEmpleado = InventarioRepository.ModificarEmpleados(this.ConnectionSringTG, EmpleadoId,
                EmpleadoNombre, EmpleadoRFC, EmpleadoPaterno, EmpleadoMaterno, EmpleadoFechaIngreso,
                DepartamentoId, AreaId, PuestoId, EmpresaId, EstacionesId, EmpleadoEstatus);
            return InserSelectPrintEmpleado;
        }

        public List<Empleado> GetSelectAltaEmpleados()
        {
            this.ConnectionSringTG = this.DataRepository.ConexioTG();
            List<Empleado> SelectEmpleado = InventarioRepository.GetSelectEmpleados(this.ConnectionSringTG);
            return SelectEmpleado;
        }

    }
}
