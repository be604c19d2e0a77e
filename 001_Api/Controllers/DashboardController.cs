/*
 * Returns the tank dashboard data from one business call, wrapped in the shared response envelope.
 * The success flag is true on success; on any exception it is false, with the exception message
 * and the SQL error code.
 */
using System;
using System.Net.Http;
using System.Web.Http;
using Total.Business;
using Total.Models;
using Total.Models.Respuestas.Common;

namespace Total.Api.Controllers
{
    public class DashboardController : ApiController
    {
        [HttpPost]
        public IHttpActionResult GetDashboardTanques()
        {
            RespuestaGenerica<DashboardGral> resp = new RespuestaGenerica<DashboardGral>();
            try
            {
                DashboardBusiness dashboardBusiness = new DashboardBusiness();
                resp.respuesta = dashboardBusiness.GetDashboardTanques();

                resp.exito = true;
                resp.mensaje = "OK";
            }

            catch (Exception e)
            {
                resp.exito = false;
                resp.mensaje = e.Message;
                resp.codigo = CodigoID.ErrorSQL;
            }

            return Ok(resp);
        }
    }
}
