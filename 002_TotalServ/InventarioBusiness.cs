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
        string ConnectionStringTG;
        public DataRepository DataRepository { get; set; }
        public InventarioRepository InventarioRepository { get; set; }
        public InventarioBusiness()
        {
            DataRepository = new DataRepository();
            InventarioRepository = new InventarioRepository();
        }

        public Empleado GetEmpleado(int EmpleadoIds)
        {
            this.ConnectionStringTG = this.DataRepository.ConexionTG();
            Empleado listEmpleado = InventarioRepository.GetEmpleado(this.ConnectionStringTG, EmpleadoIds);
            return listEmpleado;
        }

        public Empleado GetEmpleadoBuscar(int EmpleadoIds)
        {
            this.ConnectionStringTG = this.DataRepository.ConexionTG();
            Empleado listEmpleado = InventarioRepository.GetEmpleado(this.ConnectionStringTG, EmpleadoIds);
            return listEmpleado;
        }
        public SelectCambiosAnti GetEmpleadoBuscarAnticipada(int EmpleadoId, int MovimientoId, string MovimientoFechaCambio)
        {
            this.ConnectionStringTG = this.DataRepository.ConexionTG();
            SelectCambiosAnti listEmpleado = InventarioRepository.GetEmpleadoAnticipado(this.ConnectionStringTG, EmpleadoId, MovimientoId, MovimientoFechaCambio);
            return listEmpleado;
        }

        public Empleado GetEmpleadoOtraSolicitud(int EmpleadoIds)
        {
            this.ConnectionStringTG = this.DataRepository.ConexionTG();
            Empleado listEmpleado = InventarioRepository.GetEmpleadoOtraSolicitud(this.ConnectionStringTG, EmpleadoIds);
            return listEmpleado;
        }

        public List<TipoMovimiento> GetTipoMovimiento()
        {
            this.ConnectionStringTG = this.DataRepository.ConexionTG();
            List<TipoMovimiento> listTipoMovimiento = InventarioRepository.GetTipoMovimiento(this.ConnectionStringTG);
            return listTipoMovimiento;
        }

        public List<Articulo> GetArticulo()
        {
            this.ConnectionStringTG = this.DataRepository.ConexionTG();
            List<Articulo> listArticulo = InventarioRepository.GetArticulo(this.ConnectionStringTG);
            return listArticulo;
        }

        public List<Area> GetArea()
        {
            this.ConnectionStringTG = this.DataRepository.ConexionTG();
            List<Area> listArea = InventarioRepository.GetArea(this.ConnectionStringTG);
            return listArea;
        }

        public List<Departamento> GetDepartamento()
        {
            this.ConnectionStringTG = this.DataRepository.ConexionTG();
            List<Departamento> listDepartamento = InventarioRepository.GetDepartamento(this.ConnectionStringTG);
            return listDepartamento;
        }

        public List<Puesto> GetPuesto()
        {
            this.ConnectionStringTG = this.DataRepository.ConexionTG();
            List<Puesto> listPuesto = InventarioRepository.GetPuesto(this.ConnectionStringTG);
            return listPuesto;
        }

        public List<Empresa> GetEmpresa()
        {
            this.ConnectionStringTG = this.DataRepository.ConexionTG();
            List<Empresa> listEmpresa = InventarioRepository.GetEmpresa(this.ConnectionStringTG);
            return listEmpresa;
        }

        public List<Estaciones> GetEstacion()
        {
            this.ConnectionStringTG = this.DataRepository.ConexionTG();
            List<Estaciones> listEstaciones = InventarioRepository.GetEstacion(this.ConnectionStringTG);
            return listEstaciones;
        }

        public int InsertSolicitud(DateTime SolicitudFecha, int EmpleadoId, int SolicitudEstatus, string SolicitudObservaciones)
        {
            this.ConnectionStringTG = this.DataRepository.ConexionTG();
            int solicitud = InventarioRepository.InsertSolicitud(this.ConnectionStringTG, SolicitudFecha, EmpleadoId, SolicitudEstatus, SolicitudObservaciones,0);
            return solicitud;

        }

        public SolicitudDetalle InsertSolicitudDetalle(int SolicitudId, int ArticuloId,
            string SolicitudDetalleArticuloDescr, int SolicitudDetalleArticuloCantidad, int TipoMovimientoId,
           string SolicitudDetalleArticuloTipoDescr, DateTime SolicitudDetalleFecha, string SolicitudDetalleObservaciones, int EstadoSolicitudId)
        {
            this.ConnectionStringTG = this.DataRepository.ConexionTG();
            SolicitudDetalle solicitud = InventarioRepository.InsertSolicitudDetalle(this.ConnectionStringTG, SolicitudId, ArticuloId,
            SolicitudDetalleArticuloDescr, SolicitudDetalleArticuloCantidad, TipoMovimientoId,
           SolicitudDetalleArticuloTipoDescr, SolicitudDetalleFecha, SolicitudDetalleObservaciones, EstadoSolicitudId);
            return solicitud;

        }

        public List<SolicitudesView> GetRecepcionSolicitud(int gasolinera)
        {
            this.ConnectionStringTG = this.DataRepository.ConexionTG();
            List<SolicitudesView> solicituds = InventarioRepository.SelectRecepcionSolicitud(this.ConnectionStringTG, gasolinera);
            return solicituds;
        }

        public List<InventarioView> GetInventarioCantidades()
        {
            this.ConnectionStringTG = this.DataRepository.ConexionTG();
            List<InventarioView> inventario = InventarioRepository.SelectInventarioCantidades(this.ConnectionStringTG);
            return inventario;
        }

        public List<RecepcionSolicitudDetalle> GetRecepcionSolicitudDetalle(int SolicitudId)
        {
            this.ConnectionStringTG = this.DataRepository.ConexionTG();
            List<RecepcionSolicitudDetalle> recepcion = InventarioRepository.SelectRecepcionSolicitudDetalle(this.ConnectionStringTG, SolicitudId);
            return recepcion;
        }

        public CancelarSolicitud CancelarSolicitud( int SolicitudId)
        {
            this.ConnectionStringTG = this.DataRepository.ConexionTG();
            CancelarSolicitud cancelars = InventarioRepository.CancelarSolicitud(this.ConnectionStringTG, SolicitudId);
            return cancelars;
        }

        public CancelarSolicitud CancelarSolicitudPre(int SolicitudId)
        {
            this.ConnectionStringTG = this.DataRepository.ConexionTG();
            CancelarSolicitud cancelars = InventarioRepository.CancelarSolicitudPre(this.ConnectionStringTG, SolicitudId);
            return cancelars;
        }

        public CancelarSolicitud CancelarSolicitudAutor(int SolicitudId)
        {
            this.ConnectionStringTG = this.DataRepository.ConexionTG();
            CancelarSolicitud cancelars = InventarioRepository.CancelarSolicitudAutor(this.ConnectionStringTG, SolicitudId);
            return cancelars;
        }

        public int InsertMovimiento(DateTime MovimientoFecha, int SolicitudId, int EmpleadoId, int EstadoSolicitudId, string MovimientoObservaciones)
        {
            this.ConnectionStringTG = this.DataRepository.ConexionTG();
            int movimiento = InventarioRepository.InsertMovimiento(this.ConnectionStringTG, MovimientoFecha, SolicitudId, EmpleadoId, EstadoSolicitudId, MovimientoObservaciones);
            return movimiento;
        }

        public MovimientoDetalle InsertMovimientoDetalle(int MovimientoId,int SolicitudId, int ArticuloId,
            string MovimientoDetalleArticuloDescr,int MovimientoDetalleArticuloCantidad, int TipoMovimientoId, 
            string MovimientoDetalleArticuloTipoDescr, DateTime MovimientoDetalleFecha, string MovimientoDetalleObservaciones, int EstadoSolicitudId)
        {
            this.ConnectionStringTG = this.DataRepository.ConexionTG();
            MovimientoDetalle detalles = InventarioRepository.InsertMovimientoDetalle(this.ConnectionStringTG, MovimientoId,SolicitudId, ArticuloId,
            MovimientoDetalleArticuloDescr, MovimientoDetalleArticuloCantidad, TipoMovimientoId,
            MovimientoDetalleArticuloTipoDescr, MovimientoDetalleFecha, MovimientoDetalleObservaciones, EstadoSolicitudId);
            return detalles;
        }

        public int AutorizarMovimiento(DateTime MovimientoFecha, int MovimientoId,int SolicitudId, int EmpleadoId, int EstadoSolicitudId, string MovimientoObservaciones)
        {
            this.ConnectionStringTG = this.DataRepository.ConexionTG();
            int movimiento = InventarioRepository.AutorizarMovimiento(this.ConnectionStringTG, MovimientoId, MovimientoFecha, SolicitudId, EmpleadoId, EstadoSolicitudId, MovimientoObservaciones);
            return movimiento;
        }

        public AutorizarMovimientoDetalle AutorizarMovimientoDetalle(int MovimientoId, int SolicitudId, int ArticuloId,
            string MovimientoDetalleArticuloDescr, int MovimientoDetalleArticuloCantidad, int TipoMovimientoId, 
            string MovimientoDetalleArticuloTipoDescr, DateTime MovimientoDetalleFecha, string MovimientoDetalleObservaciones, int EstadoSolicitudId)
        {
            this.ConnectionStringTG = this.DataRepository.ConexionTG();
            AutorizarMovimientoDetalle aus = InventarioRepository.AutorizarMovimientoDetalle(this.ConnectionStringTG, MovimientoId, SolicitudId, ArticuloId,
            MovimientoDetalleArticuloDescr, MovimientoDetalleArticuloCantidad, TipoMovimientoId,
            MovimientoDetalleArticuloTipoDescr, MovimientoDetalleFecha, MovimientoDetalleObservaciones, EstadoSolicitudId);
            return aus;
        }

        public List<RecepcionMovimientoDetalle> GetRecepcionMovimientoDetalle(int SolicitudId)
        {
            this.ConnectionStringTG = this.DataRepository.ConexionTG();
            List<RecepcionMovimientoDetalle> recepcions = InventarioRepository.SelectRecepcionMovimientoDetalle(this.ConnectionStringTG, SolicitudId);
            return recepcions;
        }

        public List<InventarioCantidadesView> GetSelectInventarioDetalle(int InventarioId)
        {
            this.ConnectionStringTG = this.DataRepository.ConexionTG();
            List<InventarioCantidadesView> inventariodetalle = InventarioRepository.SelectInventarioDetalle(this.ConnectionStringTG, InventarioId);
            return inventariodetalle;
        }

        public EliminarArticulos EliminarArticulos(int MovimientoDetalleId, int MovimientoId, int SolicitudId, int ArticuloId,
            string MovimientoDetalleArticuloDescr, int MovimientoDetalleArticuloCantidad, int TipoMovimientoId,
            string MovimientoDetalleArticuloTipoDescr, DateTime MovimientoDetalleFecha, string MovimientoDetalleObservaciones)
        {
            this.ConnectionStringTG = this.DataRepository.ConexionTG();
            EliminarArticulos elimars = InventarioRepository.EliminarArticulos(this.ConnectionStringTG, MovimientoDetalleId, MovimientoId, SolicitudId, ArticuloId,
            MovimientoDetalleArticuloDescr, MovimientoDetalleArticuloCantidad, TipoMovimientoId,
            MovimientoDetalleArticuloTipoDescr, MovimientoDetalleFecha, MovimientoDetalleObservaciones);
            return elimars;
        }

        public int InsertInventarioCantidadesTransito(int InventarioId, int ArticuloId, int TipoMovimientoId, DateTime InventarioDetalleTransitoFecha, int InventarioDetalleTransitoCantidad,int EstadoSolicitud)
        {
            this.ConnectionStringTG = this.DataRepository.ConexionTG();
            int transitos = InventarioRepository.InventarioCantidadesTransito(this.ConnectionStringTG, InventarioId,ArticuloId,TipoMovimientoId,
              InventarioDetalleTransitoFecha, InventarioDetalleTransitoCantidad,EstadoSolicitud);
            return transitos;
        }

        public List<InventarioCantidadesTransitoDetalle> SelectInventarioCantidadesTransitoDetalle(int InventarioId)
        {
            this.ConnectionStringTG = this.DataRepository.ConexionTG();
            List<InventarioCantidadesTransitoDetalle> transitodetalle = InventarioRepository.InventarioCantidadesTransitoDetalle(this.ConnectionStringTG, InventarioId);
            return transitodetalle;
        }

        public List<InventarioCantidadesEntradaDetalle> SelectInventarioCantidadesEntradaDetalle(int InventarioDetalleTransitoId)
        {
            this.ConnectionStringTG = this.DataRepository.ConexionTG();
            List<InventarioCantidadesEntradaDetalle> entradadetalle = InventarioRepository.InventarioCantidadesEntradaDetalle(this.ConnectionStringTG, InventarioDetalleTransitoId);
            return entradadetalle;
        }

        public List<Proveedor> GetProveedor()
        {
            this.ConnectionStringTG = this.DataRepository.ConexionTG();
            List< Proveedor> proveedor = InventarioRepository.GetProveedor(this.ConnectionStringTG);
            return proveedor;
        }

        public int InsertInventarioCantidadesEntrada(int InventarioDetalleTransitoId, int InventarioId, int ArticuloId, int TipoMovimientoId, DateTime InventarioDetalleEntradaFecha, int InventarioDetalleEntradaCantidad, int AlmacenId, int ProveedorId, string NoOrden, string NoFactura)
        {
            this.ConnectionStringTG = this.DataRepository.ConexionTG();
            int entradas = InventarioRepository.InventarioCantidadesEntrada(this.ConnectionStringTG, InventarioDetalleTransitoId, InventarioId, ArticuloId, TipoMovimientoId,
              InventarioDetalleEntradaFecha, InventarioDetalleEntradaCantidad, AlmacenId, ProveedorId, NoOrden, NoFactura);
            return entradas;
        }

        public int EliminarInventarioTransito(int InventarioDetalleTransitoId, int InventarioId, int ArticuloId, int TipoMovimientoId, DateTime InventarioDetalleTransitoFecha, int InventarioDetalleTransitoCantidad, int EstadoSolicitudId)
        {
            this.ConnectionStringTG = this.DataRepository.ConexionTG();
            int transitos = InventarioRepository.EliminarInventarioTransito(this.ConnectionStringTG, InventarioDetalleTransitoId, InventarioId,ArticuloId,TipoMovimientoId,
                InventarioDetalleTransitoFecha, InventarioDetalleTransitoCantidad, EstadoSolicitudId);
            return transitos;
        }       

        public List<SelectCambios> GetSelectCambiosInv(int Ejercicio, int Periodo, int gasolinera)
        {
            this.ConnectionStringTG = this.DataRepository.ConexionTG();
            List<SelectCambios> selectCambios = InventarioRepository.GetSelectCambios(this.ConnectionStringTG, Ejercicio, Periodo, gasolinera);
            return selectCambios;
        }
        public List<SelectCambios> GetSelectCambiosInvAnticipada(int EmpleadoId)
        {
            this.ConnectionStringTG = this.DataRepository.ConexionTG();
            List<SelectCambios> selectCambios = InventarioRepository.GetSelectCambiosAnticipada(this.ConnectionStringTG, EmpleadoId);
            return selectCambios;
        }

        public List<RecepcionCambioEncabezado> GetRecepcionCambioEncabezado(int Ejercicio, int Periodo)
        {
            this.ConnectionStringTG = this.DataRepository.ConexionTG();
            List<RecepcionCambioEncabezado> respuestacambio = InventarioRepository.SelectRecepcionCambioEncabezado(this.ConnectionStringTG, Ejercicio, Periodo);
            return respuestacambio;
        }

        public List<RecepcionCambioEncabezado> GetRecepcionCambioEncabezadoAnti(int EmpleadoId, int MovimientoId)
        {
            this.ConnectionStringTG = this.DataRepository.ConexionTG();
            List<RecepcionCambioEncabezado> respuestacambio = InventarioRepository.SelectRecepcionCambioEncabezadoAnti(this.ConnectionStringTG, EmpleadoId, MovimientoId);
            return respuestacambio;
        }

         public int InsertCambioMovimiento(MovimientoCambioSolicitud cambios)
        {
            this.ConnectionStringTG = this.DataRepository.ConexionTG();
            
            Movimiento getmovimiento = cambios.movimiento;
            int solicitud = InventarioRepository.InsertSolicitud(this.ConnectionStringTG, getmovimiento.MovimientoFecha, getmovimiento.EmpleadoId, 6, getmovimiento.MovimientoObservaciones, getmovimiento.SolicitudId);
            foreach (var i in cambios.movimientoDetalle)
            {
                InventarioRepository.InsertSolicitudDetalle(this.ConnectionStringTG, solicitud, i.ArticuloId,
            i.MovimientoDetalleArticuloDescr, i.MovimientoDetalleArticuloCantidad, i.TipoMovimientoId,
           i.MovimientoDetalleArticuloTipoDescr, i.MovimientoDetalleFecha, i.MovimientoDetalleObservaciones, i.EstadoSolicitudId);
            }
            return solicitud;
        }

        public List<ReporteMovimientoEmpleado> GetMovimientoEmpleado()
        {
            this.ConnectionStringTG = this.DataRepository.ConexionTG();
            List < ReporteMovimientoEmpleado > movimiento = InventarioRepository.GetMovimientoEmpleado(this.ConnectionStringTG);
            return movimiento;
        }

        public List<RecepcionCambioUniforme> GetRecepcionCambioUni(int EmpleadoId)
        {
            this.ConnectionStringTG = this.DataRepository.ConexionTG();
            List<RecepcionCambioUniforme> uniformeses = InventarioRepository.SelectRecepcionCambioUni(this.ConnectionStringTG, EmpleadoId);
            return uniformeses;
        }

        public EliminarCambioUniformes EliminarUniforme(int EmpleadoUniformesDetalleId)
        {
            this.ConnectionStringTG = this.DataRepository.ConexionTG();
            EliminarCambioUniformes unis = InventarioRepository.EliminarUniforme(this.ConnectionStringTG, EmpleadoUniformesDetalleId);
            return unis;
        }

        public int InsertCambioUniformes(int EmpleadoId,int EmpresaId,int CentroCostosId,int AreaId,int ArticuloId,int EmpleadoUniformesDetalleCantidad, 
       DateTime EmpleadoUniformesDetalleFecha,string EmpleadoUniformesDetalleArticuloDescr, int TipoMovimientoId,string EmpleadoUniformesDetalleArticuloTipoDescr,int EstadoSolicitudId,int EmpleadoUniformesDetalleId)
        {
            this.ConnectionStringTG = this.DataRepository.ConexionTG();
            int cambiouni = InventarioRepository.InsertCambioUniformes(this.ConnectionStringTG, EmpleadoId, EmpresaId, CentroCostosId, AreaId, ArticuloId, EmpleadoUniformesDetalleCantidad,
                EmpleadoUniformesDetalleFecha, EmpleadoUniformesDetalleArticuloDescr, TipoMovimientoId, EmpleadoUniformesDetalleArticuloTipoDescr, EstadoSolicitudId,EmpleadoUniformesDetalleId);
            return cambiouni;
        }
        public int InsertNuevoMovimientos(int EmpleadoId, int EmpresaId, int CentroCostosId, int AreaId, int ArticuloId, int EmpleadoUniformesDetalleCantidad,
       DateTime EmpleadoUniformesDetalleFecha, string EmpleadoUniformesDetalleArticuloDescr, int TipoMovimientoId, string EmpleadoUniformesDetalleArticuloTipoDescr, int EstadoSolicitudId,int EmpleadoUniformesDetalleId)
        {
            this.ConnectionStringTG = this.DataRepository.ConexionTG();
            int cambiouni = InventarioRepository.InsertNuevoMovimientos(this.ConnectionStringTG, EmpleadoId, EmpresaId, CentroCostosId, AreaId, ArticuloId, EmpleadoUniformesDetalleCantidad,
                EmpleadoUniformesDetalleFecha, EmpleadoUniformesDetalleArticuloDescr, TipoMovimientoId, EmpleadoUniformesDetalleArticuloTipoDescr, EstadoSolicitudId, EmpleadoUniformesDetalleId);
            return cambiouni;
        }

        public List<EntregaUniformesMes> GetSelectCambiosUni(string FechaInicial, string FechaFinal, int Gasolinera)
        {
            this.ConnectionStringTG = this.DataRepository.ConexionTG();
            List<EntregaUniformesMes> EntregaUniformes = InventarioRepository.GetEntregaMes(this.ConnectionStringTG, FechaInicial, FechaFinal,Gasolinera);
            return EntregaUniformes;
        }

        public List<SelectCambiosCompras> GetSelectCambiosInvCompras(int Ejercicio, int Periodo)
        {
            this.ConnectionStringTG = this.DataRepository.ConexionTG();
            List<SelectCambiosCompras> selectCambios = InventarioRepository.GetSelectCambiosCompra(this.ConnectionStringTG, Ejercicio, Periodo);
            return selectCambios;
        }
        public int GetEmpleadoValida(int EmpleadoId)
        {
            this.ConnectionStringTG = this.DataRepository.ConexionTG();
            int SelectEmpleado = InventarioRepository.GetEmpleadoVal(this.ConnectionStringTG, EmpleadoId);
            return SelectEmpleado;
        }
        public List<EmpleadoDevolucion> GetEmpleadoDevolucion(int EmpleadoIds, int Gasolinera)
        {
            this.ConnectionStringTG = this.DataRepository.ConexionTG();
            List<EmpleadoDevolucion> SelectEmpleado = InventarioRepository.GetDevolucionEmpleado(this.ConnectionStringTG, EmpleadoIds, Gasolinera);
            return SelectEmpleado;
        }

        public List<RespuestaDevolucionEncabezado> GetRecepcionDevolucionEncabezado(int EmpleadoId, int MovimientoId)
        {
            this.ConnectionStringTG = this.DataRepository.ConexionTG();
            List<RespuestaDevolucionEncabezado> respuestadevolucion = InventarioRepository.SelectRecepcionDevEncabezado(this.ConnectionStringTG, EmpleadoId, MovimientoId);
            return respuestadevolucion;
        }

        public DevolucionArticulos DevolucionArticulos(int MovimientoDetalleId, int MovimientoId, int SolicitudId, int ArticuloId,
            string MovimientoDetalleArticuloDescr, int MovimientoDetalleArticuloCantidad, int TipoMovimientoId,
            string MovimientoDetalleArticuloTipoDescr, DateTime MovimientoDetalleFecha, string MovimientoDetalleObservaciones)
        {
            this.ConnectionStringTG = this.DataRepository.ConexionTG();
            DevolucionArticulos deves = InventarioRepository.DevolArticulos(this.ConnectionStringTG, MovimientoDetalleId, MovimientoId, SolicitudId, ArticuloId,
            MovimientoDetalleArticuloDescr, MovimientoDetalleArticuloCantidad, TipoMovimientoId,
            MovimientoDetalleArticuloTipoDescr, MovimientoDetalleFecha, MovimientoDetalleObservaciones);
            return deves;
        }

        public DevolucionArticulos DevolucionArticulosdb(int MovimientoDetalleId, int MovimientoId, int SolicitudId, int ArticuloId,
            string MovimientoDetalleArticuloDescr, int MovimientoDetalleArticuloCantidad, int TipoMovimientoId,
            string MovimientoDetalleArticuloTipoDescr, DateTime MovimientoDetalleFecha, string MovimientoDetalleObservaciones)
        {
            this.ConnectionStringTG = this.DataRepository.ConexionTG();
            DevolucionArticulos deves = InventarioRepository.DevolArticulosdb(this.ConnectionStringTG, MovimientoDetalleId, MovimientoId, SolicitudId, ArticuloId,
            MovimientoDetalleArticuloDescr, MovimientoDetalleArticuloCantidad, TipoMovimientoId,
            MovimientoDetalleArticuloTipoDescr, MovimientoDetalleFecha, MovimientoDetalleObservaciones);
            return deves;
        }

        public MovimientoDetalle InsertDevolucionDetalle(int MovimientoDetalleId, int MovimientoId, int SolicitudId, int ArticuloId,
            string MovimientoDetalleArticuloDescr, int MovimientoDetalleArticuloCantidad, int TipoMovimientoId, 
            string MovimientoDetalleArticuloTipoDescr, DateTime MovimientoDetalleFecha, string MovimientoDetalleObservaciones, int EstadoSolicitudId)
        {
            this.ConnectionStringTG = this.DataRepository.ConexionTG();
            MovimientoDetalle detalles = InventarioRepository.InsertDevolucionDetalle(this.ConnectionStringTG, MovimientoDetalleId, MovimientoId,SolicitudId, ArticuloId,
            MovimientoDetalleArticuloDescr, MovimientoDetalleArticuloCantidad, TipoMovimientoId,
            MovimientoDetalleArticuloTipoDescr, MovimientoDetalleFecha, MovimientoDetalleObservaciones, EstadoSolicitudId);
            return detalles;
        }

        public RespuestaGenerica<InventarioResponse> GetInventario(int ArticuloId, int SolicitudDetalleArticuloCantidad)
        {
            this.ConnectionStringTG = this.DataRepository.ConexionTG();
            RespuestaGenerica<InventarioResponse> inve = InventarioRepository.GetInventario(this.ConnectionStringTG, ArticuloId, SolicitudDetalleArticuloCantidad);
            return inve;
        }

        public List<InventarioExistenciaResponse> GetInventarioEmpleado(InventarioEmpleado inventarios)
        {
            List<InventarioExistenciaResponse> getresponses = new List<InventarioExistenciaResponse>();
            this.ConnectionStringTG = this.DataRepository.ConexionTG();
            foreach (var i in inventarios.movimientoDetalle)
            {
                getresponses.Add( InventarioRepository.GetInventarioEmpleado(this.ConnectionStringTG, i.ArticuloId, i.MovimientoDetalleArticuloCantidad));
            }
            return getresponses;
        }
        public int InsertEmpleados(int EmpleadoId, string EmpleadoNombre, string EmpleadoRFC, string EmpleadoPaterno,
            string EmpleadoMaterno, DateTime EmpleadoFechaIngreso, int DepartamentoId, int AreaId, int PuestoId,
            int EmpresaId, int EstacionesId, bool EmpleadoEstatus)
        {
            this.ConnectionStringTG = this.DataRepository.ConexionTG();
            int InserSelectPrintEmpleado = InventarioRepository.InsertEmpleados(this.ConnectionStringTG, EmpleadoId,
                EmpleadoNombre, EmpleadoRFC, EmpleadoPaterno, EmpleadoMaterno, EmpleadoFechaIngreso,
                DepartamentoId, AreaId, PuestoId, EmpresaId, EstacionesId, EmpleadoEstatus);
            return InserSelectPrintEmpleado;
        }

        public int ModificarEmpleados(int EmpleadoId, string EmpleadoNombre, string EmpleadoRFC, string EmpleadoPaterno,
            string EmpleadoMaterno, DateTime EmpleadoFechaIngreso, int DepartamentoId, int AreaId, int PuestoId,
            int EmpresaId, int EstacionesId, bool EmpleadoEstatus)
        {
            this.ConnectionStringTG = this.DataRepository.ConexionTG();
            int InserSelectPrintEmpleado = InventarioRepository.ModificarEmpleados(this.ConnectionStringTG, EmpleadoId,
                EmpleadoNombre, EmpleadoRFC, EmpleadoPaterno, EmpleadoMaterno, EmpleadoFechaIngreso,
                DepartamentoId, AreaId, PuestoId, EmpresaId, EstacionesId, EmpleadoEstatus);
            return InserSelectPrintEmpleado;
        }

        public List<Empleado> GetSelectAltaEmpleados()
        {
            this.ConnectionStringTG = this.DataRepository.ConexionTG();
            List<Empleado> SelectEmpleado = InventarioRepository.GetSelectEmpleados(this.ConnectionStringTG);
            return SelectEmpleado;
        }

    }
}
