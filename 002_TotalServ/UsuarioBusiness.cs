/*
 * User and profile management layer: each public method reads the TG connection string from
 * DataRepository and forwards to a UsuarioRepository call, returning its result as is.
 * SetUsuarioEstacion first turns the user's station list into an XML string with
 * PrepararXMLGasolinerasUsuario, so the repository receives XML rather than the list.
 */
using Total.Data;
using Total.Models;
using System.Collections.Generic;
using System;
using System.Xml.Linq;
using System.Linq;
using Total.Models.Respuestas.Common;


namespace Total.Business
{
    public class UsuarioBusiness
    {
        #region Propiedades y Constructor

        public DataRepository DataRepository { get; set; }
        public UsuarioRepository UsuarioRepository { get; set; }
        string ConnectionStringCentral = string.Empty;
        string ConnectionStringTG = string.Empty;
        public UsuarioBusiness()
        {
            DataRepository = new DataRepository();
            UsuarioRepository = new UsuarioRepository();
        }

        #endregion

        public List<Datos_usuario> GetUsuarios(int IdUsuarioLogeado, string Nombre)
        {
            ConnectionStringTG = DataRepository.ConexionTG();
            return UsuarioRepository.GetUsuarios(ConnectionStringTG, IdUsuarioLogeado, Nombre);
        }

        /// <summary>
        /// Both filters are nullable and are passed to the repository as given, null included.
        /// </summary>
        public List<Perfil> GetPerfiles(int? IdUsuarioLogeado, int? IdPerfil)
        {
            ConnectionStringTG = DataRepository.ConexionTG();
            return UsuarioRepository.GetPerfiles(ConnectionStringTG, IdUsuarioLogeado, IdPerfil);
        }

        public Datos_usuario GetUsuario(int Id)
        {
            ConnectionStringTG = DataRepository.ConexionTG();
            return UsuarioRepository.GetUsuario(ConnectionStringTG, Id);
        }

        public Datos_usuario SetUsuario(Datos_usuario datos_usuario)
        {
            ConnectionStringTG = DataRepository.ConexionTG();
            return UsuarioRepository.SetUsuario(ConnectionStringTG, datos_usuario);
        }

        public UsuarioEstaciones SetUsuarioEstacion(UsuarioEstaciones usuario_estacion)
        {
            ConnectionStringTG = DataRepository.ConexionTG();
            // Builds the station XML before the repository call; if building fails, an empty
            // string is sent instead.
            string XMLGasolineras = PrepararXMLGasolinerasUsuario(usuario_estacion.Gasolineras);
            return UsuarioRepository.SetUsuarioEstacion(ConnectionStringTG, usuario_estacion.IdUsuario, XMLGasolineras);
        }

        public List<UsuarioEstacion> GetUsuarioEstacion(int IdUsuario)
        {
            ConnectionStringTG = DataRepository.ConexionTG();
            return UsuarioRepository.GetUsuarioEstacion(ConnectionStringTG, IdUsuario);
        }

        

        /// <summary>
        /// Builds a DSXMLGasolineras root with one XMLGasolinera child per station, each holding a
        /// Codigo element. For example, codes 12 and 40 give two children, and an empty list gives
        /// the root alone. Any exception, such as from a null list, is swallowed and an empty
        /// string is returned.
        /// </summary>
        private string PrepararXMLGasolinerasUsuario(List<Estacion> Gasolineras)
        {
            string Resultado = string.Empty;
            try
            {
                Resultado = new XElement("DSXMLGasolineras",
                                                            from g in Gasolineras
                                                            select new XElement("XMLGasolinera",
                                                                       new XElement("Codigo", g.Codigo)
                                                                                  )).ToString();
            }
            catch (Exception) { }
            return Resultado;
        }


    }
}
