/*
 * Exposes customer queries as POST actions, each calling one ClienteBusiness method and wrapping
 * the result in a generic response envelope. The envelope holds a data list, a success flag and a
 * message. On any exception the flag is false, the message is the exception text and the code is
 * set to the SQL error value. Every action answers through Ok, so a failure still arrives with a
 * successful HTTP status, and clients must check the flag.
 */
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
        /// <summary>
        /// Passes the request's string payload straight to the customer query. A null request
        /// throws inside the try and is reported through the envelope.
        /// </summary>
        [HttpPost]
        public IHttpActionResult GetClientes(PeticionGenerica<string> Peticion)
        {
            RespuestaGenerica<Cliente> resp = new RespuestaGenerica<Cliente>();

            try
            {
                List<Cliente> clientes = new List<Cliente>();
                ClienteBusiness clienteBusiness = new ClienteBusiness();
                clientes = clienteBusiness.ObtenerClientes(Peticion.Datos);

                resp.respuesta = clientes;
                resp.exito = true;
                resp.mensaje = "OK";
            }

            catch (Exception e)
            {
                resp.exito = false;
                resp.mensaje = e.Message;
                // Any exception, whatever its source, ends up with this same code, so the code
                // alone does not tell where the failure came from.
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
                Cliente filtro = Peticion.Datos;
                Cliente cliente = new Cliente();
                ClienteBusiness clienteBusiness = new ClienteBusiness();
                // Only Id and Tarjeta from the filter object are used; any other fields sent by
                // the client are ignored.
                cliente = clienteBusiness.ObtenerCliente(filtro.Id , filtro.Tarjeta);

                // Appends the single customer to the envelope's list, so the client receives a
                // one-element list rather than a bare object.
                resp.respuesta.Add(cliente);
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
                ClienteBusiness clienteBusiness = new ClienteBusiness();
                resp.respuesta = clienteBusiness.ObtenerSaldoClientes();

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
                ClienteBusiness clienteBusiness = new ClienteBusiness();
                resp.respuesta = clienteBusiness.ObtenerFacturasAVencer();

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
