/*
 * Answers a GET with the fixed text Hola, giving a simple check that the API responds.
 */
using System.Net.Http;
using System.Web.Http;
using Total.Models;
using Total.Models.Common;
using Total.Models.Peticiones;
using Total.Models.Respuestas.Common;

namespace Total.Api.Controllers
{
    public class HomeController : ApiController
    {
        [HttpGet]
        public string Hola()
        {
            return "Hola";
        }
    }
}
