/*
 * Exposes user queries and updates as POST actions. Each action reads the Datos payload of a
 * PeticionGenerica, creates a new UsuarioBusiness and copies the result into a RespuestaGenerica
 * whose exito, mensaje and codigo describe the outcome. Every action answers through Ok, so a
 * failure travels inside the body and not as an HTTP error status. An exception, including one
 * from a null Peticion or Datos, gives exito false with the exception text and CodigoID.NoExiste.
 * An empty or unsuccessful business result gives exito false with a fixed or business-supplied
 * message and leaves codigo unset.
 */
using Total.Business;
using Total.Models;
using Total.Models.Common;
using Total.Models.Peticiones;
using Total.Models.Peticiones.Common;
using Total.Models.Respuestas;
using Total.Models.Respuestas.Common;
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Http;

namespace Total.Api.Controllers
{
    /// <summary>
    /// Has no fields, so requests share no state; each action builds its own business object.
    /// </summary>
    public class UsuarioController : ApiController
    {
        /// <summary>
        /// Adds the whole user list as a single element of respuesta, so the users sit inside the
        /// first entry. An empty list is reported as a failure rather than as an empty success.
        /// </summary>
        [HttpPost]
        public IHttpActionResult GetUsuarios(PeticionGenerica<DCPeticionUsuario> Peticion)
        {
            RespuestaGenerica<List<Datos_usuario>> _res = new RespuestaGenerica<List<Datos_usuario>>();

            try
            {
                List<Datos_usuario> usuarios = new List<Datos_usuario>();

                UsuarioBusiness _business = new UsuarioBusiness();

                // The logged-in user id and the name from the request go to the business layer
                // unchanged.
                usuarios = _business.GetUsuarios(Peticion.Datos.IdUsuarioLogeado, Peticion.Datos.Nombre);

                if (usuarios.Count > 0)
                {
                    _res.respuesta.Add(usuarios);
                    _res.exito = true;
                    _res.mensaje = "OK";
                }
                else
                {
                    _res.exito = false;
                    _res.mensaje = "Ocurrió un problema al consultar los usuarios";
                }
            }
            catch (Exception ex)
            {
                _res.exito = false;
                _res.mensaje = ex.Message;
                // Every exception gets the same NoExiste code, whatever its cause, so the message
                // is the only way to tell failures apart.
                _res.codigo = CodigoID.NoExiste;
            }

            return Ok(_res);
        }

        /// <summary>
        /// Follows the shape of GetUsuarios for profiles filtered by IdPerfil. The list lands as
        /// one element of respuesta, and an empty list sets exito false.
        /// </summary>
        [HttpPost]
        public IHttpActionResult GetPerfiles(PeticionGenerica<DCPeticionUsuario> Peticion)
        {
            RespuestaGenerica<List<Perfil>> _res = new RespuestaGenerica<List<Perfil>>();

            try
            {
                List<Perfil> perfiles = new List<Perfil>();

                UsuarioBusiness _business = new UsuarioBusiness();

                perfiles = _business.GetPerfiles(Peticion.Datos.IdUsuarioLogeado, Peticion.Datos.IdPerfil);

                if (perfiles.Count > 0)
                {
                    _res.respuesta.Add(perfiles);
                    _res.exito = true;
                    _res.mensaje = "OK";
                }
                else
                {
                    _res.exito = false;
                    _res.mensaje = "Ocurrió un problema al consultar los perfiles";
                }
            }
            catch (Exception ex)
            {
                _res.exito = false;
                _res.mensaje = ex.Message;
                _res.codigo = CodigoID.NoExiste;
            }

            return Ok(_res);
        }

        /// <summary>
        /// Looks up one user by Datos.Id. A null result is the only not-found case; a found user
        /// becomes the single element of respuesta.
        /// </summary>
        [HttpPost]
        public IHttpActionResult GetUsuario(PeticionGenerica<DCPeticionUsuario> Peticion)
        {
            RespuestaGenerica<Datos_usuario> _res = new RespuestaGenerica<Datos_usuario>();

            try
            {
                Datos_usuario usuario = new Datos_usuario();

                UsuarioBusiness _business = new UsuarioBusiness();

                usuario = _business.GetUsuario(Peticion.Datos.Id);

                if (usuario != null)
                {
                    _res.respuesta.Add(usuario);
                    _res.exito = true;
                    _res.mensaje = "OK";
                }
                else
                {
                    _res.exito = false;
                    _res.mensaje = "Ocurrió un problema al consultar los datos del usuario";
                }
            }
            catch (Exception ex)
            {
                _res.exito = false;
                _res.mensaje = ex.Message;
                _res.codigo = CodigoID.NoExiste;
            }

            return Ok(_res);
        }

        /// <summary>
        /// Saves the posted user and relies on the Exitoso flag of the returned object. When that
        /// flag is false, its ErrorMensaje becomes the response message, and the object is echoed
        /// back only on success.
        /// </summary>
        [HttpPost]
        public IHttpActionResult SetUsuario(PeticionGenerica<Datos_usuario> Peticion)
        {
            RespuestaGenerica<Datos_usuario> _res = new RespuestaGenerica<Datos_usuario>();

            try
            {
                Datos_usuario usuarioGuardado = new Datos_usuario();

                UsuarioBusiness _business = new UsuarioBusiness();

                usuarioGuardado = _business.SetUsuario(Peticion.Datos);

                if (usuarioGuardado.Exitoso)
                {
                    _res.respuesta.Add(usuarioGuardado);
                    _res.exito = true;
                    _res.mensaje = "OK";
                }
                else
                {
                    _res.exito = false;
                    _res.mensaje = usuarioGuardado.ErrorMensaje;
                }
            }
            catch (Exception ex)
            {
                _res.exito = false;
                _res.mensaje = ex.Message;
                _res.codigo = CodigoID.NoExiste;
            }

            return Ok(_res);
        }

        /// <summary>
        /// Handles station assignments the same way as SetUsuario, reporting the Exitoso and
        /// ErrorMensaje values of the object the business layer returns.
        /// </summary>
        [HttpPost]
        public IHttpActionResult SetUsuarioEstacion(PeticionGenerica<UsuarioEstaciones> Peticion)
        {
            RespuestaGenerica<UsuarioEstaciones> _res = new RespuestaGenerica<UsuarioEstaciones>();

            try
            {
                UsuarioEstaciones usuarioEstaciones = new UsuarioEstaciones();

                UsuarioBusiness _business = new UsuarioBusiness();

                usuarioEstaciones = _business.SetUsuarioEstacion(Peticion.Datos);

                if (usuarioEstaciones.Exitoso)
                {
                    _res.respuesta.Add(usuarioEstaciones);
                    _res.exito = true;
                    _res.mensaje = "OK";
                }
                else
                {
                    _res.exito = false;
                    _res.mensaje = usuarioEstaciones.ErrorMensaje;
                }
            }
            catch (Exception ex)
            {
                _res.exito = false;
                _res.mensaje = ex.Message;
                _res.codigo = CodigoID.NoExiste;
            }

            return Ok(_res);
        }

        /// <summary>
        /// The payload is a bare int passed straight to the business lookup. Unlike the other
        /// reads, this action replaces respuesta with the returned list, so each station is its own
        /// element rather than part of one nested list.
        /// </summary>
        [HttpPost]
        public IHttpActionResult GetUsuarioEstacion(PeticionGenerica<int> Peticion)
        {
            RespuestaGenerica<UsuarioEstacion> _res = new RespuestaGenerica<UsuarioEstacion>();

            try
            {
                List<UsuarioEstacion> estaciones = new List<UsuarioEstacion>();

                UsuarioBusiness _business = new UsuarioBusiness();

                estaciones = _business.GetUsuarioEstacion(Peticion.Datos);

                if (estaciones.Count > 0)
                {
                    _res.respuesta = estaciones;
                    _res.exito = true;
                    _res.mensaje = "OK";
                }
                else
                {
                    // An empty assignment list counts as a failure and is reported with this
                    // message.
                    _res.exito = false;
                    _res.mensaje = "No se encontraron estaciones asignadas al usuario";
                }
            }
            catch (Exception ex)
            {
                _res.exito = false;
                _res.mensaje = ex.Message;
                _res.codigo = CodigoID.NoExiste;
            }

            return Ok(_res);
        }
    }
}
