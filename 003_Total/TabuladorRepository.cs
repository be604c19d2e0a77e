/*
 * Wraps SQL Server stored procedures behind one Dapper-based repository class. Each method opens
 * its own SqlConnection from the connection string it receives, so no state carries between calls.
 * The save methods build named parameters, run one procedure, keep its first row and fold it into
 * a RespuestaGenerica or a tuple, turning any exception into a failure result that carries the
 * exception message. The read methods map returned rows into typed lists, or in getTabulador
 * assemble a header with six child lists, and let exceptions reach the caller. The class enforces
 * no order of calls; callers decide the sequence.
 */
using Dapper;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using Total.Models;
using Total.Models.Common;
using Total.Models.Respuestas.Common;
using Total.Models.Respuestas.RespuestasProc;

namespace Total.Data
{
    /// <summary>
    /// Has no fields. Each method creates and disposes its own connection inside a using block, and
    /// nothing is cached or shared between calls.
    /// </summary>
    public class TabuladorRepository
    {
        /// <summary>
        /// Saves a header for a station, date and shift through sp_guardar_tabulador. exito is
        /// taken from the returned row's Exitoso flag, and the row itself is appended to
        /// respuesta.respuesta so callers can read its other fields.
        /// </summary>
        public RespuestaGenerica<TabuladorResponse> SetTabulador(string connectionString, int CodigoEstacion, DateTime fecha, int turno, string usuario)
        {
            var respuesta = new RespuestaGenerica<TabuladorResponse>();
            try
            {
                // Stays empty when the row carries neither ErrorMensaje nor Mensaje, so
                // respuesta.mensaje is then the empty string.
                string mensaje = "";

                // Dapper accepts parameter names with or without the @ prefix, so the entry named
                // Usuario below binds like the others.
                var queryParameters = new DynamicParameters();
                queryParameters.Add("@CodigoEstacion", CodigoEstacion, System.Data.DbType.String);
                // The date is sent as eight digits of text, zero-padded year, month and day,
                // rather than as a DateTime. Any time part is therefore dropped, and the procedure
                // receives only the calendar day.
                queryParameters.Add("@FechaTabular", fecha.ToString("yyyyMMdd"), System.Data.DbType.String);
                queryParameters.Add("@Turno", turno, System.Data.DbType.Int32);
                queryParameters.Add("Usuario", usuario, System.Data.DbType.String);
                var res = new TabuladorResponse();
                using (var connection = new SqlConnection(connectionString))
                {
                    // Dapper opens the closed connection for this call and closes it afterwards.
                    // FirstOrDefault keeps only the first row, so any further rows from the
                    // procedure are ignored.
                    res = connection.Query<TabuladorResponse>("sp_guardar_tabulador",
                                                                  queryParameters,
                                                                  commandType: CommandType.StoredProcedure).FirstOrDefault();
                    // If the procedure returns no rows, res is null here and reading Exitoso
                    // throws. The catch below then reports exito false with that exception's
                    // message.
                    respuesta.exito = res.Exitoso;
                    if (res.ErrorMensaje != null) { mensaje = res.ErrorMensaje; }
                    // Order matters: Mensaje is read after ErrorMensaje, so it wins when both are
                    // set. For example, ErrorMensaje "a" with Mensaje "b" gives mensaje "b", and
                    // ErrorMensaje "a" with Mensaje null gives "a".
                    if (res.Mensaje != null) { mensaje = res.Mensaje; }
                    respuesta.mensaje = mensaje;
                }
                // Runs after the connection has been disposed. It adds one element, the
                // procedure's row, to the response list.
                respuesta.respuesta.Add(res);
                return respuesta;
            }
            catch (Exception ex)
            {
                // Any failure ends here: opening the connection, running the procedure or mapping
                // the row. Nothing is rethrown, and respuesta.respuesta gets no element from this
                // call.
                respuesta.exito = false;
                respuesta.mensaje = ex.Message;
                return respuesta;
            }
        }

        /// <summary>
        /// Saves one detail line through sp_guardar_tabulador_detalle, with the same result
        /// handling as SetTabulador: first row only, Exitoso as exito, and Mensaje taking
        /// precedence over ErrorMensaje.
        /// </summary>
        public RespuestaGenerica<TabuladorResponse> SetTabuladorDetalle(string connectionString, int id, int isla, int codigoValor, int cantidad, double monto, string moneda, double tipoCambio, double valor, int turno, int estacion, string usuario)
        {
            var respuesta = new RespuestaGenerica<TabuladorResponse>();
            try
            {
                string mensaje = "";

                var queryParameters = new DynamicParameters();
                queryParameters.Add("@Id", id, System.Data.DbType.Int32);
                queryParameters.Add("@Isla", isla, System.Data.DbType.Int32);
                queryParameters.Add("@CodigoValor", codigoValor, System.Data.DbType.Int32);
                queryParameters.Add("@Cantidad", cantidad, System.Data.DbType.Int32);
                // The three money values are independent arguments. This method does not derive
                // Valor from Monto and TipoCambio, so the caller supplies all three.
                queryParameters.Add("@Monto", monto, System.Data.DbType.Decimal);
                queryParameters.Add("@Moneda", moneda, System.Data.DbType.String);
                queryParameters.Add("@TipoCambio ", tipoCambio, System.Data.DbType.Decimal);
                queryParameters.Add("@Valor ", valor, System.Data.DbType.Decimal);
                queryParameters.Add("@Turno ", turno, System.Data.DbType.Int32);
                queryParameters.Add("@CodigoEstacion ", estacion, System.Data.DbType.Int32);
                queryParameters.Add("Usuario", usuario, System.Data.DbType.String);
                var res = new TabuladorResponse();
                using (var connection = new SqlConnection(connectionString))
                {
                    res = connection.Query<TabuladorResponse>("sp_guardar_tabulador_detalle",
                                                                  queryParameters,
                                                                  commandType: CommandType.StoredProcedure).FirstOrDefault();
                    respuesta.exito = res.Exitoso;
                    if (res.ErrorMensaje != null) { mensaje = res.ErrorMensaje; }
                    if (res.Mensaje != null) { mensaje = res.Mensaje; }
                    respuesta.mensaje = mensaje;
                }
                respuesta.respuesta.Add(res);
                return respuesta;
            }
            catch (Exception ex)
            {
                respuesta.exito = false;
                respuesta.mensaje = ex.Message;
                return respuesta;
            }
        }

        /// <summary>
        /// Calls sp_guardar_tabulador_detalle_eliminar_tar for the detail line given by Id and
        /// Secuencial, along with island, value code, dispatch and shift, and passes usuarioCambio
        /// as the user behind the change. Result handling follows SetTabulador.
        /// </summary>
        public RespuestaGenerica<TabuladorResponse> SetTabuladorDetalleEliminar(string connectionString, int id, int secuencial, string usuarioCambio, int isla, int codigovalor, int despacho, int turno)
        {
            var respuesta = new RespuestaGenerica<TabuladorResponse>();
            try
            {
                string mensaje = "";

                var queryParameters = new DynamicParameters();
                queryParameters.Add("@Id", id, System.Data.DbType.Int32);
                queryParameters.Add("@Secuencial", secuencial, System.Data.DbType.Int32);
                queryParameters.Add("@UsuarioCambio", usuarioCambio, System.Data.DbType.String);
                queryParameters.Add("@Isla", isla, System.Data.DbType.Int32);
                queryParameters.Add("@CodigoValor", codigovalor, System.Data.DbType.Int32);
                queryParameters.Add("@Despacho", despacho, System.Data.DbType.Int32);
                queryParameters.Add("@Turno", turno, System.Data.DbType.Int32);
                var res = new TabuladorResponse();
                using (var connection = new SqlConnection(connectionString))
                {
                    res = connection.Query<TabuladorResponse>("sp_guardar_tabulador_detalle_eliminar_tar",
                                                                  queryParameters,
                                                                  commandType: CommandType.StoredProcedure).FirstOrDefault();
                    respuesta.exito = res.Exitoso;
                    if (res.ErrorMensaje != null) { mensaje = res.ErrorMensaje; }
                    if (res.Mensaje != null) { mensaje = res.Mensaje; }
                    respuesta.mensaje = mensaje;
                }
                respuesta.respuesta.Add(res);
                return respuesta;
            }
            catch (Exception ex)
            {
                respuesta.exito = false;
                respuesta.mensaje = ex.Message;
                return respuesta;
            }
        }

        /// <summary>
        /// Calls sp_guardar_tabulador_denominacion_eliminar with only the header Id and a
        /// denomination value. It shares SetTabulador's result handling.
        /// </summary>
        public RespuestaGenerica<TabuladorResponse> SetTabuladorDetalleEliminarDenominacion(string connectionString, int id, int denominacion)
        {
            var respuesta = new RespuestaGenerica<TabuladorResponse>();
            try
            {
                string mensaje = "";

                var queryParameters = new DynamicParameters();
                queryParameters.Add("@Id", id, System.Data.DbType.Int32);
                queryParameters.Add("@Denominacion", denominacion, System.Data.DbType.Int32);
                var res = new TabuladorResponse();
                using (var connection = new SqlConnection(connectionString))
                {
                    res = connection.Query<TabuladorResponse>("sp_guardar_tabulador_denominacion_eliminar",
                                                                  queryParameters,
                                                                  commandType: CommandType.StoredProcedure).FirstOrDefault();
                    respuesta.exito = res.Exitoso;
                    if (res.ErrorMensaje != null) { mensaje = res.ErrorMensaje; }
                    if (res.Mensaje != null) { mensaje = res.Mensaje; }
                    respuesta.mensaje = mensaje;
                }
                respuesta.respuesta.Add(res);
                return respuesta;
            }
            catch (Exception ex)
            {
                respuesta.exito = false;
                respuesta.mensaje = ex.Message;
                return respuesta;
            }
        }

        /// <summary>
        /// Unlike the other save methods, returns a tuple instead of a RespuestaGenerica and never
        /// reads Exitoso; bandera is true only when the row has a Mensaje. Cases: only ErrorMensaje
        /// gives (ErrorMensaje, false); a Mensaje gives (Mensaje, true) even if ErrorMensaje is
        /// also set; neither gives ("", false); an exception, including one from a missing row,
        /// gives (its message, false).
        /// </summary>
        public (string resultado, bool bandera) SetTabuladorDenominacion(string connectionString, int id, int denominacion, int cantidad, double tipoCambio, int IdRecolecta)
        {
            // Defaults returned when the row carries no message of either kind.
            string sresultado = "";
            bool bresultado = false;
            try
            {
                var queryParameters = new DynamicParameters();
                queryParameters.Add("@Id", id, System.Data.DbType.Int32);
                queryParameters.Add("@Denominacion", denominacion, System.Data.DbType.Int32);
                queryParameters.Add("@Cantidad", cantidad, System.Data.DbType.Int32);
                queryParameters.Add("@TipoCambio ", tipoCambio, System.Data.DbType.Decimal);
                queryParameters.Add("@IdRecolecta ", IdRecolecta, System.Data.DbType.Decimal);
                using (var connection = new SqlConnection(connectionString))
                {
                    var res = connection.Query<TabuladorResponse>("sp_guardar_tabulador_denominacion",
                                                                  queryParameters,
                                                                  commandType: CommandType.StoredProcedure).FirstOrDefault();
                    if (res.ErrorMensaje != null) { bresultado = false; sresultado = res.ErrorMensaje; }
                    // Runs after the ErrorMensaje check, so when both fields are present it
                    // overwrites both the text and the flag set there.
                    if (res.Mensaje != null) { bresultado = true; sresultado = res.Mensaje; }
                }
            }
            catch (Exception ex)
            {
                bresultado = false;
                sresultado = ex.Message;
            }

            return (resultado: sresultado, bandera: bresultado);
        }

        /// <summary>
        /// Calls sp_guardar_tabulador_recolecta for a header Id and a value code. Result handling
        /// follows SetTabulador.
        /// </summary>
        public RespuestaGenerica<TabuladorResponse> SetTabuladorRecolecta(string connectionString, int IdTabulador, int CodigoValor)
        {
            var respuesta = new RespuestaGenerica<TabuladorResponse>();
            try
            {
                string mensaje = "";

                var queryParameters = new DynamicParameters();
                queryParameters.Add("@Id", IdTabulador, System.Data.DbType.Int32);
                queryParameters.Add("@CodigoValor", CodigoValor, System.Data.DbType.Int32);
                var res = new TabuladorResponse();
                using (var connection = new SqlConnection(connectionString))
                {
                    res = connection.Query<TabuladorResponse>("sp_guardar_tabulador_recolecta",
                                                                  queryParameters,
                                                                  commandType: CommandType.StoredProcedure).FirstOrDefault();
                    respuesta.exito = res.Exitoso;
                    if (res.ErrorMensaje != null) { mensaje = res.ErrorMensaje; }
                    if (res.Mensaje != null) { mensaje = res.Mensaje; }
                    respuesta.mensaje = mensaje;
                }
                respuesta.respuesta.Add(res);
                return respuesta;
            }
            catch (Exception ex)
            {
                respuesta.exito = false;
                respuesta.mensaje = ex.Message;
                return respuesta;
            }
        }

        /// <summary>
        /// Calls sp_guardar_tabulador_recolecta_cerrar for one collection of a header, identified
        /// by IdTabulador and IdRecolecta, plus a value code. Result handling follows SetTabulador.
        /// </summary>
        public RespuestaGenerica<TabuladorResponse> SetTabuladorRecolectaCerrar(string connectionString, int IdTabulador, int IdRecolecta, int CodigoValor)
        {
            var respuesta = new RespuestaGenerica<TabuladorResponse>();
            try
            {
                string mensaje = "";

                var queryParameters = new DynamicParameters();
                queryParameters.Add("@Id", IdTabulador, System.Data.DbType.Int32);
                queryParameters.Add("@IdRecolecta ", IdRecolecta, System.Data.DbType.Decimal);
                queryParameters.Add("@CodigoValor", CodigoValor, System.Data.DbType.Int32);

                var res = new TabuladorResponse();
                using (var connection = new SqlConnection(connectionString))
                {
                    res = connection.Query<TabuladorResponse>("sp_guardar_tabulador_recolecta_cerrar",
                                                                  queryParameters,
                                                                  commandType: CommandType.StoredProcedure).FirstOrDefault();
                    respuesta.exito = res.Exitoso;
                    if (res.ErrorMensaje != null) { mensaje = res.ErrorMensaje; }
                    if (res.Mensaje != null) { mensaje = res.Mensaje; }
                    respuesta.mensaje = mensaje;
                }
                respuesta.respuesta.Add(res);
                return respuesta;
            }
            catch (Exception ex)
            {
                respuesta.exito = false;
                respuesta.mensaje = ex.Message;
                return respuesta;
            }
        }

        // Consultas
        public Tabulador getTabulador(string connectionString, int Id)
        {
            // Builds a full record: first the header, then six child lists, but only when a header
            // row exists with Id above zero. There is no try block here, so connection or
            // procedure errors reach the caller.
            Tabulador item = new Tabulador();
            var queryParameters = new DynamicParameters();
            queryParameters.Add("@Id", Id, System.Data.DbType.Int32);

            using (var connection = new SqlConnection(connectionString))
            {
                // Replaces the empty Tabulador created above. When the procedure yields no row
                // this becomes null, and null is what the caller receives.
                item = connection.Query<Tabulador>("sp_consulta_tabulador_encabezado", queryParameters, commandType: CommandType.StoredProcedure).FirstOrDefault();

                if (item != null && item.Id > 0)
                {
                    // All six child queries reuse the same parameter set, holding only @Id, and
                    // run one after another on the same connection object. Dapper opens and closes
                    // it around each call. Mapping: Detalle, Denominacion and Recolectas from
                    // their procedures; Ventas from ventasmecanicas; Mecanicas from ventasmec2;
                    // Lecturas from dolares.
                    item.Detalle = connection.Query<TabuladorDetalle>("sp_consulta_tabulador_detalle", queryParameters, commandType: CommandType.StoredProcedure).ToList();
                    item.Denominacion = connection.Query<TabuladorDenominacion>("sp_consulta_tabulador_denominaciones", queryParameters, commandType: CommandType.StoredProcedure).ToList();
                    item.Recolectas = connection.Query<TabuladorRecolectas>("sp_consulta_tabulador_recolectas", queryParameters, commandType: CommandType.StoredProcedure).ToList();
                    item.Ventas = connection.Query<TabuladorVentasMecanicas>("sp_consulta_tabulador_ventasmecanicas", queryParameters, commandType: CommandType.StoredProcedure).ToList();
                    item.Mecanicas = connection.Query<TabuladorVentasElectronicas>("sp_consulta_tabulador_ventasmec2", queryParameters, commandType: CommandType.StoredProcedure).ToList();
                    item.Lecturas = connection.Query<TabuladorVentasDolares>("sp_consulta_tabulador_dolares", queryParameters, commandType: CommandType.StoredProcedure).ToList();
                }

            }
            // For a header whose Id is zero or less, none of the child queries ran, so the object
            // comes back with only the header fields filled from the database.
            return item;
        }

        /// <summary>
        /// Lists headers for a station, a date given as text and a shift. The date string is passed
        /// through unchanged, so its format is whatever the caller supplies; SetTabulador, by
        /// contrast, builds eight-digit year, month, day text.
        /// </summary>
        public List<Tabulador> getTabuladores(string connectionString, int codigoEstacion, string fecha, int turno)
        {
            var items = new List<Tabulador>();

            var queryParameters = new DynamicParameters();
            queryParameters.Add("@codigoEstacion", codigoEstacion, System.Data.DbType.Int32);
            queryParameters.Add("@Fecha", fecha, System.Data.DbType.String);
            queryParameters.Add("@Turno ", turno, System.Data.DbType.String);

            using (var connection = new SqlConnection(connectionString))
            {
                // The list created above is always replaced. An empty result set gives an empty
                // list, not null.
                items = connection.Query<Tabulador>("sp_consulta_tabuladores", queryParameters, commandType: CommandType.StoredProcedure).ToList();
            }

            return items;
        }

        /// <summary>
        /// Reads every row of sp_consulta_denominaciones with no parameters, independent of any
        /// header.
        /// </summary>
        public List<TabuladorDenominacion> getDenominaciones(string connectionString)
        {
            var items = new List<TabuladorDenominacion>();

            using (var connection = new SqlConnection(connectionString))
            {
                items = connection.Query<TabuladorDenominacion>("sp_consulta_denominaciones", commandType: CommandType.StoredProcedure).ToList();
            }

            return items;
        }

        /// <summary>
        /// Reads the denomination rows for one collection of one header, keyed by both ids. An
        /// empty result gives an empty list.
        /// </summary>
        public List<TabuladorDenominacion> getDenominacionesRecolecta(string connectionString, int idTabulador, int idRecolecta)
        {
            var items = new List<TabuladorDenominacion>();

            var queryParameters = new DynamicParameters();
            queryParameters.Add("@Id", idTabulador, System.Data.DbType.Int32);
            queryParameters.Add("@IdRecolecta", idRecolecta, System.Data.DbType.Int32);

            using (var connection = new SqlConnection(connectionString))
            {
                items = connection.Query<TabuladorDenominacion>("sp_consulta_tabulador_recolecta", queryParameters, commandType: CommandType.StoredProcedure).ToList();
            }

            return items;
        }

        /// <summary>
        /// Runs sp_consulta_tabulador_recolecta_eliminar for a header and collection and returns
        /// nothing. There is no try block, so an error reaches the caller.
        /// </summary>
        public void setTabuladorRecolectaDenominacionesEliminar(string connectionString, int idTabulador, int idRecolecta)
        {
            var queryParameters = new DynamicParameters();
            queryParameters.Add("@Id", idTabulador, System.Data.DbType.Int32);
            queryParameters.Add("@IdRecolecta", idRecolecta, System.Data.DbType.Int32);

            using (var connection = new SqlConnection(connectionString))
            {
                // Any rows the procedure returns are mapped and then discarded; only the
                // procedure's effect on the database matters to this method.
                connection.Query<TabuladorDenominacion>("sp_consulta_tabulador_recolecta_eliminar", queryParameters, commandType: CommandType.StoredProcedure).ToList();
            }
        }

        /// <summary>
        /// Reads every row of sp_consulta_valores into Valores objects, with no parameters.
        /// </summary>
        public List<Valores> getValores(string connectionString)
        {
            var items = new List<Valores>();

            using (var connection = new SqlConnection(connectionString))
            {
                items = connection.Query<Valores>("sp_consulta_valores", commandType: CommandType.StoredProcedure).ToList();
            }

            return items;
        }

        /// <summary>
        /// Calls sp_guardar_tabulador_cierre for one header Id and follows SetTabulador's result
        /// handling.
        /// </summary>
        public RespuestaGenerica<TabuladorResponse> SetCerrarTabulador(string connectionString, int id)
        {
            var respuesta = new RespuestaGenerica<TabuladorResponse>();
            try
            {
                string mensaje = "";

                var queryParameters = new DynamicParameters();
                queryParameters.Add("@Id", id, System.Data.DbType.Int32);

                var res = new TabuladorResponse();
                using (var connection = new SqlConnection(connectionString))
                {
                    res = connection.Query<TabuladorResponse>("sp_guardar_tabulador_cierre",
                                                                  queryParameters,
                                                                  commandType: CommandType.StoredProcedure).FirstOrDefault();
                    respuesta.exito = res.Exitoso;
                    if (res.ErrorMensaje != null) { mensaje = res.ErrorMensaje; }
                    if (res.Mensaje != null) { mensaje = res.Mensaje; }
                    respuesta.mensaje = mensaje;
                }
                respuesta.respuesta.Add(res);
                return respuesta;
            }
            catch (Exception ex)
            {
                respuesta.exito = false;
                respuesta.mensaje = ex.Message;
                return respuesta;
            }
        }

        public RespuestaGenerica<TabuladorResponse> SetAbrirTabulador(string connectionString, int id)
        {
            var respuesta = new RespuestaGenerica<TabuladorResponse>();
            try
            {
                string mensaje = "";

                var queryParameters = new DynamicParameters();
                queryParameters.Add("@Id", id, System.Data.DbType.Int32);

                var res = new TabuladorResponse();
                using (var connection = new SqlConnection(connectionString))
                {
                    res = connection.Query<TabuladorResponse>("sp_guardar_tabulador_abrir",
                                                                  queryParameters,
                                                                  commandType: CommandType.StoredProcedure).FirstOrDefault();
                    respuesta.exito = res.Exitoso;
                    if (res.ErrorMensaje != null) { mensaje = res.ErrorMensaje; }
                    if (res.Mensaje != null) { mensaje = res.Mensaje; }
                    respuesta.mensaje = mensaje;
                }
                respuesta.respuesta.Add(res);
                return respuesta;
            }
            catch (Exception ex)
            {
                respuesta.exito = false;
                respuesta.mensaje = ex.Message;
                return respuesta;
            }
        }

        /// <summary>
        /// Lists TabuladorDespachos rows for a range of dates given as text, a station code and a
        /// shift, all sent unchanged to sp_consulta_tabulador_desp.
        /// </summary>
        public List<TabuladorDespachos> GetTabuladorDespachosTarj(string connectionString, string fechaIni, string fechaFin, int gasolinera, int turno)
        {
            var items = new List<TabuladorDespachos>();

            var queryParameters = new DynamicParameters();
            queryParameters.Add("@fecha_inicial", fechaIni, System.Data.DbType.String);
            queryParameters.Add("@fecha_final", fechaFin, System.Data.DbType.String);
            queryParameters.Add("@cod_gas", gasolinera, System.Data.DbType.Int32);
            queryParameters.Add("@turno", turno, System.Data.DbType.String);

            using (var connection = new SqlConnection(connectionString))
            {
                items = connection.Query<TabuladorDespachos>("sp_consulta_tabulador_desp", queryParameters, commandType: CommandType.StoredProcedure).ToList();
            }

            return items;
        }

        /// <summary>
        /// Reads every row of sp_consulta_tab_button. The parameter set is empty, so the procedure
        /// runs with no arguments.
        /// </summary>
        public List<TabuladorButton> ListTabuladorButton(string connectionString)
        {
            var items = new List<TabuladorButton>();

            var queryParameters = new DynamicParameters();

            using (var connection = new SqlConnection(connectionString))
            {
                items = connection.Query<TabuladorButton>("sp_consulta_tab_button", queryParameters, commandType: CommandType.StoredProcedure).ToList();
            }

            return items;
        }

        public List<TabuladorButton> SelectValores(string connectionString, int ValorCodigo)
        {
            var items = new List<TabuladorButton>();

            var queryParameters = new DynamicParameters();
            queryParameters.Add("@ValorId", ValorCodigo, System.Data.DbType.Int32);

            using (var connection = new SqlConnection(connectionString))
            {
                items = connection.Query<TabuladorButton>("sp_consulta_tab_valores", queryParameters, commandType: CommandType.StoredProcedure).ToList();
            }

            return items;
        }

        /// <summary>
        /// Reads sp_consulta_tab_valores_estacion rows for one station id.
        /// </summary>
        public List<TabuladorEstaciones> SelectValoresEstacion(string connectionString, int EstacionId)
        {
            var items = new List<TabuladorEstaciones>();

            var queryParameters = new DynamicParameters();
            queryParameters.Add("@EstacionId", EstacionId, System.Data.DbType.Int32);

            using (var connection = new SqlConnection(connectionString))
            {
                items = connection.Query<TabuladorEstaciones>("sp_consulta_tab_valores_estacion", queryParameters, commandType: CommandType.StoredProcedure).ToList();
            }

            return items;
        }

        /// <summary>
        /// Narrows the station lookup to one island by sending both ids to
        /// sp_consulta_tab_valores_isla.
        /// </summary>
        public List<TabuladorIsla> SelectValoresIsla(string connectionString, int EstacionId, int IslaId)
        {
            var items = new List<TabuladorIsla>();

            var queryParameters = new DynamicParameters();
            queryParameters.Add("@EstacionId", EstacionId, System.Data.DbType.Int32);
            queryParameters.Add("@IslaId", IslaId, System.Data.DbType.Int32);

            using (var connection = new SqlConnection(connectionString))
            {
                items = connection.Query<TabuladorIsla>("sp_consulta_tab_valores_isla", queryParameters, commandType: CommandType.StoredProcedure).ToList();
            }

            return items;
        }

        /// <summary>
        /// Saves one detail line through sp_guardar_tabulador_detalle_tar, together with its
        /// dispatch, product, litres and the text codes CodigoTar, CodigoRut and ValorInternoTarj.
        /// Unlike the methods above, success depends only on the absence of an exception: exito is
        /// true and mensaje is empty whatever the returned row contains.
        /// </summary>
        public RespuestaGenerica<TabuladorGral> InsertSolicitudValores(string connectionString, int Id, int CodigoEstacion, string CodigoRut, string CodigoTar, int Isla, int Secuencial, int CodigoValor, string Usuario, string Moneda, int Turno, double TipoCambio, string ValorInternoTarj, int Despacho, string Fecha, double Monto, int Producto, double Litros)
        {
            var respuesta = new RespuestaGenerica<TabuladorGral>();
            try
            {
                var queryParameters = new DynamicParameters();
                queryParameters.Add("@Id", Id, System.Data.DbType.Int32);
                queryParameters.Add("@Isla", Isla, System.Data.DbType.Int32);
                queryParameters.Add("@CodigoValor", CodigoValor, System.Data.DbType.Int32);
                // Quantity is fixed at 1, and Monto is sent a second time below as @Valor, so each
                // line counts once and its value equals its amount. For example, Monto 250.5 gives
                // Cantidad 1 and Valor 250.5.
                queryParameters.Add("@Cantidad", 1, System.Data.DbType.Double);
                queryParameters.Add("@Monto", Monto, System.Data.DbType.Double);
                queryParameters.Add("@Moneda", Moneda, System.Data.DbType.String);
                queryParameters.Add("@TipoCambio", TipoCambio, System.Data.DbType.Double);
                queryParameters.Add("@ValorInternoTarj", ValorInternoTarj, System.Data.DbType.String);
                queryParameters.Add("@Valor", Monto, System.Data.DbType.Double);
                queryParameters.Add("Usuario", Usuario, System.Data.DbType.String);
                queryParameters.Add("@Despacho", Despacho, System.Data.DbType.Int32);
                queryParameters.Add("@CodigoTar", CodigoTar, System.Data.DbType.String);
                queryParameters.Add("@CodigoRut", CodigoRut, System.Data.DbType.String);
                queryParameters.Add("@CodigoEstacion", CodigoEstacion, System.Data.DbType.String);
                queryParameters.Add("@ProductoId", Producto, System.Data.DbType.Int32);
                queryParameters.Add("@Turno", Turno, System.Data.DbType.Int32);
                queryParameters.Add("@Fecha", Fecha, System.Data.DbType.String);
                queryParameters.Add("@Litros", Litros, System.Data.DbType.Double);
                var res = new TabuladorGral();
                using (var connection = new SqlConnection(connectionString))
                {
                    // If the procedure returns no row, res is null, and that null is still
                    // appended below while exito stays true.
                    res = connection.Query<TabuladorGral>("sp_guardar_tabulador_detalle_tar",
                                                                  queryParameters,
                                                                  commandType: CommandType.StoredProcedure).FirstOrDefault();
                    respuesta.exito = true;
                    respuesta.mensaje = "";
                }
                respuesta.respuesta.Add(res);
                return respuesta;
            }
            catch (Exception ex)
            {
                respuesta.exito = false;
                respuesta.mensaje = ex.Message;
                return respuesta;
            }
        }

  

         /// <summary>
         /// Takes its ids as text and parses Id, Isla and Secuencial to int before calling
         /// sp_actualizar_tabulador_islaFajilla; CodigoEstacion and Fecha go through as strings. A
         /// value that is not an integer, such as "7a", or a null makes int.Parse throw, and the
         /// catch reports exito false with that message. As in InsertSolicitudValores, success
         /// means only that no exception occurred.
         /// </summary>
         public RespuestaGenerica<TabuladorDetalleDTO> ActualizarIsla(string connectionString, string Id, string Secuencial, string Isla, string CodigoEstacion, string Fecha)
        {
            var respuesta = new RespuestaGenerica<TabuladorDetalleDTO>();
            try
            {
                var queryParameters = new DynamicParameters();
                // int.Parse accepts leading or trailing spaces and a sign, so " 12 " becomes 12. A
                // decimal form such as "12.0" is rejected before any database call is made.
                queryParameters.Add("@Id", int.Parse(Id), System.Data.DbType.Int32);
                queryParameters.Add("@Isla", int.Parse(Isla), System.Data.DbType.Int32);
                queryParameters.Add("@Estacion", CodigoEstacion, System.Data.DbType.String);
                queryParameters.Add("@Secuencial", int.Parse(Secuencial), System.Data.DbType.Int32);
                queryParameters.Add("@Fecha", Fecha, System.Data.DbType.String);
                var res = new TabuladorDetalleDTO();
                using (var connection = new SqlConnection(connectionString))
                {
                    res = connection.Query<TabuladorDetalleDTO>("sp_actualizar_tabulador_islaFajilla",
                                                                  queryParameters,
                                                                  commandType: CommandType.StoredProcedure).FirstOrDefault();
                    respuesta.exito = true;
                    respuesta.mensaje = "";
                }
                respuesta.respuesta.Add(res);
                return respuesta;
            }
            catch (Exception ex)
            {
                respuesta.exito = false;
                respuesta.mensaje = ex.Message;
                return respuesta;
            }
        }

     
        
        /// <summary>
        /// Reads VentasFormaPagoTotalizado rows from sp_consulta_tabulador_formapago for a date
        /// range, station, shift and island. Dates are text in the caller's format, and no try
        /// block guards the call.
        /// </summary>
        public List<VentasFormaPagoTotalizado> GetVentasFormaPagoTotalizado(string connectionString, string fechaInicial, string fechaFinal, int gasolinera, int turno, int isla)
        {
            var items = new List<VentasFormaPagoTotalizado>();

            var queryParameters = new DynamicParameters();
            queryParameters.Add("@fecha_inicial", fechaInicial, System.Data.DbType.String);
            queryParameters.Add("@fecha_final",  fechaFinal, System.Data.DbType.String);
            queryParameters.Add("@cod_gas", gasolinera, System.Data.DbType.Int32);
            queryParameters.Add("@turno", turno, System.Data.DbType.Int32);
            queryParameters.Add("@isla",isla, System.Data.DbType.Int32);

            using (var connection = new SqlConnection(connectionString))
            {
                items = connection.Query<VentasFormaPagoTotalizado>("sp_consulta_tabulador_formapago", queryParameters, commandType: CommandType.StoredProcedure).ToList();
            }

            return items;
        }

        /// <summary>
        /// Uses the same filters as GetVentasFormaPagoTotalizado plus a value code, and reads
        /// DespachosDetalleClientes rows from sp_consulta_tabulador_clientes.
        /// </summary>
        public List<DespachosDetalleClientes> GetVentasFormaPagoClientes(string connectionString, string fechaInicial, string fechaFinal, int gasolinera, int turno,int isla,int valor)
        {
            var items = new List<DespachosDetalleClientes>();

            var queryParameters = new DynamicParameters();
            queryParameters.Add("@fecha_inicial", fechaInicial, System.Data.DbType.String);
            queryParameters.Add("@fecha_final", fechaFinal, System.Data.DbType.String);
            queryParameters.Add("@cod_gas", gasolinera, System.Data.DbType.Int32);
            queryParameters.Add("@turno", turno, System.Data.DbType.Int32);
            queryParameters.Add("@isla", isla, System.Data.DbType.Int32);
            queryParameters.Add("@valor", valor, System.Data.DbType.Int32);

            using (var connection = new SqlConnection(connectionString))
            {
                items = connection.Query<DespachosDetalleClientes>("sp_consulta_tabulador_clientes", queryParameters, commandType: CommandType.StoredProcedure).ToList();
            }

            return items;
        }
        //sp_consulta_tabulador_ventasisla
        public List<DespachosDetalleClientes> GetVentasTotalizadoIsla(string connectionString, string fechaInicial, string fechaFinal, int gasolinera, int turno)
        {
            // Returns the same DespachosDetalleClientes row type as GetVentasFormaPagoClientes but
            // filters only by date range, station and shift, with no island or value code.
            var items = new List<DespachosDetalleClientes>();

            var queryParameters = new DynamicParameters();
            queryParameters.Add("@fecha_inicial", fechaInicial, System.Data.DbType.String);
            queryParameters.Add("@fecha_final", fechaFinal, System.Data.DbType.String);
            // The start date is sent twice, as @fecha_inicial and @fecha_inicio2, so both
            // procedure parameters receive the same value; fechaFinal is used once.
            queryParameters.Add("@fecha_inicio2", fechaInicial, System.Data.DbType.String);
            queryParameters.Add("@cod_gas", gasolinera, System.Data.DbType.Int32);
            queryParameters.Add("@turno", turno, System.Data.DbType.Int32);

            using (var connection = new SqlConnection(connectionString))
            {
                items = connection.Query<DespachosDetalleClientes>("sp_consulta_tabulador_ventasisla", queryParameters, commandType: CommandType.StoredProcedure).ToList();
            }

            return items;
        }
    }
}
