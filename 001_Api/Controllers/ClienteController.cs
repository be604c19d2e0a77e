using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Web;
using System.Web.Http;
using Total.Business;
using Total.Models;
using Total.Models.Common;
using Total.Models.Peticiones.Common;
using Total.Models.Respuestas.Common;

namespace Total.Api.Controllers
{
    public class ClienteController : ApiController
    {
        [HttpPost]
        public IHttpActionResult GetClientes(PeticionGenerica<string> Peticion)
        {
            RespuestaGenerica<Cliente> resp = new RespuestaGenerica<Cliente>();

            try
            {
                List<Cliente> l = new List<Cliente>();
                ClienteBusiness nB = new ClienteBusiness();
                l = nB.ObtenerClientes(Peticion.Datos);

                resp.respuesta = l;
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

        [HttpPost]
        public IHttpActionResult GetCliente(PeticionGenerica<Cliente> Peticion)
        {
            RespuestaGenerica<Cliente> resp = new RespuestaGenerica<Cliente>();

            try
            {
                Cliente c = Peticion.Datos;
                Cliente nC = new Cliente();
                ClienteBusiness nB = new ClienteBusiness();
                nC = nB.ObtenerCliente(c.Id , c.Tarjeta);

                resp.respuesta.Add(nC);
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


        [HttpPost]
        public IHttpActionResult GetSaldoClientes()
        {
            RespuestaGenerica<SaldoClientes> resp = new RespuestaGenerica<SaldoClientes>();

            try
            {
                ClienteBusiness nB = new ClienteBusiness();
                resp.respuesta = nB.ObtenerSaldoClientes();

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

        [HttpPost]
        public IHttpActionResult GetFacturasAVencer()
        {
            RespuestaGenerica<FacturasAVencer> resp = new RespuestaGenerica<FacturasAVencer>();

            try
            {
                ClienteBusiness nB = new ClienteBusiness();
                resp.respuesta = nB.ObtenerFacturasAVencer();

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
