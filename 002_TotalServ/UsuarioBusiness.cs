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
        string ConnectionSringCentral = string.Empty;
        string ConnectionSringTG = string.Empty;
        public UsuarioBusiness()
        {
            DataRepository = new DataRepository();
            UsuarioRepository = new UsuarioRepository();
        }

        #endregion

        public List<Datos_usuario> GetUsuarios(int IdUsuarioLogeado, string Nombre)
        {
            ConnectionSringTG = DataRepository.ConexioTG();
            return UsuarioRepository.GetUsuarios(ConnectionSringTG, IdUsuarioLogeado, Nombre);
        }

        public List<Perfil> GetPerfiles(int? IdUsuarioLogeado, int? IdPerfil)
        {
            ConnectionSringTG = DataRepository.ConexioTG();
            return UsuarioRepository.GetPerfiles(ConnectionSringTG, IdUsuarioLogeado, IdPerfil);
        }

        public Datos_usuario GetUsuario(int Id)
        {
            ConnectionSringTG = DataRepository.ConexioTG();
            return UsuarioRepository.GetUsuario(ConnectionSringTG, Id);
        }

        public Datos_usuario SetUsuario(Datos_usuario datos_usuario)
        {
            ConnectionSringTG = DataRepository.ConexioTG();
            return UsuarioRepository.SetUsuario(ConnectionSringTG, datos_usuario);
        }

        public UsuarioEstaciones SetUsuarioEstacion(UsuarioEstaciones usuario_estacion)
        {
            ConnectionSringTG = DataRepository.ConexioTG();
            string XMLGasolineras = PrepararXMLGasolinerasUsuario(usuario_estacion.Gasolineras);
            return UsuarioRepository.SetUsuarioEstacion(ConnectionSringTG, usuario_estacion.IdUsuario, XMLGasolineras);
        }

        public List<UsuarioEstacion> GetUsuarioEstacion(int IdUsuario)
        {
            ConnectionSringTG = DataRepository.ConexioTG();
            return UsuarioRepository.GetUsuarioEstacion(ConnectionSringTG, IdUsuario);
        }

        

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
