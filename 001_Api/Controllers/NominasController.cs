/*
 * Accepts an uploaded image in a POST action and writes its bytes to a new temporary file. It
 * deletes that file once the copy finishes and answers with an empty success result.
 */
using Total.Models.Peticiones;
using Total.Models.Peticiones.Common;
using Total.Models.Respuestas;
using Total.Models.Respuestas.Common;
using System;
using System.IO;
using System.Threading.Tasks;
using System.Web;
using System.Web.Http;

namespace Total.Api.Controllers
{
    public class NominasController : ApiController
    {
        [HttpPost]
        public async Task<IHttpActionResult> PostImage(IFormFile image)
        {
            var tempName = Path.GetTempFileName();
            using (var stream = new FileStream(tempName, FileMode.Create))
                await image.CopyToAsync(stream);
            File.Delete(tempName);

            return Ok();
        }
    }
}
