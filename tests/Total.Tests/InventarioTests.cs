/*
 * Exercises the uniform warehouse actions through helpers that build request bodies. Comprar adds
 * stock by registering a purchase in transit and then its entry, and Entregar runs the full chain
 * of request, warehouse movement and authorization. Tests share the database and the stock of the
 * seeded articles, and test parallelization is disabled for the assembly. Assertions therefore
 * compare against stock read earlier in the same test or use ">=". Each test makes its own
 * employee with a random id, and period queries use random future years so rows from earlier runs
 * rarely match.
 */
using System;
using System.Linq;
using System.Text.Json.Nodes;
using Xunit;

namespace Total.Tests;

// Almacén de uniformes (tests/data/03_inventario.sql): artículos 301-306 con filas de inventario en el almacén 301 (máx. 50, mín. 10, existencia 0),
// estaciones 301 y 302, empresa/área/departamento 301, puestos 301-302, centro de costos 301, proveedor 301, almacén 302.
// La existencia se compra por el programa (tránsito + entrada); cada prueba crea sus empleados con un número aleatorio.
public class InventarioTests
{
    /// <summary>
    /// Today's date, taken once when the class loads, in the yyyy-MM-dd form the actions take. It
    /// dates purchases, requests, movements and authorizations.
    /// </summary>
    static readonly string Hoy = DateTime.Today.ToString("yyyy-MM-dd");

    /// <summary>
    /// Like Api.Ok, with the controller prefix added. The test fails with the server's message if
    /// exito is false.
    /// </summary>
    static JsonNode Ok(string accion, object? datos) => Api.Ok("Inventario/" + accion, datos);

    /// <summary>
    /// For calls that must fail. It asserts exito is false and returns mensaje so the caller can
    /// check part of the text with Contains.
    /// </summary>
    static string Falla(string accion, object datos)
    {
        var r = Api.Post("Inventario/" + accion, datos);
        Assert.False((bool)r["exito"]!, accion);
        return (string)r["mensaje"]!;
    }

    static JsonArray Lista(string accion, object? datos) => Ok(accion, datos).AsArray();
    /// <summary>
    /// Reads one integer field from every row, for Contains and DoesNotContain checks on ids.
    /// </summary>
    static int[] Ids(JsonNode lista, string campo) => lista.AsArray().Select(f => (int)f![campo]!).ToArray();
    /// <summary>
    /// Single requires exactly one row with that value, so a duplicate or missing id fails the test
    /// here.
    /// </summary>
    static JsonNode Fila(JsonNode lista, string campo, int valor) => lista.AsArray().Single(f => (int)f![campo]! == valor)!;

    /// <summary>
    /// Request body for an active employee. Only the id, position and station vary, which lets
    /// ModificarEmpleado changes be seen in the lookups.
    /// </summary>
    static object Emp(int id, int puesto, int estacion) => new { EmpleadoId = id, EmpleadoNombre = "Luis", EmpleadoRFC = "RASL900101AB1",
        EmpleadoPaterno = "Ramos", EmpleadoMaterno = "Soto", EmpleadoFechaIngreso = "2020-01-15", DepartamentoId = 301, AreaId = 301,
        PuestoId = puesto, EmpresaId = 301, EstacionesId = estacion, EmpleadoEstatus = true };

    /// <summary>
    /// The id is drawn from [300000, 400000). If it already exists, InsertEmpleados fails with "ya
    /// existe" and the test fails inside Ok.
    /// </summary>
    static int Empleado(int estacion = 301)
    {
        int id = Random.Shared.Next(300_000, 400_000);
        Ok("InsertEmpleados", Emp(id, 301, estacion));
        return id;
    }

    // Existencia: suma de las filas del artículo; compra en tránsito y su entrada al almacén 301.
    static int Existencia(int art) => Lista("GetSelectInventario", null).Where(i => (int)i!["ArticuloId"]! == art).Sum(i => (int)i!["InventarioExistencia"]!);
    /// <summary>
    /// The article's inventory row in warehouse 301. Single fails if the article has no row there,
    /// or more than one.
    /// </summary>
    static int Inventario(int art) => (int)Lista("GetSelectInventario", null).Single(i => (int)i!["ArticuloId"]! == art && (int)i["AlmacenId"]! == 301)!["InventarioId"]!;

    /// <summary>
    /// Registers a purchase in transit (movement type 5) for the inventory row.
    /// </summary>
    static int Transito(int inv, int art, int cant)
    {
        Ok("InsertInventarioDetalle", new { InventarioId = inv, ArticuloId = art, TipoMovimientoId = 5, InventarioDetalleTransitoFecha = Hoy,
            InventarioDetalleTransitoCantidad = cant, EstadoSolicitudId = 2 });
        // Takes the last pending transit as the one just created. This relies on the list putting
        // the newest last.
        return (int)Lista("SelectInventarioCantidadesTransitoDetalle", new { InventarioId = inv }).Last()!["InventarioDetalleTransitoId"]!;
    }

    /// <summary>
    /// Entry (movement type 6) against an existing transit into warehouse 301 from supplier 301.
    /// Order and invoice numbers are built from the transit id, so each purchase gets its own.
    /// </summary>
    static object Entrada(int tr, int inv, int art, int cant) => new { InventarioDetalleTransitoId = tr, InventarioId = inv, ArticuloId = art,
        TipoMovimientoId = 6, InventarioDetalleEntradaFecha = Hoy, InventarioDetalleEntradaCantidad = cant, AlmacenId = 301, ProveedorId = 301,
        NoOrden = "OC-" + tr, NoFactura = "F-" + tr };

    /// <summary>
    /// The transit has to exist before the entry that references it. Stock rises only with the
    /// entry, by the full quantity here.
    /// </summary>
    static void Comprar(int art, int cant) { int inv = Inventario(art); Ok("InventarioCantidadesEntrada", Entrada(Transito(inv, art, cant), inv, art, cant)); }

    // Solicitud -> movimiento de almacén -> autorización.
    static int Solicitar(int emp, params (int art, int cant)[] lineas) => (int)Ok("InsertSolicitud", new {
        Solicitud = new { SolicitudFecha = Hoy, EmpleadoId = emp, EstadoSolicitudId = 2, SolicitudObservaciones = "Alta" },
        SolicitudDetalle = lineas.Select(l => new { ArticuloId = l.art, SolicitudDetalleArticuloDescr = "Talla M", SolicitudDetalleArticuloCantidad = l.cant,
            TipoMovimientoId = 1, SolicitudDetalleArticuloTipoDescr = "Entrega", SolicitudDetalleFecha = Hoy, SolicitudDetalleObservaciones = "", EstadoSolicitudId = 2 }) })[0]!;

    /// <summary>
    /// A movement line in state 3. It serves both for filling a request and for the lines sent at
    /// authorization, with a possibly different quantity or date.
    /// </summary>
    static object Linea(int sol, int art, int cant, string fecha) => new { SolicitudId = sol, ArticuloId = art, MovimientoDetalleArticuloDescr = "Talla M",
        MovimientoDetalleArticuloCantidad = cant, TipoMovimientoId = 1, MovimientoDetalleArticuloTipoDescr = "Entrega", MovimientoDetalleFecha = fecha,
        MovimientoDetalleObservaciones = "Sin detalle", EstadoSolicitudId = 3 };

    /// <summary>
    /// Fills the request with a warehouse movement in state 3 and returns the new movement id,
    /// which comes first in respuesta.
    /// </summary>
    static int Surtir(int sol, int emp, params (int art, int cant)[] lineas) => (int)Ok("InsertMovimiento", new {
        Movimiento = new { MovimientoFecha = Hoy, SolicitudId = sol, EmpleadoId = emp, EstadoSolicitudId = 3, MovimientoObservaciones = "Surtido" },
        MovimientoDetalle = lineas.Select(l => Linea(sol, l.art, l.cant, Hoy)) })[0]!;

    /// <summary>
    /// Returns the raw response instead of going through Ok, so callers can check a refused
    /// authorization. The property names here are camel case, unlike the other bodies.
    /// </summary>
    static JsonNode Autorizar(int mov, int sol, int emp, string fecha, params object[] lineas) => Api.Post("Inventario/AutorizarMovimiento", new {
        movimiento = new { MovimientoId = mov, MovimientoFecha = fecha, SolicitudId = sol, EmpleadoId = emp, EstadoSolicitudId = 1, MovimientoObservaciones = "Entregado" },
        movimientoDetalle = lineas });

    /// <summary>
    /// Request, movement and authorization use the same lines. The date passed in becomes the
    /// authorized date of the movement and of each line; the change tests below expect the
    /// scheduled change one year after it.
    /// </summary>
    static (int sol, int mov) Entregar(int emp, string fecha, params (int art, int cant)[] lineas)
    {
        int sol = Solicitar(emp, lineas), mov = Surtir(sol, emp, lineas);
        Assert.True((bool)Autorizar(mov, sol, emp, fecha, lineas.Select(l => Linea(sol, l.art, l.cant, fecha)).ToArray())["exito"]!);
        return (sol, mov);
    }

    [Fact]
    public void Catalogos()
    {
        // Profile 1 is sent to every catalog action that takes a profile.
        var p = new { IdPerfil = 1 };
        // Type 5 is the transit type Transito uses, and its nature is Entrada.
        Assert.Contains("5|Tránsito|Entrada", Lista("GetTipoMovimiento", null).Select(t => $"{t!["TipoMovimientoId"]}|{t["TipoMovimientoDescripcion"]}|{t["TipoMovimientoNaturaleza"]}"));
        var art = Fila(Ok("GetArticulo", p), "ArticuloId", 301);
        Assert.Equal("CAM-01|Camisa 301", $"{art["ArticuloClave"]}|{art["ArticuloDescripcion"]}");
        Assert.Equal("Operación 301", (string)Fila(Ok("GetArea", p), "AreaId", 301)["AreaDescripcion"]!);
        Assert.Equal("Despacho 301", (string)Fila(Ok("GetDepartamento", p), "DepartamentoId", 301)["DepartamentoDescripcion"]!);
        Assert.Equal("Jefe de estación 302", (string)Fila(Ok("GetPuesto", p), "PuestoId", 302)["PuestoDescripcion"]!);
        Assert.Equal("Combustibles 301 SA de CV", (string)Fila(Ok("GetEmpresas", p), "EmpresaId", 301)["EmpresaNombre"]!);
        Assert.Equal("Estación 302 Norte", (string)Fila(Ok("GetEstacion", p), "EstacionesId", 302)["EstacionesNombre"]!);
        Assert.Equal("UNI010101AAA", (string)Fila(Ok("GetProveedor", null), "ProveedorId", 301)["ProveedorRFC"]!);
    }

    [Fact]
    public void Empleados_AltaValidaModificaYConsulta()
    {
        // A fresh random id, so validation starts at 0.
        int id = Random.Shared.Next(300_000, 400_000);
        // GetValidaEmpleado returns 0 before the insert and 1 after it.
        Assert.Equal(0, (int)Ok("GetValidaEmpleado", new { EmpleadoId = id })[0]!);
        Ok("InsertEmpleados", Emp(id, 301, 301));
        Assert.Equal(1, (int)Ok("GetValidaEmpleado", new { EmpleadoId = id })[0]!);
        Falla("GetValidaEmpleado", null!); // sin datos: respuesta de error, no una excepción
        // Inserting the same id again is refused rather than duplicated.
        Assert.Contains("ya existe", Falla("InsertEmpleados", Emp(id, 301, 301)));
        // Moves the employee to position 302 and station 302. The lookups below must reflect these
        // new values.
        Ok("ModificarEmpleado", Emp(id, 302, 302));
        var e = Ok("GetEmpleado", id)[0]!;
        // The full name is built from name, paternal and maternal surnames, and the descriptions
        // come from the new position, station and company.
        Assert.Equal("Luis Ramos Soto|Jefe de estación 302|Estación 302 Norte|Combustibles 301 SA de CV|true",
            $"{e["EmpleadoNombreCompleto"]}|{e["PuestoDescripcion"]}|{e["Nombre"]}|{e["EmpresaNombre"]}|{e["EmpleadoEstatus"]}");
        Assert.Equal(id, (int)Ok("GetEmpleadoBuscar", id)[0]!["EmpleadoId"]!);
        Assert.Equal(302, (int)Fila(Ok("GetAltaEmpleados", new { IdPerfil = 1 }), "EmpleadoId", id)["PuestoId"]!);
        // Id 1 is not an employee, so both lookup and update are refused with the same message.
        Assert.Contains("No existe el empleado", Falla("GetEmpleado", 1));
        Assert.Contains("No existe el empleado", Falla("ModificarEmpleado", Emp(1, 301, 301)));
    }

    [Fact]
    public void ValidacionDeExistencia_RechazaMasQueLaExistencia()
    {
        // Buys 5 first, so there is stock to test against. The limit is then the total stock read
        // after the purchase.
        Comprar(302, 5);
        int hay = Existencia(302);
        // Asking for exactly the stock passes and echoes the article, while one more unit is
        // refused.
        Assert.Equal(302, (int)Ok("GetEmpleadoInventario", new { ArticuloId = 302, SolicitudDetalleArticuloCantidad = hay })[0]!["ArticuloId"]!);
        Assert.Contains("Existencia insuficiente", Falla("GetEmpleadoInventario", new { ArticuloId = 302, SolicitudDetalleArticuloCantidad = hay + 1 }));
        // The batch check does not fail as a whole. It returns one status per line, Exitoso plus
        // the current stock: true for stock, false for stock + 1.
        var gen = Ok("GetEmpleadoInventarioGene", new { movimientoDetalle = new[] {
            new { ArticuloId = 302, MovimientoDetalleArticuloCantidad = hay }, new { ArticuloId = 302, MovimientoDetalleArticuloCantidad = hay + 1 } } });
        Assert.Equal(new[] { $"true|{hay}", $"false|{hay}" }, gen.AsArray().Select(g => $"{g!["Exitoso"]}|{g["Existencia"]}"));
    }

    [Fact]
    public void TransitoYEntradas_SubenExistenciaYCancelarQuitaDePendientes()
    {
        // Stock before this test's purchase. Later checks are relative to it because other tests
        // also move stock.
        int inv = Inventario(303), antes = Existencia(303);
        int tr = Transito(inv, 303, 10);
        var fila = Fila(Ok("GetSelectInventario", null), "InventarioId", inv);
        // ">=" because other pending transits may already be counted in the same row.
        Assert.True((int)fila["InventarioTransito"]! >= 10);
        Ok("InventarioCantidadesEntrada", Entrada(tr, inv, 303, 6));           // entrada parcial: sigue pendiente
        Assert.Equal(antes + 6, Existencia(303));
        // The entry details of this transit show the 6 units received into warehouse 301.
        Assert.Equal("6|Entrada a almacén|Almacén 301 Central", string.Join("|", Lista("SelectInventarioCantidadesEntradaDetalle", new { InventarioDetalleTransitoId = tr })
            .Select(n => $"{n!["InventarioDetalleTransitoCantidad"]}|{n["TipoMovimientoDescripcion"]}|{n["AlmacenDescripcion"]}")));
        // After a partial entry, 6 of 10, the transit stays in the pending list.
        Assert.Contains(tr, Ids(Ok("SelectInventarioCantidadesTransitoDetalle", new { InventarioId = inv }), "InventarioDetalleTransitoId"));
        Ok("InventarioCantidadesEntrada", Entrada(tr, inv, 303, 4));           // completa: recibida
        Assert.Equal(antes + 10, Existencia(303));
        Assert.DoesNotContain(tr, Ids(Ok("SelectInventarioCantidadesTransitoDetalle", new { InventarioId = inv }), "InventarioDetalleTransitoId"));
        // Once the full 10 units are in, the transit is no longer pending, so any further entry is
        // refused.
        Assert.Contains("no está pendiente", Falla("InventarioCantidadesEntrada", Entrada(tr, inv, 303, 1)));
        var det = Lista("GetSelectInventarioDetalle", new { InventarioId = inv });
        // The detail log has an entry row (type 6) holding the running stock after the entries,
        // antes + 10.
        Assert.Contains(det, d => (int)d!["TipoMovimientoId"]! == 6 && (int)d["InventarioExistencia"]! == antes + 10);

        int otro = Transito(inv, 303, 7);
        var baja = new { InventarioDetalleTransitoId = otro, InventarioId = inv, ArticuloId = 303, InventarioDetalleTransitoFecha = Hoy, InventarioDetalleTransitoCantidad = 7 };
        // Cancelling a pending transit removes it from the pending list and leaves stock
        // unchanged. A second cancellation is refused.
        Ok("EliminarInventarioTransito", baja);
        Assert.DoesNotContain(otro, Ids(Ok("SelectInventarioCantidadesTransitoDetalle", new { InventarioId = inv }), "InventarioDetalleTransitoId"));
        Assert.Contains("no está pendiente", Falla("EliminarInventarioTransito", baja));
        Assert.Equal(antes + 10, Existencia(303));
    }

    [Fact]
    public void Flujo_SolicitudMovimientoAutorizacionYCancelacion()
    {
        // Guarantees at least 8 units; antes is read after the purchase.
        Comprar(301, 8);
        int emp = Empleado(), antes = Existencia(301);
        int sol = Solicitar(emp, (301, 3), (304, 1));
        // A new request starts pending in state 2.
        Assert.Equal(2, (int)Fila(Ok("GetSolicitudes", new { gasolinera = 301 }), "SolicitudId", sol)["EstadoSolicitudId"]!);
        Assert.Equal(new[] { "301|3|Pendiente", "304|1|Pendiente" }, Lista("GetRecepcionSolicitudDetalle", new { SolDetalleId = sol })
            .Select(d => $"{d!["ArticuloId"]}|{d["SolicitudDetalleArticuloCantidad"]}|{d["EstadoSolicitudDescripcion"]}"));
        // While the employee has an open request, this check fails with "tiene abierta". After
        // authorization it succeeds (see below).
        Assert.Contains("tiene abierta", Falla("GetEmpleadoOtraSolicitud", emp));

        int mov = Surtir(sol, emp, (301, 3), (304, 1));
        // Once filled by a movement, the request leaves the pending list.
        Assert.DoesNotContain(sol, Ids(Ok("GetSolicitudes", new { gasolinera = 301 }), "SolicitudId"));
        var lineas = Lista("GetRecepcionMovimientoDetalle", new { SolDetalleId = sol });
        Assert.Equal(new[] { $"{mov}|301|Preautorizada", $"{mov}|304|Preautorizada" }, lineas.Select(d => $"{d!["MovimientoId"]}|{d["ArticuloId"]}|{d["EstadoSolicitudDescripcion"]}"));
        var quitar = lineas[1]!;
        // Removing a line from the pre-authorized movement returns the line with state 7. Only the
        // 301 line is then left to authorize.
        Assert.Equal(7, (int)Ok("EliminarArticulos", new { MovimientoDetalleId = (int)quitar["MovimientoDetalleId"]!, MovimientoId = mov, SolicitudId = sol,
            ArticuloId = 304, MovimientoDetalleArticuloCantidad = 1, MovimientoDetalleFecha = Hoy })[0]!["EstadoSolicitudId"]!);

        var aut = Autorizar(mov, sol, emp, Hoy, Linea(sol, 301, 2, Hoy));     // autoriza 2 de los 3 solicitados
        Assert.True((bool)aut["exito"]!, (string?)aut["mensaje"]);
        // A successful authorization returns the movement id first.
        Assert.Equal(mov, (int)aut["respuesta"]![0]!);
        // Stock drops only by the 2 units authorized, not by the 3 requested.
        Assert.Equal(antes - 2, Existencia(301));
        Assert.Equal(new[] { "301|2|Autorizada" }, Lista("GetRecepcionMovimientoDetalle", new { SolDetalleId = sol })
            .Select(d => $"{d!["ArticuloId"]}|{d["MovimientoDetalleArticuloCantidad"]}|{d["EstadoSolicitudDescripcion"]}"));
        Assert.Equal(emp, (int)Ok("GetEmpleadoOtraSolicitud", emp)[0]!["EmpleadoId"]!);
        // An authorized movement cannot be cancelled this way; CancelarSolicitudAutor must be
        // used.
        Assert.Contains("ya está autorizada", Falla("CancelarSolicitudMovimiento", new { SolDetalleId = sol }));

        Ok("CancelarSolicitudAutor", new { SolDetalleId = sol });              // lo entregado regresa a la existencia
        Assert.Equal(antes, Existencia(301));
        // Cancelling after authorization marks the line Cancelada, and the 2 units are back in
        // stock.
        Assert.Equal("Cancelada", (string)Lista("GetRecepcionMovimientoDetalle", new { SolDetalleId = sol })[0]!["EstadoSolicitudDescripcion"]!);

        // autorizar más que la existencia se rechaza y no descuenta nada; se puede reintentar cuando la existencia alcance
        int sol2 = Solicitar(emp, (301, antes + 1)), mov2 = Surtir(sol2, emp, (301, antes + 1));
        // antes + 1 is one more than the whole stock, so authorization is refused.
        var sin = Autorizar(mov2, sol2, emp, Hoy, Linea(sol2, 301, antes + 1, Hoy));
        Assert.Contains("Existencia insuficiente", (string)sin["mensaje"]!);
        // The refused authorization took nothing from stock.
        Assert.Equal(antes, Existencia(301));
        Comprar(301, 1);
        // After buying 1 more unit, the same authorization is retried and succeeds. It takes the
        // whole stock, leaving 0.
        Assert.True((bool)Autorizar(mov2, sol2, emp, Hoy, Linea(sol2, 301, antes + 1, Hoy))["exito"]!);
        Assert.Equal(0, Existencia(301));
    }

    [Fact]
    public void Cancelaciones_SolicitudCanceladaYaNoEstaPendiente()
    {
        int emp = Empleado();
        int sol = Solicitar(emp, (305, 1));
        // Cancelling a pending request removes it from the pending list and marks its lines
        // Cancelada.
        Ok("CancelarSolicitud", new { SolDetalleId = sol });
        Assert.DoesNotContain(sol, Ids(Ok("GetSolicitudes", new { gasolinera = 301 }), "SolicitudId"));
        Assert.Equal("Cancelada", (string)Lista("GetRecepcionSolicitudDetalle", new { SolDetalleId = sol })[0]!["EstadoSolicitudDescripcion"]!);
        // A cancelled request is no longer pending, so cancelling again is refused.
        Assert.Contains("no está pendiente", Falla("CancelarSolicitud", new { SolDetalleId = sol }));
        // So is filling it with a movement, even one with no lines.
        Assert.Contains("no está pendiente", Falla("InsertMovimiento", new { Movimiento = new { MovimientoFecha = Hoy, SolicitudId = sol, EmpleadoId = emp,
            EstadoSolicitudId = 3, MovimientoObservaciones = "" }, MovimientoDetalle = Array.Empty<object>() }));

        int sol2 = Solicitar(emp, (305, 1));
        Surtir(sol2, emp, (305, 1));
        // A filled but not yet authorized request is cancelled through its movement.
        Ok("CancelarSolicitudMovimiento", new { SolDetalleId = sol2 });
        Assert.Equal("Cancelada", (string)Lista("GetRecepcionMovimientoDetalle", new { SolDetalleId = sol2 })[0]!["EstadoSolicitudDescripcion"]!);
        // CancelarSolicitudAutor applies only to authorized movements, so it refuses this one.
        Assert.Contains("no tiene un movimiento autorizado", Falla("CancelarSolicitudAutor", new { SolDetalleId = sol2 }));
    }

    [Fact]
    public void CambiosProgramados_DelPeriodoYCompraNecesaria()
    {
        Comprar(306, 2);
        // A random future year and month keep the period queries clear of other runs.
        int emp = Empleado(), anio = Random.Shared.Next(2040, 2090), mes = Random.Shared.Next(1, 13);
        // Delivered on day 10 of that month, so the scheduled change falls on day 10 of the same
        // month a year later.
        var (sol, mov) = Entregar(emp, $"{anio}-{mes:00}-10", (306, 2));
        // Querying the period one year after delivery finds the movement with one change due on
        // that date at station 301.
        var c = Fila(Ok("GetSelectCambios", new { Ejercicio = anio + 1, Periodo = mes, gasolinera = 301 }), "MovimientoId", mov);
        Assert.Equal($"{emp}|1|{anio + 1}-{mes:00}-10|Estación 301 Centro", $"{c["EmpleadoId"]}|{c["Cambios"]}|{c["MovimientoFechaCambio"]}|{c["Nombre"]}");
        // The station filter excludes the movement from station 302's list, since the employee
        // belongs to 301.
        Assert.DoesNotContain(mov, Ids(Ok("GetSelectCambios", new { Ejercicio = anio + 1, Periodo = mes, gasolinera = 302 }), "MovimientoId"));
        var l = Lista("SelectRecepcionCambioDetalle", new { Ejercicio = anio + 1, Periodo = mes }).Single(f => (int)f!["MovimientoId"]! == mov)!;
        // Only the first 10 characters of the authorized date, the date part, are compared.
        Assert.Equal($"{sol}|306|2|{anio}-{mes:00}-10", $"{l["SolicitudId"]}|{l["ArticuloId"]}|{l["MovimientoDetalleArticuloCantidad"]}|{((string)l["MovimientoFechaAutorizada"]!)[..10]}");
        var compra = Fila(Ok("GetSelectCompraMes", new { Ejercicio = anio + 1, Periodo = mes }), "ArticuloId", 306);
        // StockCambio comes back as text. ">=" allows for other movements due in the same period.
        Assert.True(int.Parse((string)compra["StockCambio"]!) >= 2);
        // Maximum 50 and minimum 10 are the seeded values of the inventory row.
        Assert.Equal("50|10", $"{compra["InventarioMaximo"]}|{compra["InventarioMinimo"]}");
    }

    [Fact]
    public void CambioAnticipado_CreaSolicitudLigadaALaOriginal()
    {
        Comprar(301, 1);
        int emp = Empleado();
        // Delivered today, so the change date is one year from today.
        var (sol, mov) = Entregar(emp, Hoy, (301, 1));
        var cand = Fila(Ok("GetSelectEntregaAnti", new { EmpleadoId = emp }), "MovimientoId", mov);
        string fecha = (string)cand["MovimientoFechaCambio"]!;
        Assert.Equal(DateTime.Today.AddYears(1).ToString("yyyy-MM-dd"), fecha);
        // Validation echoes the employee, movement and change date when they match an authorized
        // delivery.
        var v = Ok("GetEmpleadoBuscarAnticipada", new { EmpleadoId = emp, MovimientoId = mov, MovimientoFechaCambio = fecha })[0]!;
        Assert.Equal($"{emp}|{mov}|{fecha}", $"{v["EmpleadoId"]}|{v["MovimientoId"]}|{v["MovimientoFechaCambio"]}");
        // The same movement under a different employee id is refused.
        Assert.Contains("no es una entrega autorizada", Falla("GetEmpleadoBuscarAnticipada", new { EmpleadoId = emp + 1, MovimientoId = mov, MovimientoFechaCambio = fecha }));
        var linea = Lista("SelectRecepcionCambioDetalleAnti", new { EmpleadoId = emp, MovimientoId = mov }).Single()!;
        Assert.Equal("301|1|Autorizada", $"{linea["ArticuloId"]}|{linea["MovimientoDetalleArticuloCantidad"]}|{linea["EstadoSolicitudDescripcion"]}");

        // Raw Post so a refusal reports its message. The line is type 3 in state 6, linked to the
        // original request through SolicitudId.
        var nueva = Api.Post("Inventario/InsertCambioMovimiento", new {
            movimiento = new { MovimientoFecha = Hoy, EmpleadoId = emp, MovimientoObservaciones = "Cambio anticipado", SolicitudId = sol },
            movimientoDetalle = new[] { new { ArticuloId = 301, MovimientoDetalleArticuloDescr = "Talla L", MovimientoDetalleArticuloCantidad = 1, TipoMovimientoId = 3,
                MovimientoDetalleArticuloTipoDescr = "Cambio anticipado", MovimientoDetalleFecha = Hoy, MovimientoDetalleObservaciones = "Desgaste", EstadoSolicitudId = 6 } } });
        Assert.True((bool)nueva["exito"]!, (string?)nueva["mensaje"]);
        // The first value in respuesta is the id of the new request created for the change.
        int cambio = (int)nueva["respuesta"]![0]!;
        var pendiente = Fila(Ok("GetSolicitudes", new { gasolinera = 301 }), "SolicitudId", cambio);
        // The new request shows as pending in state 6 ("Cambio") with the new size and type 3.
        Assert.Equal("6|Cambio", $"{pendiente["EstadoSolicitudId"]}|{pendiente["EstadoSolicitudDescripcion"]}");
        Assert.Equal("Talla L|3", string.Join(",", Lista("GetRecepcionSolicitudDetalle", new { SolDetalleId = cambio }).Select(d => $"{d!["SolicitudDetalleArticuloDescr"]}|{d["TipoMovimientoId"]}")));
        // After the change is requested, the original delivery is no longer offered for an early
        // change.
        Assert.DoesNotContain(mov, Ids(Ok("GetSelectEntregaAnti", new { EmpleadoId = emp }), "MovimientoId")); // reemplazada por el cambio ligado
    }

    [Fact]
    public void UniformesDelEmpleado_AltaCambioYBaja()
    {
        int emp = Empleado();
        // One uniform line for the employee. Id 0 is used for a new record, and the id read back
        // is used to change it.
        object Uni(int id, int cant, string fecha) => new { uniforme = new[] { new { EmpleadoId = emp, EmpresaId = 301, CentroCostosId = 301, AreaId = 301, ArticuloId = 304,
            EmpleadoUniformesDetalleCantidad = cant, EmpleadoUniformesDetalleFecha = fecha, ArticuloDescripcion = "Chamarra talla M", TipoMovimientoId = 1,
            EmpleadoUniformesDetalleArticuloTipoDescr = "Entrega", EstadoSolicitudId = 1, EmpleadoUniformesDetalleId = id } } };
        // The new record is found by listing the employee's uniforms, which must hold exactly one.
        Ok("InsertNuevoMovimientos", Uni(0, 1, "2024-01-10"));
        var u = Lista("SelectEmpleadoCambioUniforme", new { EmpleadoId = emp }).Single()!;
        int id = (int)u["EmpleadoUniformesDetalleId"]!;
        Assert.Equal("1|Chamarra 304|Chamarra talla M|Operación 301|Centro de costos 301",
            $"{u["EmpleadoUniformesDetalleCantidad"]}|{u["ArticuloDescripcion"]}|{u["EmpleadoUniformesDetalleArticuloDescr"]}|{u["Area"]}|{u["CentroCostos"]}");
        // A change with the existing id updates the same record: same id, quantity 2 and the new
        // date.
        Ok("InsertCambioMovimientos", Uni(id, 2, "2025-01-10"));
        u = Lista("SelectEmpleadoCambioUniforme", new { EmpleadoId = emp }).Single()!;
        Assert.Equal($"{id}|2|2025-01-10", $"{u["EmpleadoUniformesDetalleId"]}|{u["EmpleadoUniformesDetalleCantidad"]}|{((string)u["EmpleadoUniformesDetalleFecha"]!)[..10]}");
        // The removal returns the record in state 9 with its last date, and the employee's list is
        // then empty.
        var baja = Ok("EliminarUniformes", new { EmpleadoUniformesDetalleId = id })[0]!;
        Assert.Equal("9|2025-01-10", $"{baja["EstadoSolicitudId"]}|{baja["EmpleadoUniformesDetalleFecha"]}");
        Assert.Empty(Lista("SelectEmpleadoCambioUniforme", new { EmpleadoId = emp }));
    }

    [Fact]
    public void Devolucion_RegresaLaCantidadALaExistencia()
    {
        // Buys 3 so that the 2 + 1 delivery is covered.
        Comprar(305, 3);
        int emp = Empleado();
        // Two lines of the same article, 2 units and 1 unit, delivered in one movement.
        var (sol, mov) = Entregar(emp, Hoy, (305, 2), (305, 1));
        // Stock after the delivery; returns are measured against it.
        int antes = Existencia(305);
        // The delivery is the employee's only returnable movement.
        Assert.Equal(new[] { mov }, Ids(Ok("GetEmpleadoDevolucion", new { EmpleadoId = emp, gasolinera = 301 }), "MovimientoId"));
        var lineas = Lista("SelectRecepcionDevolucion", new { EmpleadoId = emp, MovimientoId = mov });
        Assert.Equal(new[] { 2, 1 }, Ids(lineas, "MovimientoDetalleArticuloCantidad"));
        // Builds a return (type 4) of one delivered line with its full quantity.
        object Dev(JsonNode l, string obs) => new { MovimientoDetalleId = (int)l["MovimientoDetalleId"]!, MovimientoId = mov, SolicitudId = sol, ArticuloId = 305,
            MovimientoDetalleArticuloCantidad = (int)l["MovimientoDetalleArticuloCantidad"]!, TipoMovimientoId = 4, MovimientoDetalleFecha = Hoy, MovimientoDetalleObservaciones = obs };
        // A good-condition return puts the line in state 10 and adds its 2 units back to stock.
        Assert.Equal(10, (int)Ok("DevolucionArticulos", Dev(lineas[0]!, "Buen estado"))[0]!["EstadoSolicitudId"]!);
        Assert.Equal(antes + 2, Existencia(305));
        Assert.Equal(9, (int)Ok("DevolucionArticulosdb", Dev(lineas[1]!, "Rota"))[0]!["EstadoSolicitudId"]!);  // dada de baja: no regresa a la existencia
        Assert.Equal(antes + 2, Existencia(305));
        // A line already returned is no longer in delivered state, so returning it again is
        // refused.
        Assert.Contains("no está entregada", Falla("DevolucionArticulos", Dev(lineas[0]!, "")));
        // InsertDevolucionArticulos records a return movement. Afterwards the employee has no
        // returnable movement left.
        Ok("InsertDevolucionArticulos", new { Movimiento = new { MovimientoFecha = Hoy, SolicitudId = sol, EmpleadoId = emp }, MovimientoDetalle = new[] { Dev(lineas[0]!, "Devuelta") } });
        Assert.Empty(Lista("GetEmpleadoDevolucion", new { EmpleadoId = emp, gasolinera = 301 }));

        // Report rows for this employee: quantity, state, remark and average cost.
        var rep = Lista("GetListMovimientoEmpleado", null).Where(r => (int)r!["EmpleadoId"]! == emp)
            .Select(r => $"{r!["MovimientoDetalleArticuloCantidad"]}|{r["EstadoSolicitudDescripcion"]}|{r["MovimientoDetalleObservaciones"]}|{r["ArticuloCostoProm"]}");
        // Three rows: the line returned in good condition, the written-off line as Cancelada, and
        // the line of the return movement.
        Assert.Equal(new[] { "2|Devuelta|Buen estado|700.00", "1|Cancelada|Rota|700.00", "2|Devolución|Devuelta|700.00" }, rep);
    }

    [Fact]
    public void EntregaMes_SoloEntregasDentroDelRango()
    {
        Comprar(304, 3);
        // The employee belongs to station 302, and a random year isolates the date range.
        int emp = Empleado(302), anio = Random.Shared.Next(2040, 2090);
        int sol = Solicitar(emp, (304, 1), (304, 2)), mov = Surtir(sol, emp, (304, 1), (304, 2));
        // One line is authorized on the last day of the range and the other on the day after it.
        Assert.True((bool)Autorizar(mov, sol, emp, $"{anio}-03-31", Linea(sol, 304, 1, $"{anio}-03-31"), Linea(sol, 304, 2, $"{anio}-04-01"))["exito"]!);
        var rango = Lista("GetEntregaMes", new { FechaInicial = $"{anio}-03-01", FechaFinal = $"{anio}-03-31", Gasolinera = 302 }).Where(r => (int)r!["EmpleadoId"]! == emp);
        // Only the line dated inside the range appears, with 1 unit. The range includes its last
        // day.
        Assert.Equal(new[] { $"{sol}|1|Estación 302 Norte|302" }, rango.Select(r => $"{r!["SolicitudId"]}|{r["MovimientoDetalleArticuloCantidad"]}|{r["Nombre"]}|{r["gasolinera"]}"));
        // Filtering by station 301 excludes this employee entirely.
        Assert.DoesNotContain(emp, Ids(Ok("GetEntregaMes", new { FechaInicial = $"{anio}-03-01", FechaFinal = $"{anio}-03-31", Gasolinera = 301 }), "EmpleadoId"));
    }
}
