/*
 * Handles login, password changes and the permission model as HTTP POST actions: menus, profiles,
 * modules, submodules and views. Each action creates a new SeguridadBusiness, maps fields from
 * Peticion.Datos into one business call and adds the single result to respuesta.respuesta.
 * GetPerfilPermisos also creates a UsuarioBusiness. Write actions copy Exitoso and ErrorMensaje
 * from the procedure response into exito and mensaje. Read actions either treat a null or empty
 * result as failure or return it unchecked. Exceptions become exito false with codigo
 * rspnStdIDGetInvalido, and every outcome is returned through Ok with HTTP 200.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Http;
using Total.Business;
using Total.Models;
using Total.Models.Common;
using Total.Models.Peticiones;
using Total.Models.Peticiones.Common;
using Total.Models.Respuestas.Common;

namespace Total.Api.Controllers
{
    public class SeguridadController : ApiController
    {
        /// <summary>
        /// A null result from SeguridadBusiness.Login is the only signal of bad credentials. The
        /// message does not say whether the user or the password was wrong. On success the
        /// Datos_usuario becomes the envelope's only item.
        /// </summary>
        [HttpPost]
        public IHttpActionResult Login(PeticionGenerica<DCPeticionUsuario> Peticion)
        {
            var respuesta = new RespuestaGenerica<Datos_usuario>();
            try
            {
                DCPeticionUsuario datos = Peticion.Datos;
                Datos_usuario usuario = new Datos_usuario();
                SeguridadBusiness seguridadBusiness = new SeguridadBusiness();
                usuario = seguridadBusiness.Login(Usuario: datos.Usuario, Password: datos.Password);
                if (usuario != null)
                {
                    respuesta.respuesta.Add(usuario);
                    respuesta.exito = true;
                    respuesta.mensaje = "OK";
                }
                else
                {
                    respuesta.exito = false;
                    respuesta.mensaje = "El usuario o contraseña son incorrectos";
                }
            }
            catch (Exception e)
            {
                respuesta.exito = false;
                respuesta.mensaje = e.Message;
                respuesta.codigo = CodigoID.rspnStdIDGetInvalido;
            }
            return Ok(respuesta);
        }

        /// <summary>
        /// Reuses Login to verify PasswordActual and then compares the returned user's Id with
        /// datos.Id before any update. Example: the caller authenticates as user 7 but sends Id 9,
        /// so 7 == 9 fails, CambiarPassword is never called, and exitoso stays false.
        /// </summary>
        [HttpPost]
        public IHttpActionResult CambiarPassword(PeticionGenerica<DCPeticionUsuario> Peticion)
        {
            RespuestaGenerica<bool> respuesta = new RespuestaGenerica<bool>();

            try
            {
                DCPeticionUsuario datos = Peticion.Datos;
                bool exitoso = false;
                SeguridadBusiness seguridadBusiness = new SeguridadBusiness();
                // sólo quien da la contraseña actual de esa misma cuenta la cambia
                Datos_usuario usuario = seguridadBusiness.Login(Usuario: datos.Usuario, Password: datos.PasswordActual);
                // Because exitoso starts false, three cases produce the same failure message
                // below: a wrong current password, an Id mismatch, and an update the business
                // layer reports as unsuccessful.
                if (usuario != null && usuario.Id == datos.Id)
                    exitoso = seguridadBusiness.CambiarPassword(Id: datos.Id, Password: datos.Password);
                if (exitoso)
                {
                    respuesta.respuesta.Add(exitoso);
                    respuesta.exito = true;
                    respuesta.mensaje = "OK";
                }
                else
                {
                    respuesta.exito = false;
                    respuesta.mensaje = "Ocurrió un problema al actualizar la contraseña";
                }
            }
            catch (Exception e)
            {
                respuesta.exito = false;
                respuesta.mensaje = e.Message;
                respuesta.codigo = CodigoID.rspnStdIDGetInvalido;
            }

            return Ok(respuesta);
        }
        /// <summary>
        /// Calls GetMenuPermisos with both flags false, whereas GetPerfilPermisos passes true and
        /// the request's NuevoPerfil. The whole list is added as one item, so respuesta.respuesta
        /// holds a single List&lt;MenuPermisos&gt;.
        /// </summary>
        [HttpPost]
        public IHttpActionResult GetMenuPermisos(PeticionGenerica<DCPeticionPermisosMenu> Peticion)
        {
            RespuestaGenerica<List<MenuPermisos>> respuesta = new RespuestaGenerica<List<MenuPermisos>>();

            try
            {
                List<MenuPermisos> permisos = new List<MenuPermisos>();
                SeguridadBusiness seguridadBusiness = new SeguridadBusiness();
                permisos = seguridadBusiness.GetMenuPermisos(Peticion.Datos.IdPerfil, false, false);
                // An empty permission list is reported as a failure, not as an empty success. A
                // null list would throw on Count and be reported from the catch.
                if (permisos.Count > 0)
                {
                    respuesta.respuesta.Add(permisos);
                    respuesta.exito = true;
                    respuesta.mensaje = "OK";
                }
                else
                {
                    respuesta.exito = false;
                    respuesta.mensaje = "Ocurrió un problema al consultar el menú";
                }
            }
            catch (Exception e)
            {
                respuesta.exito = false;
                respuesta.mensaje = e.Message;
                respuesta.codigo = CodigoID.rspnStdIDGetInvalido;
            }

            return Ok(respuesta);
        }

        /// <summary>
        /// Combines the permission rows with the profile header. Permissions are fetched first, and
        /// when none come back the profile is never queried. When NuevoPerfil is true, only
        /// Permisos is filled, and Id, Nombre, the flags and FechaRegistro keep the defaults of a
        /// new PerfilPermisos.
        /// </summary>
        [HttpPost]
        public IHttpActionResult GetPerfilPermisos(PeticionGenerica<DCPeticionPermisosMenu> Peticion)
        {
            RespuestaGenerica<PerfilPermisos> respuesta = new RespuestaGenerica<PerfilPermisos>();

            try
            {
                List<MenuPermisos> permisos = new List<MenuPermisos>();
                SeguridadBusiness seguridadBusiness = new SeguridadBusiness();
                PerfilPermisos perfilPermisos = new PerfilPermisos();
                // The true flag and NuevoPerfil are passed to GetMenuPermisos. For an existing
                // profile, NuevoPerfil is false, and the header is then loaded below.
                permisos = seguridadBusiness.GetMenuPermisos(Peticion.Datos.IdPerfil, true, Peticion.Datos.NuevoPerfil);
                if (permisos.Count > 0)
                {
                    if (!Peticion.Datos.NuevoPerfil)
                    {
                        Perfil perfil = new Perfil();
                        UsuarioBusiness usuarioBusiness = new UsuarioBusiness();
                        // Only the first profile returned for IdPerfil is used. FirstOrDefault
                        // yields null on an empty result, which the next check turns into a
                        // failure.
                        perfil = usuarioBusiness.GetPerfiles(IdUsuarioLogeado: null, IdPerfil: Peticion.Datos.IdPerfil).FirstOrDefault();
                        if (perfil == null)
                        {
                            respuesta.exito = false;
                            respuesta.mensaje = "Ocurrió un problema al consultar el perfil";
                            // Returns from inside the try with exito false and no codigo, before
                            // any permissions are attached to the response.
                            return Ok(respuesta);
                        }
                        perfilPermisos.Id = perfil.Id;
                        perfilPermisos.Nombre = perfil.Nombre;
                        perfilPermisos.SuperUser = perfil.SuperUser;
                        perfilPermisos.AdminUser = perfil.AdminUser;
                        perfilPermisos.FechaRegistro = perfil.FechaRegistro;
                        perfilPermisos.PermiteConsultarUnaEstacion = perfil.PermiteConsultarUnaEstacion;
                        perfilPermisos.PermiteConsultarMultiplesEstaciones = perfil.PermiteConsultarMultiplesEstaciones;
                        perfilPermisos.PermiteConsultarTodasEstaciones = perfil.PermiteConsultarTodasEstaciones;
                    }
                    // Permisos is set on both paths, new and existing profile, so the response
                    // always carries the list that passed the Count check.
                    perfilPermisos.Permisos = permisos;
                    respuesta.respuesta.Add(perfilPermisos);
                    respuesta.exito = true;
                    respuesta.mensaje = "OK";
                }
                else
                {
                    respuesta.exito = false;
                    respuesta.mensaje = "Ocurrió un problema al consultar el perfil";
                }
            }
            catch (Exception e)
            {
                respuesta.exito = false;
                respuesta.mensaje = e.Message;
                respuesta.codigo = CodigoID.rspnStdIDGetInvalido;
            }

            return Ok(respuesta);
        }

        /// <summary>
        /// Sends the profile header and its full Permisos list in one SetPermisos call. On success
        /// the response carries only the value true, not the saved profile. On failure the
        /// procedure's ErrorMensaje becomes mensaje, with codigo left unset.
        /// </summary>
        [HttpPost]
        public IHttpActionResult SetPerfilPermisos(PeticionGenerica<PerfilPermisos> Peticion)
        {
            RespuestaGenerica<bool> respuesta = new RespuestaGenerica<bool>();

            try
            {
                SeguridadBusiness seguridadBusiness = new SeguridadBusiness();
                RespuestaProcedimiento respuestaProcedimiento = new RespuestaProcedimiento();
                respuestaProcedimiento = seguridadBusiness.SetPermisos(Peticion.Datos.Id, Peticion.Datos.Nombre, Peticion.Datos.SuperUser, Peticion.Datos.AdminUser, Peticion.Datos.PermiteConsultarUnaEstacion, Peticion.Datos.PermiteConsultarMultiplesEstaciones, Peticion.Datos.PermiteConsultarTodasEstaciones, Peticion.Datos.Permisos);
                if (respuestaProcedimiento.Exitoso)
                {
                    respuesta.respuesta.Add(true);
                    respuesta.exito = true;
                    respuesta.mensaje = "OK";
                }
                else
                {
                    respuesta.exito = false;
                    respuesta.mensaje = respuestaProcedimiento.ErrorMensaje;
                }
            }
            catch (Exception e)
            {
                respuesta.exito = false;
                respuesta.mensaje = e.Message;
                respuesta.codigo = CodigoID.rspnStdIDGetInvalido;
            }

            return Ok(respuesta);
        }

        /// <summary>
        /// Has no emptiness check, so an empty module list still gives exito true. IdPerfil and
        /// IdModulo go straight to the business layer, and the list is added as a single item.
        /// </summary>
        [HttpPost]
        public IHttpActionResult GetModulos(PeticionGenerica<PeticionModulo> Peticion)
        {
            RespuestaGenerica<List<Modulo>> respuesta = new RespuestaGenerica<List<Modulo>>();

            try
            {
                SeguridadBusiness seguridadBusiness = new SeguridadBusiness();
                List<Modulo> modulos = new List<Modulo>();
                modulos = seguridadBusiness.GetModulos(Peticion.Datos.IdPerfil, Peticion.Datos.IdModulo);
                respuesta.respuesta.Add(modulos);
                respuesta.exito = true;
                respuesta.mensaje = "OK";
            }
            catch (Exception e)
            {
                respuesta.exito = false;
                respuesta.mensaje = e.Message;
                respuesta.codigo = CodigoID.rspnStdIDGetInvalido;
            }
            return Ok(respuesta);
        }

        /// <summary>
        /// Works like GetModulos but also passes IdSubModulo. An empty list is still a success, and
        /// the list travels as one item of respuesta.respuesta.
        /// </summary>
        [HttpPost]
        public IHttpActionResult GetSubModulos(PeticionGenerica<PeticionSubModulo> Peticion)
        {
            RespuestaGenerica<List<SubModulo>> respuesta = new RespuestaGenerica<List<SubModulo>>();

            try
            {
                SeguridadBusiness seguridadBusiness = new SeguridadBusiness();
                List<SubModulo> subModulos = new List<SubModulo>();
                subModulos = seguridadBusiness.GetSubModulos(Peticion.Datos.IdPerfil, Peticion.Datos.IdModulo, Peticion.Datos.IdSubModulo);
                respuesta.respuesta.Add(subModulos);
                respuesta.exito = true;
                respuesta.mensaje = "OK";
            }
            catch (Exception e)
            {
                respuesta.exito = false;
                respuesta.mensaje = e.Message;
                respuesta.codigo = CodigoID.rspnStdIDGetInvalido;
            }
            return Ok(respuesta);
        }

        /// <summary>
        /// Works like GetModulos, filtered by IdPerfil and IdVista. Any list the business layer
        /// returns, including an empty one, is reported with exito true.
        /// </summary>
        [HttpPost]
        public IHttpActionResult GetVistas(PeticionGenerica<PeticionVista> Peticion)
        {
            RespuestaGenerica<List<Vista>> respuesta = new RespuestaGenerica<List<Vista>>();

            try
            {
                SeguridadBusiness seguridadBusiness = new SeguridadBusiness();
                List<Vista> vistas = new List<Vista>();
                vistas = seguridadBusiness.GetVistas(Peticion.Datos.IdPerfil, Peticion.Datos.IdVista);
                respuesta.respuesta.Add(vistas);
                respuesta.exito = true;
                respuesta.mensaje = "OK";
            }
            catch (Exception e)
            {
                respuesta.exito = false;
                respuesta.mensaje = e.Message;
                respuesta.codigo = CodigoID.rspnStdIDGetInvalido;
            }
            return Ok(respuesta);
        }


        /// <summary>
        /// Passes only Id and Nombre from the request, so other fields of Modulo are ignored here.
        /// On success the whole RespuestaModulo is returned so the caller receives whatever it
        /// carries beyond Exitoso. On failure only its ErrorMensaje is passed back.
        /// </summary>
        [HttpPost]
        public IHttpActionResult SetModulo(PeticionGenerica<Modulo> Peticion)
        {
            RespuestaGenerica<RespuestaModulo> respuesta = new RespuestaGenerica<RespuestaModulo>();

            try
            {
                SeguridadBusiness seguridadBusiness = new SeguridadBusiness();
                RespuestaModulo respuestaModulo = new RespuestaModulo();
                respuestaModulo = seguridadBusiness.SetModulo(IdModulo: Peticion.Datos.Id, Nombre: Peticion.Datos.Nombre);
                if (respuestaModulo.Exitoso)
                {
                    respuesta.respuesta.Add(respuestaModulo);
                    respuesta.exito = true;
                    respuesta.mensaje = "OK";
                }
                else
                {
                    respuesta.exito = false;
                    respuesta.mensaje = respuestaModulo.ErrorMensaje;
                }
            }
            catch (Exception e)
            {
                respuesta.exito = false;
                respuesta.mensaje = e.Message;
                respuesta.codigo = CodigoID.rspnStdIDGetInvalido;
            }
            return Ok(respuesta);
        }

        /// <summary>
        /// Passes Id, Nombre, IdModulo and RouteURL to SetSubModulo. Success and failure are mapped
        /// the same way as in SetModulo.
        /// </summary>
        [HttpPost]
        public IHttpActionResult SetSubModulo(PeticionGenerica<SubModulo> Peticion)
        {
            
            RespuestaGenerica<RespuestaSubModulo> respuesta = new RespuestaGenerica<RespuestaSubModulo>();

            try
            {
                SeguridadBusiness seguridadBusiness = new SeguridadBusiness();
                RespuestaSubModulo respuestaSubModulo = new RespuestaSubModulo();
                respuestaSubModulo = seguridadBusiness.SetSubModulo(IdSubModulo: Peticion.Datos.Id, Nombre: Peticion.Datos.Nombre, IdModulo: Peticion.Datos.IdModulo, RouteURL: Peticion.Datos.RouteURL);
                if (respuestaSubModulo.Exitoso)
                {
                    respuesta.respuesta.Add(respuestaSubModulo);
                    respuesta.exito = true;
                    respuesta.mensaje = "OK";
                }
                else
                {
                    respuesta.exito = false;
                    respuesta.mensaje = respuestaSubModulo.ErrorMensaje;
                }
            }
            catch (Exception e)
            {
                respuesta.exito = false;
                respuesta.mensaje = e.Message;
                respuesta.codigo = CodigoID.rspnStdIDGetInvalido;
            }
            return Ok(respuesta);
        }

        /// <summary>
        /// Passes Id, Nombre, IdModulo, IdSubModulo and RouteURL, so a view is tied to both a
        /// module and a submodule. Results are mapped the same way as in SetModulo.
        /// </summary>
        [HttpPost]
        public IHttpActionResult SetVista(PeticionGenerica<Vista> Peticion)
        {
            RespuestaGenerica<RespuestaVista> respuesta = new RespuestaGenerica<RespuestaVista>();

            try
            {
                SeguridadBusiness seguridadBusiness = new SeguridadBusiness();
                RespuestaVista respuestaVista = new RespuestaVista();
                respuestaVista = seguridadBusiness.SetVista(IdVista: Peticion.Datos.Id, Nombre: Peticion.Datos.Nombre, IdModulo: Peticion.Datos.IdModulo, IdSubModulo: Peticion.Datos.IdSubModulo, RouteURL: Peticion.Datos.RouteURL);
                if (respuestaVista.Exitoso)
                {
                    respuesta.respuesta.Add(respuestaVista);
                    respuesta.exito = true;
                    respuesta.mensaje = "OK";
                }
                else
                {
                    respuesta.exito = false;
                    respuesta.mensaje = respuestaVista.ErrorMensaje;
                }
            }
            catch (Exception e)
            {
                respuesta.exito = false;
                respuesta.mensaje = e.Message;
                respuesta.codigo = CodigoID.rspnStdIDGetInvalido;
            }
            return Ok(respuesta);
        }

        /// <summary>
        /// Sends the same arguments, in the same order, as SetPerfilPermisos but calls
        /// SeguridadBusiness.SetPerfil. On success it returns the RespuestaPerfil object rather
        /// than a bare true.
        /// </summary>
        [HttpPost]
        public IHttpActionResult SetPerfil(PeticionGenerica<PerfilPermisos> Peticion)
        {
            RespuestaGenerica<RespuestaPerfil> respuesta = new RespuestaGenerica<RespuestaPerfil>();

            try
            {
                SeguridadBusiness seguridadBusiness = new SeguridadBusiness();
                RespuestaPerfil respuestaPerfil = new RespuestaPerfil();
                respuestaPerfil = seguridadBusiness.SetPerfil(Peticion.Datos.Id, Peticion.Datos.Nombre, Peticion.Datos.SuperUser, Peticion.Datos.AdminUser, Peticion.Datos.PermiteConsultarUnaEstacion, Peticion.Datos.PermiteConsultarMultiplesEstaciones, Peticion.Datos.PermiteConsultarTodasEstaciones,Peticion.Datos.Permisos);
                if (respuestaPerfil.Exitoso)
                {
                    respuesta.respuesta.Add(respuestaPerfil);
                    respuesta.exito = true;
                    respuesta.mensaje = "OK";
                }
                else
                {
                    respuesta.exito = false;
                    respuesta.mensaje = respuestaPerfil.ErrorMensaje;
                }
            }
            catch (Exception e)
            {
                respuesta.exito = false;
                respuesta.mensaje = e.Message;
                respuesta.codigo = CodigoID.rspnStdIDGetInvalido;
            }
            return Ok(respuesta);
        }
    }
}
