using System;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Json;
using System.Text.Json;
using System.Text.Json.Nodes;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Total.Tests;

// Cliente HTTP del programa en marcha (nginx en 127.0.0.1:8080) y acceso a PostgreSQL para los datos que solo escriben sistemas externos.
public static class Api
{
    public static readonly HttpClient Http = new() { BaseAddress = new Uri("http://127.0.0.1:8080/") };

    public static JsonNode Post(string ruta, object? datos)
    {
        // New default options keep the property names as declared (Datos, Id, Gasolinera...),
        // while PostAsJsonAsync without options would camel-case them. Every payload travels as
        // {"Datos": ...}, and null is sent as "Datos": null.
        var r = Http.PostAsJsonAsync("api/" + ruta, new { Datos = datos }, new JsonSerializerOptions()).Result;
        // The HTTP status is never checked, only the body. A body that is not JSON makes the test
        // throw instead of failing an assertion.
        return JsonNode.Parse(r.Content.ReadAsStringAsync().Result)!;
    }

    // "respuesta" de una acción que debe salir bien; si no, la prueba falla con la ruta y el mensaje del programa.
    public static JsonNode Ok(string ruta, object? datos)
    {
        var r = Post(ruta, datos);
        Assert.True((bool)r["exito"]!, ruta + ": " + (string?)r["mensaje"]);
        return r["respuesta"]!;
    }

    // La lista de una respuesta que debe salir bien; si no, la prueba falla con el mensaje del programa.
    public static JsonArray Lista(JsonNode r)
    {
        Assert.True((bool)r["exito"]!, (string?)r["mensaje"]);
        return r["respuesta"]!.AsArray();
    }

    // Números como texto invariante sin el ".0" de Json.NET (4500.0 -> "4500").
    public static string? T(JsonNode? v) => v is JsonValue j && j.GetValueKind() == JsonValueKind.Number
        ? j.GetValue<double>().ToString(CultureInfo.InvariantCulture) : v?.ToString();

    /// <summary>
    /// A field missing from n yields null in its slot. n itself must not be null.
    /// </summary>
    public static string?[] Campos(JsonNode? n, params string[] nombres) => nombres.Select(x => T(n![x])).ToArray();

    // Cada fila de la lista como "campo|campo|...", con los números como en T.
    public static string[] Filas(JsonNode lista, params string[] campos) =>
        lista.AsArray().Select(f => string.Join("|", Campos(f, campos))).ToArray();

    // Las filas del reporte de una acción ("Controlador/Accion") que debe salir bien.
    public static string[] Filas(string ruta, object datos, params string[] campos) => Filas(Lista(Post(ruta, datos)), campos);

    public static string Sql(string sql)
    {
        // With -qAtX, psql prints only bare values with no headers or psqlrc output.
        // ON_ERROR_STOP=1 makes a failing statement end psql with a nonzero exit code, which the
        // assertion below catches.
        var p = Process.Start(new ProcessStartInfo("psql", new[] { "-qAtX", "-v", "ON_ERROR_STOP=1", "-h", "127.0.0.1", "-U", "total", "-d", "total", "-c", sql })
        {
            RedirectStandardOutput = true,
            Environment = { ["PGPASSWORD"] = "total" }
        })!;
        // Standard output is read to the end before waiting, because waiting first can block once
        // the pipe buffer fills.
        var salida = p.StandardOutput.ReadToEnd();
        p.WaitForExit();
        Assert.Equal(0, p.ExitCode);
        // Trim drops the newline that psql prints after the last value.
        return salida.Trim();
    }
}
