/*
 * Wraps SQL Server stored procedures for employees, catalogs, requests, movements, stock in
 * transit and entry, uniform changes and returns, and passes each call through Dapper. Every
 * method follows the same path: it builds a DynamicParameters set, opens a new SqlConnection from
 * the given connection string, runs one procedure as CommandType.StoredProcedure, and maps the
 * result rows onto a model type by column name. The class has no fields, so no state is shared
 * between calls and nothing has to be initialised first. InsertSolicitud and InsertMovimiento
 * return a generated id through an output parameter, and callers can pass that id as SolicitudId
 * or MovimientoId to the detail inserts. No transaction is opened here, so a header insert and the
 * detail inserts that follow run as separate calls on separate connections.
 */
using Dapper;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using Total.Models;
using Total.Models.Common;
using Total.Models.Respuestas;
using Total.Models.Respuestas.Common;
using Total.Models.Respuestas.RespuestasProc;
using Total.Models.Views;

namespace Total.Data
{
    /// <summary>
    /// Holds no instance state, so any number of instances can be created and each method works on
    /// its own. Apart from GetInventario, no method catches exceptions: connection, SQL and mapping
    /// errors reach the caller unchanged.
    /// </summary>
    public class InventarioRepository
    {

        /// <summary>
        /// Reads one employee through sp_inv_empleado. It ends in First(), so an employee id that
        /// returns no row makes the call throw InvalidOperationException instead of returning null.
        /// GetEmpleadoBuscar runs the same procedure but returns null in that case.
        /// </summary>
        public Empleado GetEmpleado(string connectionString, int EmpleadoIds)
        {
            // This placeholder is always replaced by the query result, so the caller never
            // receives it.
            Empleado response = new Empleado();
            DynamicParameters parameter = new DynamicParameters();

            // Stored procedure parameters are bound by name, so this name must match the
            // procedure's declaration exactly, including the trailing "s". The value is sent as a
            // 32-bit integer.
            parameter.Add("@EmpleadoIds", EmpleadoIds, DbType.Int32);
            // The using block disposes the connection even when the query throws. Dapper opens a
            // closed connection itself and closes it again after the call, so no explicit Open()
            // is needed.
            using (var connection = new SqlConnection(connectionString))
            {
                response = connection.Query<Empleado>(
                    "sp_inv_empleado",
                    parameter,
                    commandType: CommandType.StoredProcedure
                ).First();
            }
            return response;
        }


        public SelectCambiosAnti GetEmpleadoAnticipado(string connectionString, int EmpleadoId, int MovimientoId, string MovimientoFechaCambio)
        {
            SelectCambiosAnti response = new SelectCambiosAnti();
            DynamicParameters parameter = new DynamicParameters();

            parameter.Add("@EmpleadoIds", EmpleadoId, DbType.Int32);
            parameter.Add("@MovimientoId", MovimientoId, DbType.Int32);
            // The date arrives as a string but is declared DbType.DateTime, so the provider
            // converts it when the command runs. A string that cannot be read as a date makes the
            // call fail at that point, not when the parameter is added.
            parameter.Add("@MovimientoFechaCambio", MovimientoFechaCambio, DbType.DateTime);
            using (var connection = new SqlConnection(connectionString))
            {
                response = connection.Query<SelectCambiosAnti>(
                    "sp_inv_validacionfechaanti",
                    parameter,
                    commandType: CommandType.StoredProcedure
                ).First();
            }
            return response;
        }



        /// <summary>
        /// Runs sp_inv_empleado_otrasolicitud with the same single parameter as GetEmpleado and
        /// maps the result onto the same Empleado type. Like GetEmpleado, it throws when no row
        /// comes back.
        /// </summary>
        public Empleado GetEmpleadoOtraSolicitud(string connectionString, int EmpleadoIds)
        {
            Empleado response = new Empleado();
            DynamicParameters parameter = new DynamicParameters();

            parameter.Add("@EmpleadoIds", EmpleadoIds, DbType.Int32);
            using (var connection = new SqlConnection(connectionString))
            {
                response = connection.Query<Empleado>(
                    "sp_inv_empleado_otrasolicitud",
                    parameter,
                    commandType: CommandType.StoredProcedure
                ).First();
            }
            return response;
        }

        /// <summary>
        /// Loads the full movement-type list with a parameterless call. ToList() copies every row
        /// into a List before the connection is disposed, so an empty table gives an empty list,
        /// never null.
        /// </summary>
        public List<TipoMovimiento> GetTipoMovimiento(string connectionString)
        {
            List<TipoMovimiento> response = new List<TipoMovimiento>();
            using (var connection = new SqlConnection(connectionString))
            {
                // Dapper fills each TipoMovimiento by matching column names to property names.
                // Columns with no matching property are ignored, and properties with no matching
                // column keep their default values.
                response = connection.Query<TipoMovimiento>(
                    "sp_inv_tipomovimiento",
                    commandType: CommandType.StoredProcedure
                ).ToList();
            }
            return response;
        }

        /// <summary>
        /// Returns every article row from sp_inv_articulo. The method takes no filter, so any
        /// narrowing, such as to one article type, has to be done by the caller or inside the
        /// procedure.
        /// </summary>
        public List<Articulo> GetArticulo(string connectionString)
        {
            List<Articulo> response = new List<Articulo>();
            using (var connection = new SqlConnection(connectionString))
            {
                response = connection.Query<Articulo>(
                    "sp_inv_articulo",
                    commandType: CommandType.StoredProcedure
                ).ToList();
            }
            return response;
        }
        /// <summary>
        /// Catalog read for areas. It follows the same parameterless, fully materialised pattern as
        /// GetArticulo, so the list can be enumerated after the connection is gone.
        /// </summary>
        public List<Area> GetArea(string connectionString)
        {
            List<Area> response = new List<Area>();
            using (var connection = new SqlConnection(connectionString))
            {
                response = connection.Query<Area>(
                    "sp_inv_area",
                    commandType: CommandType.StoredProcedure
                ).ToList();
            }
            return response;
        }

        /// <summary>
        /// Catalog read for departments through sp_inv_departamento. The result is an empty list
        /// when the procedure returns no rows.
        /// </summary>
        public List<Departamento> GetDepartamento(string connectionString)
        {
            List<Departamento> response = new List<Departamento>();
            using (var connection = new SqlConnection(connectionString))
            {
                response = connection.Query<Departamento>(
                    "sp_inv_departamento",
                    commandType: CommandType.StoredProcedure
                ).ToList();
            }
            return response;
        }
        /// <summary>
        /// Catalog read for positions. Procedure names go to SQL Server as written, so any stray
        /// whitespace inside the string literal becomes part of the name sent.
        /// </summary>
        public List<Puesto> GetPuesto(string connectionString)
        {
            List<Puesto> response = new List<Puesto>();
            using (var connection = new SqlConnection(connectionString))
            {
                response = connection.Query<Puesto>(
                    "sp_inv_puesto", 
                    commandType: CommandType.StoredProcedure
                ).ToList();
            }
            return response;
        }

        /// <summary>
        /// Catalog read for companies through sp_inv_empresa.
        /// </summary>
        public List<Empresa> GetEmpresa(string connectionString)
        {
            List<Empresa> response = new List<Empresa>();
            using (var connection = new SqlConnection(connectionString))
            {
                response = connection.Query<Empresa>(
                    "sp_inv_empresa",
                    commandType: CommandType.StoredProcedure
                ).ToList();
            }
            return response;
        }

        /// <summary>
        /// Catalog read mapped onto the Estaciones type. The plural type name differs from the
        /// method name, but only the type argument decides which properties get filled.
        /// </summary>
        public List<Estaciones> GetEstacion(string connectionString)
        {
            List<Estaciones> response = new List<Estaciones>();
            using (var connection = new SqlConnection(connectionString))
            {
                response = connection.Query<Estaciones>(
                    "sp_inv_estaciones",
                    commandType: CommandType.StoredProcedure
                ).ToList();
            }
            return response;
        }

        /// <summary>
        /// Runs the same procedure as GetEmpleado, but uses FirstOrDefault(). An id with no
        /// matching row therefore returns null instead of throwing. For example, looking up an id
        /// that is not in the table yields null here, while GetEmpleado raises
        /// InvalidOperationException, so callers must check for null before using the result.
        /// </summary>
        public Empleado GetEmpleadoBuscar(string connectionString, int EmpleadoIds)
        {
            Empleado response = new Empleado();
            DynamicParameters parameter = new DynamicParameters();

            parameter.Add("@EmpleadoIds", EmpleadoIds, DbType.Int32);
            using (var connection = new SqlConnection(connectionString))
            {
                response = connection.Query<Empleado>(
                    "sp_inv_empleado",
                    parameter,
                    commandType: CommandType.StoredProcedure
                ).FirstOrDefault();
            }
            return response;
        }  

        public int InsertSolicitud(
         string connectionString,    
         DateTime SolicitudFecha,
         int EmpleadoId,
         int EstadoSolicitudId,
         string SolicitudObservaciones,
         int cambio)
        {
            int response = 0;
            DynamicParameters parameter = new DynamicParameters();

            parameter.Add("@fechasolicitud", SolicitudFecha, DbType.DateTime);
            parameter.Add("@idempleado", EmpleadoId, DbType.Int32);
            parameter.Add("@estatus", EstadoSolicitudId, DbType.Int32);
            parameter.Add("@observaciones", SolicitudObservaciones, DbType.String);
            // The cambio argument is sent as @solicitudCambio, as a 32-bit integer. Its meaning is
            // defined by the procedure.
            parameter.Add("@solicitudCambio", cambio, DbType.Int32);
            // An output parameter is declared with no input value. The procedure must assign it,
            // because the method reads it back as the return value.
            parameter.Add("@solicitudid", dbType: DbType.Int32, direction: ParameterDirection.Output);
            using (var connection = new SqlConnection(connectionString))
            {
                connection.Execute(
                    "sp_inv_guardar_solicitud",
                    parameter,
                    commandType: CommandType.StoredProcedure);
                
                // Output values are only filled in after Execute has completed, so this read has
                // to come after the call.
                response = parameter.Get<int>("@solicitudid");

            }
            return response;
        }

        /// <summary>
        /// Inserts one request line and maps the first row the procedure selects back onto
        /// SolicitudDetalle. FirstOrDefault() makes a procedure that selects nothing return null
        /// instead of throwing. Call once for each article line, using the id from InsertSolicitud.
        /// </summary>
        public SolicitudDetalle InsertSolicitudDetalle(
         string connectionString,
         int SolicitudId,
         int ArticuloId,
         string SolicitudDetalleArticuloDescr,
         int SolicitudDetalleArticuloCantidad,
         int TipoMovimientoId,
         string SolicitudDetalleArticuloTipoDescr,
         DateTime SolicitudDetalleFecha,
         string SolicitudDetalleObservaciones,
         int EstadoSolicitudId)
        {
            SolicitudDetalle response = new SolicitudDetalle();
            DynamicParameters parameter = new DynamicParameters();
            parameter.Add("@solicitudId", SolicitudId, DbType.Int32);
            parameter.Add("@articulos", ArticuloId, DbType.String);
            parameter.Add("@articulosdescr", SolicitudDetalleArticuloDescr, DbType.String);
            parameter.Add("@cantidadart", SolicitudDetalleArticuloCantidad, DbType.Int32);
            parameter.Add("@tipoart", TipoMovimientoId, DbType.Int32);
            parameter.Add("@tipoartdescr", SolicitudDetalleArticuloTipoDescr, DbType.String);
            parameter.Add("@fechasolicitud", SolicitudDetalleFecha, DbType.DateTime);
            parameter.Add("@observaciones", SolicitudDetalleObservaciones, DbType.String);
            parameter.Add("@estado", EstadoSolicitudId, DbType.Int32);

            using (var connection = new SqlConnection(connectionString))
            {
                // Uses Query rather than Execute because the procedure is expected to return a row
                // describing the saved line.
                response = connection.Query<SolicitudDetalle>(
                    "sp_inv_guardar_solicitud_detalle",
                    parameter,
                    commandType: CommandType.StoredProcedure
                ).FirstOrDefault();
            }
            return response;
        }
        public List<SolicitudesView> SelectRecepcionSolicitud(string connectionString, int gasolinera)
        {
            List<SolicitudesView> response = new List<SolicitudesView>();
            DynamicParameters parameter = new DynamicParameters();
            parameter.Add("@cod_gasS", gasolinera, DbType.Int32);
            using (var connection = new SqlConnection(connectionString))
            {
                response = connection.Query<SolicitudesView>(
                    "sp_inv_solicitudes",
                    parameter,
                    commandType: CommandType.StoredProcedure
                ).ToList();
            }
            return response;
        }

        /// <summary>
        /// Returns stock quantities with no filter, as a list of InventarioView rows.
        /// </summary>
        public List<InventarioView> SelectInventarioCantidades(string connectionString)
        {
            List<InventarioView> response = new List<InventarioView>();
            using (var connection = new SqlConnection(connectionString))
            {
                response = connection.Query<InventarioView>(
                    "sp_inv_inventario_cantidades", 
                    commandType: CommandType.StoredProcedure
                ).ToList();
            }
            return response;
        }
        public List<RecepcionSolicitudDetalle> SelectRecepcionSolicitudDetalle(string connectionString, int SolicitudId)
        {
            List<RecepcionSolicitudDetalle> response = new List<RecepcionSolicitudDetalle>();
            DynamicParameters parameter = new DynamicParameters();
            parameter.Add("@SolDetalleId", SolicitudId, DbType.Int32);
            using (var connection = new SqlConnection(connectionString))
            {
                response = connection.Query<RecepcionSolicitudDetalle>(
                    "sp_inv_solicitud_detalle",
                    parameter,
                    commandType: CommandType.StoredProcedure
                ).ToList();
            }
            return response;
        }

        /// <summary>
        /// Reads movement lines with the same parameter name and shape as
        /// SelectRecepcionSolicitudDetalle, but from sp_inv_movimiento_detalle and mapped onto
        /// RecepcionMovimientoDetalle.
        /// </summary>
        public List<RecepcionMovimientoDetalle> SelectRecepcionMovimientoDetalle(string connectionString, int SolicitudId)
        {
            List<RecepcionMovimientoDetalle> response = new List<RecepcionMovimientoDetalle>();
            DynamicParameters parameter = new DynamicParameters();
            parameter.Add("@SolDetalleId", SolicitudId, DbType.Int32);
            using (var connection = new SqlConnection(connectionString))
            {
                response = connection.Query<RecepcionMovimientoDetalle>(
                    "sp_inv_movimiento_detalle",
                    parameter,
                    commandType: CommandType.StoredProcedure
                ).ToList();
            }
            return response;
        }

        /// <summary>
        /// Runs the cancellation procedure for one request id. The returned object is built fresh
        /// after Execute and carries nothing from the database: success shows only as the absence
        /// of an exception.
        /// </summary>
        public CancelarSolicitud CancelarSolicitud(string connectionString,
           int SolicitudId)
        {
            DynamicParameters parameter = new DynamicParameters();
            parameter.Add("@solicitudId", SolicitudId, DbType.Int32);
            using (var connection = new SqlConnection(connectionString))
            {
                connection.Execute(
                    "sp_inv_cancelar_solicitud",
                    parameter,
                    commandType: CommandType.StoredProcedure);

            }
            // Execute's affected-row count is discarded, so a request id that matches no row still
            // returns a new CancelarSolicitud.
            return new CancelarSolicitud();
        }

        /// <summary>
        /// Same shape as CancelarSolicitud but calls sp_inv_cancelar_solicitud_preaut. The caller
        /// picks the variant that fits the request's current stage; this method checks nothing
        /// itself.
        /// </summary>
        public CancelarSolicitud CancelarSolicitudPre(string connectionString,
          int SolicitudId)
        {
            DynamicParameters parameter = new DynamicParameters();
            parameter.Add("@solicitudId", SolicitudId, DbType.Int32);
            using (var connection = new SqlConnection(connectionString))
            {
                connection.Execute(
                    "sp_inv_cancelar_solicitud_preaut",
                    parameter,
                    commandType: CommandType.StoredProcedure);

            }
            return new CancelarSolicitud();
        }

        /// <summary>
        /// Third cancellation variant, calling sp_inv_cancelar_solicitud_aut. It too returns a
        /// freshly constructed CancelarSolicitud regardless of what the procedure did.
        /// </summary>
        public CancelarSolicitud CancelarSolicitudAutor(string connectionString,
          int SolicitudId)
        {
            DynamicParameters parameter = new DynamicParameters();
            parameter.Add("@solicitudId", SolicitudId, DbType.Int32);
            using (var connection = new SqlConnection(connectionString))
            {
                connection.Execute(
                    "sp_inv_cancelar_solicitud_aut",
                    parameter,
                    commandType: CommandType.StoredProcedure);

            }
            return new CancelarSolicitud();
        }

        public int InsertMovimiento(
        string connectionString,
        DateTime MovimientoFecha,
        int SolicitudId,
        int EmpleadoId,
        int EstadoSolicitudId,
        string MovimientoObservaciones)
        {
            int response = 0;
  
            DynamicParameters parameter = new DynamicParameters();            

            parameter.Add("@fechasolicitud", MovimientoFecha, DbType.DateTime);
            parameter.Add("@solicitudid", SolicitudId, DbType.Int32);
            parameter.Add("@idempleado", EmpleadoId, DbType.Int32);
            parameter.Add("@estatus", EstadoSolicitudId, DbType.Int32);
            parameter.Add("@observaciones", MovimientoObservaciones, DbType.String);
            // The output parameter is declared with no value; Get<int> below reads whatever the
            // procedure assigned during the call.
            parameter.Add("@movimientoid", dbType: DbType.Int32, direction: ParameterDirection.Output);
            using (var connection = new SqlConnection(connectionString))
            {
                connection.Execute(
                    "sp_inv_guardar_movimiento",
                    parameter,
                    commandType: CommandType.StoredProcedure);

                response = parameter.Get<int>("@movimientoid");
            }
            return response;
        }

        public MovimientoDetalle InsertMovimientoDetalle(
            string connectionString,          
         int MovimientoId,
         int SolicitudId,
         int ArticuloId,
         string MovimientoDetalleArticuloDescr,
         int MovimientoDetalleArticuloCantidad,
         int TipoMovimientoId,
         string MovimientoDetalleArticuloTipoDescr,
         DateTime MovimientoDetalleFecha,
         string MovimientoDetalleObservaciones,
         int EstadoSolicitudId)
        {
            MovimientoDetalle response = new MovimientoDetalle();
            DynamicParameters parameter = new DynamicParameters();
            parameter.Add("@movimientoId", MovimientoId, DbType.Int32);
            parameter.Add("@solicitudId", SolicitudId, DbType.Int32);
            parameter.Add("@articulos", ArticuloId, DbType.String);
            parameter.Add("@articulosdescr", MovimientoDetalleArticuloDescr, DbType.String);
            parameter.Add("@cantidadart", MovimientoDetalleArticuloCantidad, DbType.Int32);
            parameter.Add("@tipoart", TipoMovimientoId, DbType.Int32);
            parameter.Add("@tipoartdescr", MovimientoDetalleArticuloTipoDescr, DbType.String);
            parameter.Add("@fechasolicitud", MovimientoDetalleFecha, DbType.DateTime);
            parameter.Add("@observaciones", MovimientoDetalleObservaciones, DbType.String);
            parameter.Add("@estado", EstadoSolicitudId, DbType.Int32);

            using (var connection = new SqlConnection(connectionString))
            {
                response = connection.Query<MovimientoDetalle>(
                    "sp_inv_guardar_movimiento_detalle",
                    parameter,
                    commandType: CommandType.StoredProcedure
                ).FirstOrDefault();
            }
            return response;
        }

        /// <summary>
        /// Runs sp_inv_autorizar_movimiento and returns the MovimientoId that was passed in, not a
        /// value from the database. A caller that gets an id back cannot tell from it whether any
        /// row was updated.
        /// </summary>
        public int AutorizarMovimiento(
        string connectionString,
        int MovimientoId,      
        DateTime MovimientoFecha,
        int SolicitudId,
        int EmpleadoId,
        int EstadoSolicitudId,
        string MovimientoObservaciones)
        {
            DynamicParameters parameter = new DynamicParameters();
            parameter.Add("@movimientoId", MovimientoId, DbType.Int32);
            parameter.Add("@fechasolicitud", MovimientoFecha, DbType.DateTime);
            parameter.Add("@solicitudid", SolicitudId, DbType.Int32);
            parameter.Add("@idempleado", EmpleadoId, DbType.Int32);
            parameter.Add("@estatus", EstadoSolicitudId, DbType.Int32);
            parameter.Add("@observaciones", MovimientoObservaciones, DbType.String);
            
            using (var connection = new SqlConnection(connectionString))
            {
                 connection.Execute(
                    "sp_inv_autorizar_movimiento",
                    parameter,
                    commandType: CommandType.StoredProcedure);

            }
            return MovimientoId;
        }

        /// <summary>
        /// Writes one authorised movement line and maps the returned row onto
        /// AutorizarMovimientoDetalle, or returns null when no row comes back.
        /// </summary>
        public AutorizarMovimientoDetalle AutorizarMovimientoDetalle(
         string connectionString,
         int MovimientoId,
         int SolicitudId,
         int ArticuloId,
         string MovimientoDetalleArticuloDescr,
         int MovimientoDetalleArticuloCantidad,
         int TipoMovimientoId,
         string MovimientoDetalleArticuloTipoDescr,
         DateTime MovimientoDetalleFecha,
         string MovimientoDetalleObservaciones,
         int EstadoSolicitudId)
        {
            AutorizarMovimientoDetalle response = new AutorizarMovimientoDetalle();
            DynamicParameters parameter = new DynamicParameters();
            parameter.Add("@movimientoid", MovimientoId, DbType.Int32);
            parameter.Add("@solicitudid", SolicitudId, DbType.Int32);
            parameter.Add("@articulos", ArticuloId, DbType.String);
            parameter.Add("@articulosdescr", MovimientoDetalleArticuloDescr, DbType.String);
            parameter.Add("@cantidadart", MovimientoDetalleArticuloCantidad, DbType.Int32);
            parameter.Add("@tipoart", TipoMovimientoId, DbType.Int32);
            parameter.Add("@tipoartdescr", MovimientoDetalleArticuloTipoDescr, DbType.String);
            parameter.Add("@fechasolicitud", MovimientoDetalleFecha, DbType.DateTime);
            parameter.Add("@observaciones", MovimientoDetalleObservaciones, DbType.String);
            // The status is the constant 1, so every line written through this method carries that
            // status whatever EstadoSolicitudId holds.
            parameter.Add("@estatus", 1, DbType.Int32);

            using (var connection = new SqlConnection(connectionString))
            {
                response = connection.Query<AutorizarMovimientoDetalle>(
                    "sp_inv_autorizar_movimientodetalle",
                    parameter,
                    commandType: CommandType.StoredProcedure
                ).FirstOrDefault();
            }
            return response;
        }

        public EliminarArticulos EliminarArticulos(
           string connectionString,
           int MovimientoDetalleId,
           int MovimientoId,
           int SolicitudId,
           int ArticuloId,
           string MovimientoDetalleArticuloDescr,
           int MovimientoDetalleArticuloCantidad,
           int TipoMovimientoId,
           string MovimientoDetalleArticuloTipoDescr,
           DateTime MovimientoDetalleFecha,
           string MovimientoDetalleObservaciones)
        {
            EliminarArticulos response = new EliminarArticulos();
            DynamicParameters parameter = new DynamicParameters();
            parameter.Add("@movimientodetalleid", MovimientoDetalleId, DbType.Int32);
            parameter.Add("@movimientoid", MovimientoId, DbType.Int32);
            parameter.Add("@solicitudid", SolicitudId, DbType.Int32);
            parameter.Add("@articulos", ArticuloId, DbType.String);
            parameter.Add("@articulosdescr", MovimientoDetalleArticuloDescr, DbType.String);
            parameter.Add("@cantidadart", MovimientoDetalleArticuloCantidad, DbType.Int32);
            parameter.Add("@tipoart", TipoMovimientoId, DbType.Int32);
            parameter.Add("@tipoartdescr", MovimientoDetalleArticuloTipoDescr, DbType.String);
            parameter.Add("@fechasolicitud", MovimientoDetalleFecha, DbType.DateTime);
            parameter.Add("@observaciones", MovimientoDetalleObservaciones, DbType.String);
            // The status is fixed at 7 for every line removed through this method.
            parameter.Add("@estatus", 7, DbType.Int32);

            using (var connection = new SqlConnection(connectionString))
            {
                response = connection.Query<EliminarArticulos>(
                    "sp_inv_eliminar_movimientodetalle",
                    parameter,
                    commandType: CommandType.StoredProcedure
                ).FirstOrDefault();
            }
            return response;
        }
        /// <summary>
        /// Sends the same parameters, including the fixed status 7, to the same procedure as
        /// EliminarArticulos, so both methods give identical database results for identical
        /// arguments.
        /// </summary>
        public EliminarArticulos EliminarUniformes(
           string connectionString,
           int MovimientoDetalleId,
           int MovimientoId,
           int SolicitudId,
           int ArticuloId,
           string MovimientoDetalleArticuloDescr,
           int MovimientoDetalleArticuloCantidad,
           int TipoMovimientoId,
           string MovimientoDetalleArticuloTipoDescr,
           DateTime MovimientoDetalleFecha,
           string MovimientoDetalleObservaciones)
        {
            EliminarArticulos response = new EliminarArticulos();
            DynamicParameters parameter = new DynamicParameters();
            parameter.Add("@movimientodetalleid", MovimientoDetalleId, DbType.Int32);
            parameter.Add("@movimientoid", MovimientoId, DbType.Int32);
            parameter.Add("@solicitudid", SolicitudId, DbType.Int32);
            parameter.Add("@articulos", ArticuloId, DbType.String);
            parameter.Add("@articulosdescr", MovimientoDetalleArticuloDescr, DbType.String);
            parameter.Add("@cantidadart", MovimientoDetalleArticuloCantidad, DbType.Int32);
            parameter.Add("@tipoart", TipoMovimientoId, DbType.Int32);
            parameter.Add("@tipoartdescr", MovimientoDetalleArticuloTipoDescr, DbType.String);
            parameter.Add("@fechasolicitud", MovimientoDetalleFecha, DbType.DateTime);
            parameter.Add("@observaciones", MovimientoDetalleObservaciones, DbType.String);
            parameter.Add("@estatus", 7, DbType.Int32);

            using (var connection = new SqlConnection(connectionString))
            {
                response = connection.Query<EliminarArticulos>(
                    "sp_inv_eliminar_movimientodetalle",
                    parameter,
                    commandType: CommandType.StoredProcedure
                ).FirstOrDefault();
            }
            return response;
        }

        /// <summary>
        /// Reads the quantity detail for one inventory id and maps the rows onto
        /// InventarioCantidadesView. The procedure name is passed exactly as written in the string
        /// literal.
        /// </summary>
        public List<InventarioCantidadesView> SelectInventarioDetalle(string connectionString, int InventarioId) 

        {
            List<InventarioCantidadesView> response = new List<InventarioCantidadesView>();
            DynamicParameters parameter = new DynamicParameters();
            parameter.Add("@InventarioId", InventarioId, DbType.Int32);
            using (var connection = new SqlConnection(connectionString))
            {
                response = connection.Query<InventarioCantidadesView>(
                    "sp_inv_invetario_cantidad_detalle ",
                    parameter,
                    commandType: CommandType.StoredProcedure
                ).ToList();
            }
            return response;
        }

        // Inserta en Transito
        public int InventarioCantidadesTransito(
            string connectionString,
        int InventarioId,
        int ArticuloId,
        int TipoMovimientoId,
        DateTime InventarioDetalleTransitoFecha,
        int InventarioDetalleTransitoCantidad,
        int EstadoSolicitudId)
        {
            // Records a quantity in transit for one inventory and article through
            // sp_inv_inventario_insert_transito. Nothing is read back: the method returns 0 once
            // Execute has finished and lets any database error propagate.
            DynamicParameters parameter = new DynamicParameters();
            parameter.Add("@InventarioId", InventarioId, DbType.Int32);
            parameter.Add("@ArticuloId", ArticuloId, DbType.Int32);
            // The movement type sent is the constant 5, so every transit row written here carries
            // that type.
            parameter.Add("@TMovimientoId", 5, DbType.Int32);
            parameter.Add("@InvDetalleFecha", InventarioDetalleTransitoFecha, DbType.DateTime);
            parameter.Add("@InvDetalleCant", InventarioDetalleTransitoCantidad, DbType.Int32);
            parameter.Add("@EstadoSolicitudId", EstadoSolicitudId, DbType.Int32);
            using (var connection = new SqlConnection(connectionString))
            {
                connection.Execute(
                    "sp_inv_inventario_insert_transito",
                    parameter,
                    commandType: CommandType.StoredProcedure);

            }
            // The return value is always 0 and says nothing about how many rows were written.
            return 0;
        }

        /// <summary>
        /// Lists the transit rows for one inventory id. Each row's transit id is the key that
        /// InventarioCantidadesEntradaDetalle and InventarioCantidadesEntrada take.
        /// </summary>
        public List<InventarioCantidadesTransitoDetalle> InventarioCantidadesTransitoDetalle(string connectionString, int InventarioId)
        {
            List<InventarioCantidadesTransitoDetalle> response = new List<InventarioCantidadesTransitoDetalle>();
            DynamicParameters parameter = new DynamicParameters();
            parameter.Add("@InventarioId", InventarioId, DbType.Int32);
            using (var connection = new SqlConnection(connectionString))
            {
                response = connection.Query<InventarioCantidadesTransitoDetalle>(
                    "sp_inv_select_transito",
                    parameter,
                    commandType: CommandType.StoredProcedure
                ).ToList();
            }
            return response;
        }

        /// <summary>
        /// Lists the entry rows recorded against one transit id, read through
        /// sp_inv_select_entrada.
        /// </summary>
        public List<InventarioCantidadesEntradaDetalle> InventarioCantidadesEntradaDetalle(string connectionString, int InventarioDetalleTransitoId)
        {
            List<InventarioCantidadesEntradaDetalle> response = new List<InventarioCantidadesEntradaDetalle>();
            DynamicParameters parameter = new DynamicParameters();
            parameter.Add("@InventarioDetalleTransitoId", InventarioDetalleTransitoId, DbType.Int32);
            using (var connection = new SqlConnection(connectionString))
            {
                response = connection.Query<InventarioCantidadesEntradaDetalle>(
                    "sp_inv_select_entrada",
                    parameter,
                    commandType: CommandType.StoredProcedure
                ).ToList();
            }
            return response;
        }


        //sp_inv_proveedor
        public List<Proveedor> GetProveedor(string connectionString)
        {
            // Supplier catalog read, materialised into a list; it is empty, never null, when no
            // suppliers exist.
            List<Proveedor> response = new List<Proveedor>();
            using (var connection = new SqlConnection(connectionString))
            {
                response = connection.Query<Proveedor>(
                    "sp_inv_proveedor",
                    commandType: CommandType.StoredProcedure
                ).ToList();
            }
            return response;
        }

        // Inserta en Entrada desde Trànsito
        public int InventarioCantidadesEntrada(
            string connectionString,
        int InventarioDetalleTransitoId,
        int InventarioId,
        int ArticuloId,
        int TipoMovimientoId,
        DateTime InventarioDetalleEntradaFecha,
        int InventarioDetalleEntradaCantidad,
        int AlmacenId,
        int ProveedorId,
        string NoOrden,
        string NoFactura)
        {
            // Books an entry against an existing transit row, passing the warehouse, supplier,
            // order number and invoice number along. It returns 0 after Execute, and any error the
            // procedure raises reaches the caller as an exception.
            DynamicParameters parameter = new DynamicParameters();
            parameter.Add("@InventarioDetalleTransitoId", InventarioDetalleTransitoId, DbType.Int32);
            parameter.Add("@InventarioId", InventarioId, DbType.Int32);
            parameter.Add("@ArticuloId", ArticuloId, DbType.Int32);
            // The movement type is fixed at 6, so entries written here always differ from the
            // transit rows written with type 5.
            parameter.Add("@TMovimientoId", 6, DbType.Int32);
            parameter.Add("@InvEntradaDetalleFecha", InventarioDetalleEntradaFecha, DbType.DateTime);
            parameter.Add("@InvEntradaDetalleCant", InventarioDetalleEntradaCantidad, DbType.Int32);
            parameter.Add("@AlmacenId", AlmacenId, DbType.Int32);
            parameter.Add("@ProvId", ProveedorId, DbType.Int32);
            // The order and invoice numbers are sent as text, so leading zeros and other
            // characters reach the procedure unchanged.
            parameter.Add("@Noorden", NoOrden, DbType.String);
            parameter.Add("@Nofactura", NoFactura, DbType.String);

            using (var connection = new SqlConnection(connectionString))
            {
                connection.Execute(
                    "sp_inv_inventario_insert_entrada",
                    parameter,
                    commandType: CommandType.StoredProcedure);

            }
            return 0;
        }



        /// <summary>
        /// Removes a transit row through sp_inv_eliminar_transito. It always returns 0 and reports
        /// success only by not throwing.
        /// </summary>
        public int EliminarInventarioTransito( string connectionString,
        int InventarioDetalleTransitoId,
        int InventarioId,
        int ArticuloId,
        int TipoMovimientoId,
        DateTime InventarioDetalleTransitoFecha,
        int InventarioDetalleTransitoCantidad,
        int EstadoSolicitudId)
        {
            DynamicParameters parameter = new DynamicParameters();
            parameter.Add("@InventarioDetalleTransitoId", InventarioDetalleTransitoId, DbType.Int32);
            parameter.Add("@InventarioId", InventarioId, DbType.Int32);
            parameter.Add("@ArticuloId", ArticuloId, DbType.Int32);
            // Both the movement type here and the status on the next line are the constant 9. The
            // EstadoSolicitudId argument does not reach the procedure.
            parameter.Add("@TMovimientoId", 9, DbType.Int32);
            parameter.Add("@InvDetalleFecha", InventarioDetalleTransitoFecha, DbType.DateTime);
            parameter.Add("@InvDetalleCant", InventarioDetalleTransitoCantidad, DbType.Int32);
            parameter.Add("@EstadoSolicitudId", 9, DbType.Int32);
            using (var connection = new SqlConnection(connectionString))
            {
                connection.Execute(
                    "sp_inv_eliminar_transito",
                    parameter,
                    commandType: CommandType.StoredProcedure);

            }
            return 0;
        }

        /// <summary>
        /// Lists changes for one fiscal year and period at one station. For example, Ejercicio
        /// 2024, Periodo 3 and gasolinera 12 are sent as three integers, and filtering is left
        /// entirely to the procedure.
        /// </summary>
        public List<SelectCambios> GetSelectCambios(string connectionString, int Ejercicio, int Periodo, int gasolinera )
        {            
            List<SelectCambios> response = new List<SelectCambios>();
            DynamicParameters parameter = new DynamicParameters();
            parameter.Add("@Ejercicio", Ejercicio, DbType.Int32);
            parameter.Add("@Periodo", Periodo, DbType.Int32);
            parameter.Add("@cod_gas", gasolinera, DbType.Int32);
            // The query begins on the same line as the opening brace. It still runs inside the
            // using block, so the connection is disposed once ToList() has copied the rows.
            using (var connection = new SqlConnection(connectionString))
            {                       response = connection.Query<SelectCambios>(
                "sp_inv_listado_cambios",
                parameter,
                commandType: CommandType.StoredProcedure
                ).ToList();
            }
            return response; 
        }

        /// <summary>
        /// Lists early-change rows for one employee, mapped onto the same SelectCambios type as
        /// GetSelectCambios, so both lists can be handled by the same consumer.
        /// </summary>
        public List<SelectCambios> GetSelectCambiosAnticipada(string connectionString, int EmpleadoId)
        {
            List<SelectCambios> response = new List<SelectCambios>();
            DynamicParameters parameter = new DynamicParameters();
            parameter.Add("@EmpleadoId", EmpleadoId, DbType.Int32);
            using (var connection = new SqlConnection(connectionString))
            {
                response = connection.Query<SelectCambios>(
                    "sp_inv_listado_cambio_anticipado",
                    parameter,
                    commandType: CommandType.StoredProcedure
                ).ToList();
            }
            return response;
        }

        /// <summary>
        /// Reads change headers for a fiscal year and period. Unlike GetSelectCambios, no station
        /// code is sent.
        /// </summary>
        public List<RecepcionCambioEncabezado> SelectRecepcionCambioEncabezado(string connectionString, int Ejercicio, int Periodo)
        {
            List<RecepcionCambioEncabezado> response = new List<RecepcionCambioEncabezado>();
            DynamicParameters parameter = new DynamicParameters();
            parameter.Add("@Ejercicio", Ejercicio, DbType.Int32);
            parameter.Add("@Periodo", Periodo, DbType.Int32);
            using (var connection = new SqlConnection(connectionString))
            {
                response = connection.Query<RecepcionCambioEncabezado>(
                    "sp_inv_encabezado_cambio",
                    parameter,
                    commandType: CommandType.StoredProcedure
                ).ToList();
            }
            return response;
        }

        /// <summary>
        /// Reads change headers for one employee and movement. It shares RecepcionCambioEncabezado
        /// with SelectRecepcionCambioEncabezado, but the filter is by employee and movement instead
        /// of by period.
        /// </summary>
        public List<RecepcionCambioEncabezado> SelectRecepcionCambioEncabezadoAnti(string connectionString, int EmpleadoId, int MovimientoId) 
        {
            List<RecepcionCambioEncabezado> response = new List<RecepcionCambioEncabezado>();
            DynamicParameters parameter = new DynamicParameters();
            parameter.Add("@EmpleadoId", EmpleadoId, DbType.Int32);
            parameter.Add("@MovimientoId", MovimientoId, DbType.Int32);
            using (var connection = new SqlConnection(connectionString))
            {
                response = connection.Query<RecepcionCambioEncabezado>(
                    "sp_inv_encabezado_cambio_anti",
                    parameter,
                    commandType: CommandType.StoredProcedure
                ).ToList();
            }
            return response;
        }

        /// <summary>
        /// Saves a change as a movement together with its line through one procedure call,
        /// sp_inv_guardar_movsol, and returns 0. The values sent combine header fields (date,
        /// employee, remarks) with line fields (article, quantity, type).
        /// </summary>
        public int InsertCambioMovimiento(
        string connectionString,
        int MovimientoDetalleId,
        int MovimientoId,
        DateTime MovimientoFecha,
        int EmpleadoId,
        int EstadoSolicitudId,
        string MovimientoDetalleObservaciones,
        int SolicitudId,
        int ArticuloId,
        string MovimientoDetalleArticuloDescr,
        int MovimientoDetalleArticuloCantidad,
        int TipoMovimientoId,
        string MovimientoDetalleArticuloTipoDescr)
        {
            DynamicParameters parameter = new DynamicParameters();
            parameter.Add("@MovimientoDetalleId", MovimientoDetalleId, DbType.Int32);
            parameter.Add("@movimientoid", MovimientoId, DbType.Int32);
            parameter.Add("@fechasolicitud ", MovimientoFecha, DbType.DateTime);
            parameter.Add("@idempleado ", EmpleadoId, DbType.Int32);
            // The status sent is the constant 6, so the EstadoSolicitudId argument has no effect
            // on what is stored.
            parameter.Add("@estatus ", 6, DbType.Int32);
            parameter.Add("@observaciones ", MovimientoDetalleObservaciones, DbType.String);
            parameter.Add("@solicitudid ", SolicitudId, DbType.Int32);
            parameter.Add("@articulos", ArticuloId, DbType.String);
            parameter.Add("@articulosdescr ", MovimientoDetalleArticuloDescr, DbType.String);
            parameter.Add("@cantidadart ", MovimientoDetalleArticuloCantidad, DbType.Int32);
            parameter.Add("@tipoart ", TipoMovimientoId, DbType.Int32);
            parameter.Add("@tipoartdescr", MovimientoDetalleArticuloTipoDescr, DbType.String);
            
            using (var connection = new SqlConnection(connectionString))
            {
                connection.Execute(
                    "sp_inv_guardar_movsol",
                    parameter,
                    commandType: CommandType.StoredProcedure);
            }
            return 0;
        }

        /// <summary>
        /// Loads the employee movement report with no filters and returns every row the procedure
        /// produces.
        /// </summary>
        public List<ReporteMovimientoEmpleado> GetMovimientoEmpleado(string connectionString)
        {
            List<ReporteMovimientoEmpleado> response = new List<ReporteMovimientoEmpleado>();
            using (var connection = new SqlConnection(connectionString))
            {
                response = connection.Query<ReporteMovimientoEmpleado>(
                    "sp_inv_consulta_movimiento_empleado",
                    commandType: CommandType.StoredProcedure
                ).ToList();
            }
            return response;
        }

        /// <summary>
        /// Lists the uniform rows for one employee through sp_inv_empleadocambio. Each row's
        /// EmpleadoUniformesDetalleId is the key that EliminarUniforme takes.
        /// </summary>
        public List<RecepcionCambioUniforme> SelectRecepcionCambioUni(string connectionString, int EmpleadoId)
        {
            List<RecepcionCambioUniforme> response = new List<RecepcionCambioUniforme>();
            DynamicParameters parameter = new DynamicParameters();
            parameter.Add("@EmpleadoId", EmpleadoId, DbType.Int32);
            using (var connection = new SqlConnection(connectionString))
            {
                response = connection.Query<RecepcionCambioUniforme>(
                    "sp_inv_empleadocambio",
                    parameter,
                    commandType: CommandType.StoredProcedure
                ).ToList();
            }
            return response;
        }

        /// <summary>
        /// Sends one uniform detail id with a fixed status of 9 to sp_inv_eliminar_cambiouniforme
        /// and returns the first row selected back, or null when the procedure returns nothing.
        /// </summary>
        public EliminarCambioUniformes EliminarUniforme(
           string connectionString,
           int EmpleadoUniformesDetalleId)
        {
            EliminarCambioUniformes response = new EliminarCambioUniformes();
            DynamicParameters parameter = new DynamicParameters();
            parameter.Add("@EmpleadoUniformesDetalleId", EmpleadoUniformesDetalleId, DbType.Int32);
            parameter.Add("@estatus", 9, DbType.Int32);

            using (var connection = new SqlConnection(connectionString))
            {
                response = connection.Query<EliminarCambioUniformes>(
                    "sp_inv_eliminar_cambiouniforme",
                    parameter,
                    commandType: CommandType.StoredProcedure
                ).FirstOrDefault();
            }
            return response;
        }


        /// <summary>
        /// Writes one uniform line for an employee through sp_inv_guardar_uniformeempleado, passing
        /// the company, cost centre, area, article, quantity and date. It always returns 0, so the
        /// only sign of failure is an exception.
        /// </summary>
        public int InsertCambioUniformes(
        string connectionString,
        int EmpleadoId,
        int EmpresaId,
        int CentroCostosId,
        int AreaId,
        int ArticuloId,
        int EmpleadoUniformesDetalleCantidad,
        DateTime EmpleadoUniformesDetalleFecha,
        string EmpleadoUniformesDetalleArticuloDescr,
        int TipoMovimientoId,
        string EmpleadoUniformesDetalleArticuloTipoDescr,
        int EstadoSolicitudId,
        int EmpleadoUniformesDetalleId)
        {
            DynamicParameters parameter = new DynamicParameters();
            parameter.Add("@EmpleadoId", EmpleadoId, DbType.Int32);
            parameter.Add("@EmpresaId", EmpresaId, DbType.Int32);
            parameter.Add("@CentroCostosId ", CentroCostosId, DbType.Int32);
            parameter.Add("@AreaId ", AreaId, DbType.Int32);
            parameter.Add("@ArticuloId ", ArticuloId, DbType.Int32);
            parameter.Add("@EmpleadoUniformesDetalleCantidad ", EmpleadoUniformesDetalleCantidad, DbType.Int32);
            parameter.Add("@EmpleadoUniformesDetalleFecha", EmpleadoUniformesDetalleFecha, DbType.DateTime);
            parameter.Add("@EmpleadoUniformesDetalleArticuloDescr  ", EmpleadoUniformesDetalleArticuloDescr, DbType.String);
            parameter.Add("@TipoMovimientoId ", TipoMovimientoId, DbType.Int32);
            parameter.Add("@EmpleadoUniformesDetalleArticuloTipoDescr", EmpleadoUniformesDetalleArticuloTipoDescr, DbType.String);
            parameter.Add("@EstadoSolicitudId ", EstadoSolicitudId, DbType.Int32);
            parameter.Add("@EmpleadoUniformesDetalleId ", EmpleadoUniformesDetalleId, DbType.Int32);

            using (var connection = new SqlConnection(connectionString))
            {
                connection.Execute(
                    "sp_inv_guardar_uniformeempleado",
                    parameter,
                    commandType: CommandType.StoredProcedure);

            }
            return 0;
        }

        /// <summary>
        /// Takes exactly the same arguments as InsertCambioUniformes and sends the same parameter
        /// names, but calls sp_inv_guardar_uniformeempleadonuevo, so the two methods differ only in
        /// which procedure they run.
        /// </summary>
        public int InsertNuevoMovimientos(
         string connectionString,
         int EmpleadoId,
         int EmpresaId,
         int CentroCostosId,
         int AreaId,
         int ArticuloId,
         int EmpleadoUniformesDetalleCantidad,
         DateTime EmpleadoUniformesDetalleFecha,
         string EmpleadoUniformesDetalleArticuloDescr,
         int TipoMovimientoId,
         string EmpleadoUniformesDetalleArticuloTipoDescr,
         int EstadoSolicitudId,
         int EmpleadoUniformesDetalleId)
        {
            DynamicParameters parameter = new DynamicParameters();
            parameter.Add("@EmpleadoId", EmpleadoId, DbType.Int32);
            parameter.Add("@EmpresaId", EmpresaId, DbType.Int32);
            parameter.Add("@CentroCostosId ", CentroCostosId, DbType.Int32);
            parameter.Add("@AreaId ", AreaId, DbType.Int32);
            parameter.Add("@ArticuloId ", ArticuloId, DbType.Int32);
            parameter.Add("@EmpleadoUniformesDetalleCantidad ", EmpleadoUniformesDetalleCantidad, DbType.Int32);
            parameter.Add("@EmpleadoUniformesDetalleFecha", EmpleadoUniformesDetalleFecha, DbType.DateTime);
            parameter.Add("@EmpleadoUniformesDetalleArticuloDescr  ", EmpleadoUniformesDetalleArticuloDescr, DbType.String);
            parameter.Add("@TipoMovimientoId ", TipoMovimientoId, DbType.Int32);
            parameter.Add("@EmpleadoUniformesDetalleArticuloTipoDescr", EmpleadoUniformesDetalleArticuloTipoDescr, DbType.String);
            parameter.Add("@EstadoSolicitudId ", EstadoSolicitudId, DbType.Int32);
            parameter.Add("@EmpleadoUniformesDetalleId ", EmpleadoUniformesDetalleId, DbType.Int32);

            using (var connection = new SqlConnection(connectionString))
            {
                connection.Execute(
                    "sp_inv_guardar_uniformeempleadonuevo",
                    parameter,
                    commandType: CommandType.StoredProcedure);

            }
            return 0;
        }

        /// <summary>
        /// Reports deliveries between two dates for one station. The dates are sent as text, so
        /// their format must be one the procedure can interpret. For example, "2024-01-01" and
        /// "2024-01-31" arrive exactly as written, with no conversion on the client.
        /// </summary>
        public List<EntregaUniformesMes> GetEntregaMes(
           string connectionString,
           string fechaInicial,
           string fechaFinal,
           int gasolinera)
        {
            List<EntregaUniformesMes> response = new List<EntregaUniformesMes>();
            DynamicParameters parameter = new DynamicParameters();
            parameter.Add("@fecha_inicial", fechaInicial, DbType.String);
            parameter.Add("@fecha_final", fechaFinal, DbType.String);
            parameter.Add("@cod_gas", gasolinera, DbType.Int32);
            using (var connection = new SqlConnection(connectionString))
            {
                response = connection.Query<EntregaUniformesMes>(
                    "sp_inv_consulta_entregasmes",
                    parameter,
                    commandType: CommandType.StoredProcedure
                ).ToList();
            }
            return response;
        }

        /// <summary>
        /// Reads article purchase rows for a fiscal year and period, mapped onto
        /// SelectCambiosCompras.
        /// </summary>
        public List<SelectCambiosCompras> GetSelectCambiosCompra(string connectionString, int Ejercicio, int Periodo)
        {
            List<SelectCambiosCompras> response = new List<SelectCambiosCompras>();
            DynamicParameters parameter = new DynamicParameters();
            parameter.Add("@Ejercicio", Ejercicio, DbType.Int32);
            parameter.Add("@Periodo", Periodo, DbType.Int32);
            using (var connection = new SqlConnection(connectionString))
            {
                response = connection.Query<SelectCambiosCompras>(
                    "sp_inv_consulta_compra_articulo",
                    parameter,
                    commandType: CommandType.StoredProcedure
                ).ToList();
            }
            return response;
        }

        /// <summary>
        /// Returns the first column of the first row from sp_inv_validarcatalogo_emp as an integer.
        /// First() makes an empty result throw. A first value of NULL cannot be mapped to int and
        /// also makes the call fail.
        /// </summary>
        public int GetEmpleadoVal(string connectionString, int EmpleadoId)
        {
            int response = 0;
            DynamicParameters parameter = new DynamicParameters();

            parameter.Add("@EmpleadoId", EmpleadoId, DbType.Int32);
            using (var connection = new SqlConnection(connectionString))
            {
                response = connection.Query<int>(
                    "sp_inv_validarcatalogo_emp",
                    parameter,
                    commandType: CommandType.StoredProcedure
                ).First();
            }
            return response;
        }

        public List<EmpleadoDevolucion> GetDevolucionEmpleado(string connectionString, int EmpleadoIds, int gasolinera)
        {
            List<EmpleadoDevolucion> response = new List<EmpleadoDevolucion>();
            DynamicParameters parameter = new DynamicParameters();

            parameter.Add("@EmpleadoIds", EmpleadoIds, DbType.Int32);
            parameter.Add("@cod_gas", gasolinera, DbType.Int32);
            using (var connection = new SqlConnection(connectionString))
            {
                response = connection.Query<EmpleadoDevolucion>(
                    "sp_inv_empleado_devolucion",
                    parameter,
                    commandType: CommandType.StoredProcedure
                ).ToList();
            }
            return response;
        }


        /// <summary>
        /// Reads the return header for one employee and movement. The parameter shape matches
        /// SelectRecepcionCambioEncabezadoAnti, but the procedure and result type differ.
        /// </summary>
        public List<RespuestaDevolucionEncabezado> SelectRecepcionDevEncabezado(string connectionString, int EmpleadoId, int MovimientoId)
        {
            List<RespuestaDevolucionEncabezado> response = new List<RespuestaDevolucionEncabezado>();
            DynamicParameters parameter = new DynamicParameters();
            parameter.Add("@EmpleadoId", EmpleadoId, DbType.Int32);
            parameter.Add("@MovimientoId", MovimientoId, DbType.Int32);
            using (var connection = new SqlConnection(connectionString))
            {
                response = connection.Query<RespuestaDevolucionEncabezado>(
                    "sp_inv_encabezado_devolucion",
                    parameter,
                    commandType: CommandType.StoredProcedure
                ).ToList();
            }
            return response;
        }

        /// <summary>
        /// Records the return of one movement line through sp_inv_devolucion_articulos and returns
        /// the first row selected back, or null.
        /// </summary>
        public DevolucionArticulos DevolArticulos(
           string connectionString,
           int MovimientoDetalleId,
           int MovimientoId,
           int SolicitudId,
           int ArticuloId,
           string MovimientoDetalleArticuloDescr,
           int MovimientoDetalleArticuloCantidad,
           int TipoMovimientoId,
           string MovimientoDetalleArticuloTipoDescr,
           DateTime MovimientoDetalleFecha,
           string MovimientoDetalleObservaciones)
        {
            DevolucionArticulos response = new DevolucionArticulos();
            DynamicParameters parameter = new DynamicParameters();
            parameter.Add("@movimientodetalleid", MovimientoDetalleId, DbType.Int32);
            parameter.Add("@movimientoid", MovimientoId, DbType.Int32);
            parameter.Add("@solicitudid", SolicitudId, DbType.Int32);
            parameter.Add("@articulos", ArticuloId, DbType.String);
            parameter.Add("@articulosdescr", MovimientoDetalleArticuloDescr, DbType.String);
            parameter.Add("@cantidadart", MovimientoDetalleArticuloCantidad, DbType.Int32);
            parameter.Add("@tipoart", TipoMovimientoId, DbType.Int32);
            parameter.Add("@tipoartdescr", MovimientoDetalleArticuloTipoDescr, DbType.String);
            parameter.Add("@fechasolicitud", MovimientoDetalleFecha, DbType.DateTime);
            parameter.Add("@observaciones", MovimientoDetalleObservaciones, DbType.String);
            // The status is fixed at 10 for returns recorded through this method.
            parameter.Add("@estatus", 10, DbType.Int32);

            using (var connection = new SqlConnection(connectionString))
            {
                response = connection.Query<DevolucionArticulos>(
                    "sp_inv_devolucion_articulos",
                    parameter,
                    commandType: CommandType.StoredProcedure
                ).FirstOrDefault();
            }
            return response;
        }

        /// <summary>
        /// Same arguments and parameter names as DevolArticulos, but runs
        /// sp_inv_devolucion_articulos_eli with a fixed status of 9 instead of 10.
        /// </summary>
        public DevolucionArticulos DevolArticulosdb(
           string connectionString,
           int MovimientoDetalleId,
           int MovimientoId,
           int SolicitudId,
           int ArticuloId,
           string MovimientoDetalleArticuloDescr,
           int MovimientoDetalleArticuloCantidad,
           int TipoMovimientoId,
           string MovimientoDetalleArticuloTipoDescr,
           DateTime MovimientoDetalleFecha,
           string MovimientoDetalleObservaciones)
        {
            DevolucionArticulos response = new DevolucionArticulos();
            DynamicParameters parameter = new DynamicParameters();
            parameter.Add("@movimientodetalleid", MovimientoDetalleId, DbType.Int32);
            parameter.Add("@movimientoid", MovimientoId, DbType.Int32);
            parameter.Add("@solicitudid", SolicitudId, DbType.Int32);
            parameter.Add("@articulos", ArticuloId, DbType.String);
            parameter.Add("@articulosdescr", MovimientoDetalleArticuloDescr, DbType.String);
            parameter.Add("@cantidadart", MovimientoDetalleArticuloCantidad, DbType.Int32);
            parameter.Add("@tipoart", TipoMovimientoId, DbType.Int32);
            parameter.Add("@tipoartdescr", MovimientoDetalleArticuloTipoDescr, DbType.String);
            parameter.Add("@fechasolicitud", MovimientoDetalleFecha, DbType.DateTime);
            parameter.Add("@observaciones", MovimientoDetalleObservaciones, DbType.String);
            parameter.Add("@estatus", 9, DbType.Int32);

            using (var connection = new SqlConnection(connectionString))
            {
                response = connection.Query<DevolucionArticulos>(
                    "sp_inv_devolucion_articulos_eli",
                    parameter,
                    commandType: CommandType.StoredProcedure
                ).FirstOrDefault();
            }
            return response;
        }

        public MovimientoDetalle InsertDevolucionDetalle(
        string connectionString,
        int MovimientoDetalleId,
        int MovimientoId,
        int SolicitudId,
        int ArticuloId,
        string MovimientoDetalleArticuloDescr,
        int MovimientoDetalleArticuloCantidad,
        int TipoMovimientoId,
        string MovimientoDetalleArticuloTipoDescr,
        DateTime MovimientoDetalleFecha,
        string MovimientoDetalleObservaciones,
        int EstadoSolicitudId)
        {
            MovimientoDetalle response = new MovimientoDetalle();
            DynamicParameters parameter = new DynamicParameters();
            parameter.Add("@movimientoId", MovimientoId, DbType.Int32);
            parameter.Add("@movimientodetalleid", MovimientoDetalleId, DbType.Int32);
            parameter.Add("@solicitudId", SolicitudId, DbType.Int32);
            parameter.Add("@articulos", ArticuloId, DbType.String);
            parameter.Add("@articulosdescr", MovimientoDetalleArticuloDescr, DbType.String);
            parameter.Add("@cantidadart", MovimientoDetalleArticuloCantidad, DbType.Int32);
            parameter.Add("@tipoart", TipoMovimientoId, DbType.Int32);
            parameter.Add("@tipoartdescr", MovimientoDetalleArticuloTipoDescr, DbType.String);
            parameter.Add("@fechasolicitud", MovimientoDetalleFecha, DbType.DateTime);
            parameter.Add("@observaciones", MovimientoDetalleObservaciones, DbType.String);
            // The state is fixed at 4, so the EstadoSolicitudId argument is not what gets stored.
            parameter.Add("@estado", 4, DbType.Int32);

            using (var connection = new SqlConnection(connectionString))
            {
                response = connection.Query<MovimientoDetalle>(
                    "sp_inv_guardar_devolucion_detalle",
                    parameter,
                    commandType: CommandType.StoredProcedure
                ).FirstOrDefault();
            }
            return response;
        }




        /// <summary>
        /// Checks stock for an article and quantity, and wraps the outcome in RespuestaGenerica
        /// instead of throwing. exito is copied from the row's Exitoso, mensaje carries the
        /// procedure's text, and the row itself is added to respuesta. Any exception, including a
        /// connection error, becomes exito false with the exception text as the message.
        /// </summary>
        public RespuestaGenerica<InventarioResponse> GetInventario(
        string connectionString,
        int ArticuloId,
        int SolicitudDetalleArticuloCantidad
            )
        {
            var response = new RespuestaGenerica<InventarioResponse>();
            try
            {
                // Starts empty, so a row whose two message columns are both null yields an empty
                // message, not null.
                string mensaje = "";

                DynamicParameters parameter = new DynamicParameters();
                parameter.Add("@articuloId", ArticuloId, DbType.Int32);
                parameter.Add("@cantidadarticulo", SolicitudDetalleArticuloCantidad, DbType.Int32);
                using (var connection = new SqlConnection(connectionString))
                {
                    var Respuesta = connection.Query<InventarioResponse>(
                        "sp_inv_validacioninv",
                        parameter,
                        commandType: CommandType.StoredProcedure
                    ).FirstOrDefault();
                    // If the procedure returns no row, Respuesta is null and this line throws
                    // NullReferenceException. The catch block below turns that into exito false
                    // with that exception's message.
                    response.exito = Respuesta.Exitoso;
                    if (Respuesta.ErrorMensaje != null)
                    {
                        mensaje = Respuesta.ErrorMensaje;
                    }
                    // This check runs after the error check, so Mensaje overrides ErrorMensaje
                    // when both are set. For example, ErrorMensaje "a" and Mensaje "b" give the
                    // message "b"; with only ErrorMensaje "a", the message is "a".
                    if (Respuesta.Mensaje != null)
                    {
                        mensaje = Respuesta.Mensaje;
                    }
                    response.mensaje = mensaje;
                    response.respuesta.Add(Respuesta);
                }

            }
            catch (Exception e)
            {
                // exito may already have been set from the row before the failure, so it is forced
                // back to false here so the response never reports success with an exception's
                // text.
                response.exito = false;
                response.mensaje = e.Message;
            }
            return response;
        }



        /// <summary>
        /// Calls the same validation procedure as GetInventario but maps the first row directly
        /// onto InventarioExistenciaResponse and catches nothing. An empty result returns null, and
        /// any database error propagates to the caller.
        /// </summary>
        public InventarioExistenciaResponse GetInventarioEmpleado(
            string connectionString,
            int ArticuloId,
            int MovimientoDetalleArticuloCantidad)
        {
            InventarioExistenciaResponse response = new InventarioExistenciaResponse();
            DynamicParameters parameter = new DynamicParameters();
            // Here the article id is declared as a string, while GetInventario sends it as Int32
            // to the same procedure. The value itself is the same integer in both cases.
            parameter.Add("@articuloId", ArticuloId, DbType.String);
            parameter.Add("@cantidadarticulo ", MovimientoDetalleArticuloCantidad, DbType.Int32);
            using (var connection = new SqlConnection(connectionString))
            {
                response = connection.Query<InventarioExistenciaResponse>(
                    "sp_inv_validacioninv",
                    parameter,
                    commandType: CommandType.StoredProcedure
                ).FirstOrDefault();
            }
            return response;
        }

        /// <summary>
        /// Returns the full employee list mapped onto Empleado, the same type the single-employee
        /// lookups return.
        /// </summary>
        public List<Empleado> GetSelectEmpleados(string connectionString)
        {
            List<Empleado> response = new List<Empleado>();
            // An empty parameter set is passed to the procedure, which has the same effect as
            // passing none.
            DynamicParameters parameter = new DynamicParameters();
            using (var connection = new SqlConnection(connectionString))
            {
                response = connection.Query<Empleado>(
                    "sp_inv_consulta_empleado",
                    parameter,
                    commandType: CommandType.StoredProcedure
                ).ToList();
            }
            return response;
        }




        /// <summary>
        /// Saves an employee through sp_guardar_employee and returns 0 whatever the outcome.
        /// Parameters are added in a different order from the method's arguments, which does not
        /// matter because a stored procedure call binds them by name, not by position.
        /// </summary>
        public int InsertEmpleados(
            string connectionString,
            int    EmpleadoId,
            string EmpleadoNombre,
            string EmpleadoRFC,
            string EmpleadoPaterno,
            string  EmpleadoMaterno,
            DateTime EmpleadoFechaIngreso,
            int DepartamentoId,
            int AreaId,
            int PuestoId,
            int EmpresaId,
            int EstacionesId,
            Boolean EmpleadoEstatus )
        {
            DynamicParameters parameter = new DynamicParameters();
            parameter.Add("@EmpleadoId", EmpleadoId, DbType.Int32);
            parameter.Add("@EmpleadoNombre", EmpleadoNombre, DbType.String);
            parameter.Add("@EmpleadoPaterno", EmpleadoPaterno, DbType.String);
            parameter.Add("@EmpleadoMaterno", EmpleadoMaterno, DbType.String);
            parameter.Add("@EmpleadoRFC", EmpleadoRFC, DbType.String);
            parameter.Add("@DepartamentoId", DepartamentoId, DbType.Int32);
            parameter.Add("@AreaId", AreaId, DbType.Int32);
            parameter.Add("@PuestoId", PuestoId, DbType.Int32);
            parameter.Add("@EmpresaId", EmpresaId, DbType.Int32);
            parameter.Add("@EstacionesId", EstacionesId, DbType.Int32);
            // The status flag is sent as a boolean, which SQL Server receives as a bit value.
            parameter.Add("@EmpleadoEstatus", EmpleadoEstatus, DbType.Boolean);
            parameter.Add("@EmpleadoFechaIngreso", EmpleadoFechaIngreso, DbType.DateTime);

            using (var connection = new SqlConnection(connectionString))
            {
                connection.Execute(
                    "sp_guardar_empleado",
                    parameter,
                    commandType: CommandType.StoredProcedure);

            }
            return 0;
        }

        /// <summary>
        /// Sends the same twelve employee values under the same names as InsertEmpleados, but to
        /// sp_inv_modificar_empleado. The EmpleadoId is what the procedure receives to identify the
        /// employee.
        /// </summary>
        public int ModificarEmpleados(
          string connectionString,
            int EmpleadoId,
            string EmpleadoNombre,
            string EmpleadoRFC,
            string EmpleadoPaterno,
            string EmpleadoMaterno,
            DateTime EmpleadoFechaIngreso,
            int DepartamentoId,
            int AreaId,
            int PuestoId,
            int EmpresaId,
            int EstacionesId,
            Boolean EmpleadoEstatus )
        {
            DynamicParameters parameter = new DynamicParameters();
            parameter.Add("@EmpleadoId", EmpleadoId, DbType.Int32);
            parameter.Add("@EmpleadoNombre", EmpleadoNombre, DbType.String);
            parameter.Add("@EmpleadoPaterno", EmpleadoPaterno, DbType.String);
            parameter.Add("@EmpleadoMaterno", EmpleadoMaterno, DbType.String);
            parameter.Add("@EmpleadoRFC", EmpleadoRFC, DbType.String);
            parameter.Add("@DepartamentoId", DepartamentoId, DbType.Int32);
            parameter.Add("@AreaId", AreaId, DbType.Int32);
            parameter.Add("@PuestoId", PuestoId, DbType.Int32);
            parameter.Add("@EmpresaId", EmpresaId, DbType.Int32);
            parameter.Add("@EstacionesId", EstacionesId, DbType.Int32);
            parameter.Add("@EmpleadoEstatus", EmpleadoEstatus, DbType.Boolean);
            parameter.Add("@EmpleadoFechaIngreso", EmpleadoFechaIngreso, DbType.DateTime);

            using (var connection = new SqlConnection(connectionString))
            {
                connection.Execute(
                    "sp_inv_modificar_empleado",
                    parameter,
                    commandType: CommandType.StoredProcedure);

            }
            // Always returns 0, even if no employee matched the id, because Execute's affected-row
            // count is discarded.
            return 0;
        }

    }
}
