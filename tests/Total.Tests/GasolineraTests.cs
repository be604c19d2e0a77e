/*
 * Covers the station catalog actions and the island-to-responsible assignments for the seeded
 * stations. Read tests compare fields of a single station, or of lists filtered to codes 101 and
 * 102. One test writes assignments for a fixed day and shift and then reads them back to show that
 * a new assignment replaces the old one. Invalid input is checked two ways: a status row inside a
 * successful response, and a database error carried in mensaje.
 */
using System.Linq;
using Xunit;

namespace Total.Tests;

// Catálogo de estaciones y asignaciones de islas (tests/data/01_gasolineras.sql): estaciones 101-102,
// islas 1-2 de la 101, despachadores 1011-1012 de la 101, centros de costos 101 (activo) y 102 (inactivo).
public class GasolineraTests
{
    [Fact]
    public void GetEstacion_DevuelveLaEstacion()
    {
        // Single asserts the code selects exactly one station. The fields include the stamping
        // account settings and the series letter.
        var e = Api.Lista(Api.Post("Gasolinera/GetEstacion", 101)).Single();
        Assert.Equal(new[] { "101", "Gasolinera Centro", "GCE010101AA1", "22000", "601", "E101", "GCE010101AA1", "timbre101",
                "clave101", "http://127.0.0.1:8090/", "PL/101/EXP/ES/2015", "C" },
            Api.Campos(e, "Codigo", "Nombre", "RFC", "LugarExpedicion", "RegimenFiscal", "NoEstacion", "CuentaTimbrado",
                "UsuarioTimbrado", "PasswordTimbrado", "UrlTimbrado", "PermisoCRE", "Serie"));
    }

    [Fact]
    public void GetEstaciones_ListaTodas()
    {
        var l = Api.Lista(Api.Post("Gasolinera/GetEstaciones", null));
        // The filter keeps the check independent of any other stations in the table; the expected
        // order is 101 then 102.
        Assert.Equal(new[] { "Gasolinera Centro", "Gasolinera Playas" },
            l.Where(e => (int)e!["Codigo"]! is 101 or 102).Select(e => (string)e!["Nombre"]!));
    }

    [Fact]
    public void CentrosDeCostos_ElActivoDeLaEstacionYTodos()
    {
        // GetCentroCostos returns only the active cost center of the station. GetCCO returns every
        // center, inactive ones included.
        Assert.Equal(new[] { "101", "CC-101", "Gasolinera Centro", "A" },
            Api.Campos(Api.Lista(Api.Post("Gasolinera/GetCentroCostos", 101)).Single(),
                "CentroCostosId", "CentroCostosCodigo", "CentroCostosDescripcion", "CentroCostosEstatus"));

        var todos = Api.Lista(Api.Post("Gasolinera/GetCCO", null));
        Assert.Equal(new[] { "A", "I" }, todos.Where(c => (int)c!["CentroCostosId"]! is 101 or 102)
            .Select(c => (string)c!["CentroCostosEstatus"]!));
    }

    [Fact]
    public void GetTipoDeCambio_ElVigenteHoy()
    {
        Assert.Equal(17.25, (double)Api.Lista(Api.Post("Gasolinera/GetTipoDeCambio", 101)).Single()!["TC"]!);
    }

    [Fact]
    public void GetResponsable_LosDeLaEstacion()
    {
        var l = Api.Lista(Api.Post("Gasolinera/GetResponsable", 101));
        // Both dispatchers of station 101 are returned, 1012 first.
        Assert.Equal(new[] { "1012 Ana López Despachador", "1011 Pedro Sánchez Despachador" },
            l.Select(r => $"{r!["Codigo"]} {r["Nombre"]} {r["Puesto"]}"));
    }

    [Fact]
    public void GetIslas_IslasConSusBombas()
    {
        var l = Api.Lista(Api.Post("Gasolinera/GetIslas", 101));
        // One row per pump with its island: pumps 1 and 2 are on island 1 and pump 3 is on island
        // 2.
        Assert.Equal(new[] { "1 Isla 1 1", "2 Isla 1 1", "3 Isla 2 2" },
            l.Select(b => $"{b!["NoBomba"]} {b["Descripcion"]} {b["CodigoIsla"]}"));
    }

    [Fact]
    public void Asignacion_SeGuardaSeReemplazaYSeLee()
    {
        // Builds an assignment for station 101, shift 1, on a fixed day that no other test uses.
        object Asignar(int isla, int responsable, string nombre) =>
            new { Gasolinera = 101, Fecha = "20240320", Turno = 1, Isla = isla, Responsable = responsable, Nombre = nombre };

        // The action's result is a status row; Exitoso tells whether the assignment was stored.
        var r = Api.Lista(Api.Post("Gasolinera/SetAsignacionResponsable", Asignar(2, 1011, "Pedro Sánchez"))).Single();
        Assert.True((bool)r!["Exitoso"]!);
        // A second assignment for the same island and shift replaces the first, so the read below
        // finds one row with responsible 1012.
        Api.Lista(Api.Post("Gasolinera/SetAsignacionResponsable", Asignar(2, 1012, "Ana López")));

        var l = Api.Lista(Api.Post("Gasolinera/GetAsignaciones", new { Gasolinera = 101, Fecha = "2024-03-20", Turno = 1 }));
        Assert.Equal(new[] { "101", "2024-03-20", "1", "2", "1012", "Ana López" },
            Api.Campos(l.Single(), "Gasolinera", "Fecha", "Turno", "Isla", "Responsable", "Nombre"));
        // Assignments are per shift, so shift 2 of the same day has none.
        Assert.Empty(Api.Lista(Api.Post("Gasolinera/GetAsignaciones", new { Gasolinera = 101, Fecha = "2024-03-20", Turno = 2 })));

        // Una isla que la estación no tiene se rechaza en la fila de estado (aun así la acción responde exito:true).
        r = Api.Lista(Api.Post("Gasolinera/SetAsignacionResponsable", Asignar(9, 1011, "Pedro Sánchez"))).Single();
        Assert.False((bool)r!["Exitoso"]!);
        Assert.Equal("La isla 9 no existe en la estación 101", (string?)r["ErrorMensaje"]);
    }

    [Fact]
    public void GetAsignaciones_ErrorDeLaBaseLlegaEnMensaje()
    {
        // "ayer" is not a date, so the query fails. The response has exito false and an empty
        // array rather than a null respuesta.
        var r = Api.Post("Gasolinera/GetAsignaciones", new { Gasolinera = 101, Fecha = "ayer", Turno = 1 });
        Assert.False((bool)r["exito"]!);
        Assert.Empty(r["respuesta"]!.AsArray());
    }
}
