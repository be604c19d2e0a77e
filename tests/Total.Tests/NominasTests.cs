/*
 * Uploads a multipart image. The test then checks that no tmp*.tmp file in the temp folder,
 * written since just before the call, still holds the uploaded bytes.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using Xunit;

namespace Total.Tests;

public class NominasTests
{
    [Fact]
    public void PostImage_RecibeLaImagenSinDejarArchivosTemporales()
    {
        // A fresh GUID makes the content unique, so a match can only come from this upload.
        var bytes = Guid.NewGuid().ToByteArray().Concat(new byte[] { 0, 255, 10, 13 }).ToArray();
        var antes = DateTime.UtcNow.AddSeconds(-2);
        var formulario = new MultipartFormDataContent { { new ByteArrayContent(bytes), "image", "foto.png" } };

        var r = Api.Http.PostAsync("api/Nominas/PostImage", formulario).Result;

        Assert.Equal(HttpStatusCode.OK, r.StatusCode);
        Assert.DoesNotContain(new DirectoryInfo(Path.GetTempPath()).GetFiles("tmp*.tmp"),
            f => f.LastWriteTimeUtc >= antes && File.ReadAllBytes(f.FullName).SequenceEqual(bytes));
    }
}
