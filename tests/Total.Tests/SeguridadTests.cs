/*
 * Exercises the security API end to end through the shared Api helper. Catalogo builds a fresh
 * menu catalog of one module, one submodule and one view, and each id feeds the next call.
 * NuevoPerfil creates a profile whose permission rows point at that catalog. The user test ties a
 * new user to such a profile, then walks through login, password change, deactivation and station
 * assignment in an order where each step depends on the one before. Success paths go through Ok,
 * while rejections use Api.Post so the exito and mensaje fields can be read.
 */
using System;
using System.Linq;
using System.Text.Json.Nodes;
using Xunit;

namespace Total.Tests;

// Seguridad y usuarios: catálogo del menú, perfiles con permisos, usuarios, inicio de sesión, estaciones por usuario
// (tests/data/04_seguridad.sql: estaciones 401 y 402). Los nombres llevan un sufijo por corrida para poder repetir las pruebas.
public class SeguridadTests
{
    /// <summary>
    /// The "N" format yields 32 hex digits without hyphens, so this keeps the first 8 hex
    /// characters.
    /// </summary>
    static readonly string Sufijo = Guid.NewGuid().ToString("N")[..8];

    /// <summary>
    /// Takes only the first element of what Api.Ok returns; callers then index it or cast it to the
    /// id, object or bool they expect.
    /// </summary>
    static JsonNode Ok(string ruta, object? datos) => Api.Ok(ruta, datos)[0]!;

    // Un módulo con un submódulo y una vista dentro de él: (idModulo, idSubModulo, idVista).
    static (int, int, int) Catalogo()
    {
        // Id = 0 asks for a new record; the new id comes back under a per-entity key such as
        // IdModulo, IdSubModulo or IdVista.
        int m = (int)Ok("Seguridad/SetModulo", new { Id = 0, Nombre = "Mod " + Sufijo })["IdModulo"]!;
        int s = (int)Ok("Seguridad/SetSubModulo", new { Id = 0, Nombre = "Sub " + Sufijo, IdModulo = m, RouteURL = "/sub" })["IdSubModulo"]!;
        int v = (int)Ok("Seguridad/SetVista", new { Id = 0, Nombre = "Vista " + Sufijo, IdModulo = m, IdSubModulo = s, RouteURL = "/sub/vista" })["IdVista"]!;
        return (m, s, v);
    }

    /// <summary>
    /// The camelCase member names match the keys Marcas reads back. Level 1 rows leave submodule
    /// and view null, level 2 sets only the submodule, and level 3 sets both.
    /// </summary>
    static object Permiso(int m, int? s, int? v, bool marcado, int nivel) =>
        new { idModulo = m, idSubModulo = s, idVista = v, isChecked = marcado, nivel };

    /// <summary>
    /// Because permissions is a params array, a profile can be created with none, as the user test
    /// does. AdminUser is always sent as true.
    /// </summary>
    static int NuevoPerfil(string nombre, bool multiples, params object[] permisos) =>
        (int)Ok("Seguridad/SetPerfil", new { Id = 0, Nombre = nombre, AdminUser = true, PermiteConsultarMultiplesEstaciones = multiples,
            Permisos = permisos })["IdPerfil"]!;

    // "nivel:idSubModulo:idVista:isChecked" de las filas del módulo m.
    static string[] Marcas(JsonNode permisos, int m) => permisos.AsArray().Where(p => (int)p!["idModulo"]! == m)
        .Select(p => $"{p!["nivel"]}:{p["idSubModulo"]}:{p["idVista"]}:{p["isChecked"]}").ToArray();

    [Fact]
    public void Catalogo_ModulosSubmodulosYVistas()
    {
        var (m, s, v) = Catalogo();
        // Passing the existing id renames the module, so every later read must show "Modulo", not
        // "Mod".
        Ok("Seguridad/SetModulo", new { Id = m, Nombre = "Modulo " + Sufijo });
        Assert.Equal("Modulo " + Sufijo, (string)Ok("Seguridad/GetModulos", new { IdPerfil = 1, IdModulo = m })[0]!["Nombre"]!);
        // Single fails unless the fresh module has exactly one submodule.
        var sub = Ok("Seguridad/GetSubModulos", new { IdPerfil = 1, IdModulo = m }).AsArray().Single()!;
        Assert.Equal((s, "/sub"), ((int)sub["Id"]!, (string)sub["RouteURL"]!));
        var vista = Ok("Seguridad/GetVistas", new { IdPerfil = 1, IdVista = v })[0]!;
        // The view query returns the names of its submodule and module, so the rename above must
        // show up here as well.
        Assert.Equal(new[] { "Vista " + Sufijo, "Sub " + Sufijo, "Modulo " + Sufijo, "/sub/vista" },
            new[] { "Nombre", "SubModulo", "Modulo", "RouteURL" }.Select(c => (string)vista[c]!));

        // A module id that does not exist is rejected with exito false, and the message includes
        // that id.
        var r = Api.Post("Seguridad/SetSubModulo", new { Id = 0, Nombre = "X", IdModulo = -1, RouteURL = "/x" });
        Assert.Equal((false, "No existe el módulo -1"), ((bool)r["exito"]!, (string)r["mensaje"]!));
    }

    [Fact]
    public void Perfil_PermisosGuardadosVuelvenMarcados()
    {
        var (m, s, v) = Catalogo();
        // The module row and the view row are checked, while the submodule row between them is
        // not.
        int p = NuevoPerfil("Perfil " + Sufijo, true, Permiso(m, null, null, true, 1), Permiso(m, s, null, false, 2), Permiso(m, s, v, true, 3));

        var pp = Ok("Seguridad/GetPerfilPermisos", new { IdPerfil = p });
        // Only the multiple-stations flag was sent, so the single-station flag reads back as
        // false.
        Assert.Equal(("Perfil " + Sufijo, true, true, false), ((string)pp["Nombre"]!, (bool)pp["AdminUser"]!,
            (bool)pp["PermiteConsultarMultiplesEstaciones"]!, (bool)pp["PermiteConsultarUnaEstacion"]!));
        // Marcas prints null ids as empty text, so "1:::true" is the module row with no submodule
        // or view.
        Assert.Equal(new[] { "1:::true", $"2:{s}::false", $"3:{s}:{v}:true" }, Marcas(pp["Permisos"]!, m));
        // el menú de navegación solo trae lo otorgado; un perfil nuevo empieza sin nada marcado
        Assert.Equal(new[] { "1:::true", $"3:{s}:{v}:true" }, Marcas(Ok("Seguridad/GetMenuPermisos", new { IdPerfil = p }), m));
        // A request for a new profile returns the catalog template with every row of module m
        // unchecked.
        Assert.All(Marcas(Ok("Seguridad/GetPerfilPermisos", new { NuevoPerfil = true })["Permisos"]!, m), x => Assert.EndsWith(":false", x));

        // edición: se reemplazan banderas y permisos
        Assert.True((bool)Ok("Seguridad/SetPerfilPermisos", new { Id = p, Nombre = "Perfil " + Sufijo, PermiteConsultarUnaEstacion = true,
            Permisos = new[] { Permiso(m, s, null, true, 2) } }));
        // The edit sent PermiteConsultarUnaEstacion but left out the multiple flag, and that flag
        // now reads false, so omitted flags do not keep their old values.
        pp = Ok("Seguridad/GetPerfilPermisos", new { IdPerfil = p });
        Assert.Equal((false, true), ((bool)pp["PermiteConsultarMultiplesEstaciones"]!, (bool)pp["PermiteConsultarUnaEstacion"]!));
        // Rows left out of the edit are still listed but come back false, because the saved set is
        // replaced rather than merged.
        Assert.Equal(new[] { "1:::false", $"2:{s}::true", $"3:{s}:{v}:false" }, Marcas(pp["Permisos"]!, m));

        var perfil = Ok("Usuario/GetPerfiles", new { IdPerfil = p }).AsArray().Single()!;
        Assert.Equal(("Perfil " + Sufijo, true), ((string)perfil["Nombre"]!, (bool)perfil["PermiteConsultarUnaEstacion"]!));
        // An unknown profile id is rejected with a message that includes the id.
        var r = Api.Post("Seguridad/SetPerfilPermisos", new { Id = -1, Nombre = "X", Permisos = new object[0] });
        Assert.Equal((false, "No existe el perfil -1"), ((bool)r["exito"]!, (string)r["mensaje"]!));
    }

    [Fact]
    public void Usuario_AltaLoginPasswordYEstaciones()
    {
        // The profile has no permissions and does not allow multiple stations.
        int p = NuevoPerfil("Cajero " + Sufijo, false);
        string nombre = "u" + Sufijo;
        int id = (int)Ok("Usuario/SetUsuario", new { Id = 0, Usuario = nombre, Nombre = "Ana " + Sufijo, PasswordText = "clave1", Estatus = true, IdPerfil = p })["Id"]!;
        // A second user with the same login name is rejected, and the message names it.
        var r = Api.Post("Usuario/SetUsuario", new { Id = 0, Usuario = nombre, Nombre = "Otra", PasswordText = "x", Estatus = true, IdPerfil = p });
        Assert.Equal((false, $"El usuario {nombre} ya existe"), ((bool)r["exito"]!, (string)r["mensaje"]!));

        // inicio de sesión: la contraseña nunca se devuelve; una incorrecta se rechaza
        var u = Ok("Seguridad/Login", new { Usuario = nombre, Password = "clave1" });
        // Login returns the user's id together with the profile description.
        Assert.Equal((id, "Cajero " + Sufijo), ((int)u["Id"]!, (string)u["PerfilDesc"]!));
        Assert.Null(u["Password"]);
        Assert.Null(u["PasswordText"]);
        // Reads only mensaje, so wrong passwords, old passwords and inactive users can all be
        // compared against the same text.
        static string Rechazo(string usr, string pwd) => (string)Api.Post("Seguridad/Login", new { Usuario = usr, Password = pwd })["mensaje"]!;
        Assert.Equal("El usuario o contraseña son incorrectos", Rechazo(nombre, "mala"));

        // el cambio de contraseña pide la actual de esa misma cuenta
        Assert.False((bool)Api.Post("Seguridad/CambiarPassword", new { Id = id, Usuario = nombre, PasswordActual = "mala", Password = "clave2" })["exito"]!);
        // The failed change above left clave1 valid.
        Ok("Seguridad/Login", new { Usuario = nombre, Password = "clave1" });
        Assert.True((bool)Ok("Seguridad/CambiarPassword", new { Id = id, Usuario = nombre, PasswordActual = "clave1", Password = "clave2" }));
        // Once the change succeeds, the old password gets the same rejection as a wrong one.
        Assert.Equal("El usuario o contraseña son incorrectos", Rechazo(nombre, "clave1"));
        Ok("Seguridad/Login", new { Usuario = nombre, Password = "clave2" });

        Assert.Equal("Ana " + Sufijo, (string)Ok("Usuario/GetUsuario", new { Id = id })["Nombre"]!);
        // Filtering by the run suffix must return exactly this one login name.
        Assert.Equal(new[] { nombre }, Ok("Usuario/GetUsuarios", new { IdUsuarioLogeado = id, Nombre = Sufijo }).AsArray().Select(x => (string)x!["Usuario"]!));
        // un usuario inactivo no puede iniciar sesión
        Ok("Usuario/SetUsuario", new { Id = id, Usuario = nombre, Nombre = "Ana", Estatus = false, IdPerfil = p });
        // Even the correct password gets the generic rejection once Estatus is false.
        Assert.Equal("El usuario o contraseña son incorrectos", Rechazo(nombre, "clave2"));

        // The request body is the bare user id, and with no stations assigned yet the call reports
        // an error message.
        Assert.Equal("No se encontraron estaciones asignadas al usuario", (string)Api.Post("Usuario/GetUsuarioEstacion", id)["mensaje"]!);
        Ok("Usuario/SetUsuarioEstacion", new { IdUsuario = id, Gasolineras = new[] { new { Codigo = 401 }, new { Codigo = 402 } } });
        var est = Api.Post("Usuario/GetUsuarioEstacion", id)["respuesta"]!.AsArray();
        // Stations come back in code order, each with the name it has in the seed data.
        Assert.Equal(new[] { "401 Estacion Seguridad 401", "402 Estacion Seguridad 402" }, est.Select(e => $"{e!["IdEstacion"]} {e["Estacion"]}"));
    }
}
