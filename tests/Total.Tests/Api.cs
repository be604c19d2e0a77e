using System;
using System.Diagnostics;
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
        var r = Http.PostAsJsonAsync("api/" + ruta, new { Datos = datos }, new JsonSerializerOptions()).Result;
        return JsonNode.Parse(r.Content.ReadAsStringAsync().Result)!;
    }

    public static string Sql(string sql)
    {
        var p = Process.Start(new ProcessStartInfo("psql", new[] { "-qAtX", "-v", "ON_ERROR_STOP=1", "-h", "127.0.0.1", "-U", "total", "-d", "total", "-c", sql })
        {
            RedirectStandardOutput = true,
            Environment = { ["PGPASSWORD"] = "total" }
        })!;
        var salida = p.StandardOutput.ReadToEnd();
        p.WaitForExit();
        Assert.Equal(0, p.ExitCode);
        return salida.Trim();
    }
}
