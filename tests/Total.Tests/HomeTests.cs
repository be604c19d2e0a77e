/*
 * Checks that a plain GET returns "Hola" as a JSON string, quotes included, and that an OPTIONS
 * preflight gets the CORS headers a browser needs.
 */
using System.Linq;
using System.Net.Http;
using Xunit;

namespace Total.Tests;

public class HomeTests
{
    [Fact]
    public void Hola_RespondeHola()
    {
        Assert.Equal("\"Hola\"", Api.Http.GetStringAsync("api/Home/Hola").Result);
    }

    [Fact]
    public void Options_RecibeLosEncabezadosCors()
    {
        var r = Api.Http.SendAsync(new HttpRequestMessage(HttpMethod.Options, "api/Gasolinera/GetEstacion")).Result;
        Assert.Equal("*", r.Headers.GetValues("Access-Control-Allow-Origin").Single());
        // Contains is used because the allowed-methods header lists POST among other methods.
        Assert.Contains("POST", r.Headers.GetValues("Access-Control-Allow-Methods").Single());
        Assert.Equal("Content-Type, Accept, Authorization", r.Headers.GetValues("Access-Control-Allow-Headers").Single());
    }
}
