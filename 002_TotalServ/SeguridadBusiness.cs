/*
 * Handles login, password changes, profile permissions and the catalog of modules, submodules and
 * views. Each call is delegated to SeguridadRepository after ConnectionStringTG is refreshed from
 * DataRepository.ConexionTG. SetPermisos and SetPerfil first flatten the permission list into one
 * XML string with PrepararXMLPermisos and pass that text to the repository instead of the list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Xml.Linq;
using Total.Data;
using Total.Models;
using Total.Models.Common;

namespace Total.Business
{
    public class SeguridadBusiness
    {
        private string ConnectionStringCentral;
        private string ConnectionStringTG;

        public DataRepository DataRepository { get; set; }

        public SeguridadRepository SeguridadRepository { get; set; }

        public SeguridadBusiness()
        {
            DataRepository = new DataRepository();
            SeguridadRepository = new SeguridadRepository();
        }

        /// <summary>
        /// Usuario and Password reach the repository unchanged; nothing here transforms or checks
        /// them.
        /// </summary>
        public Datos_usuario Login(string Usuario, string Password)
        {
            this.ConnectionStringTG = DataRepository.ConexionTG();
            return SeguridadRepository.Login(ConnectionStringTG, Usuario, Password);
        }

        public bool CambiarPassword(int Id, string Password)
        {
            this.ConnectionStringTG = DataRepository.ConexionTG();
            return SeguridadRepository.CambiarPassword(ConnectionStringTG, Id, Password);
        }

        /// <summary>
        /// NuevoPerfil is false when the caller omits it.
        /// </summary>
        public List<MenuPermisos> GetMenuPermisos(int? IdPerfil, bool Permisos, bool NuevoPerfil = false)
        {
            this.ConnectionStringTG = DataRepository.ConexionTG();
            return SeguridadRepository.GetMenuPermisos(ConnectionStringTG, IdPerfil, Permisos, NuevoPerfil);
        }

        /// <summary>
        /// If PrepararXMLPermisos fails, the repository is still called, with an empty string in
        /// place of the XML.
        /// </summary>
        public RespuestaProcedimiento SetPermisos(int IdPerfil, string NombrePerfil, bool SuperUser, bool AdminUser, bool PermiteConsultarUnaEstacion, bool PermiteConsultarMultiplesEstaciones, bool PermiteConsultarTodasEstaciones, List<MenuPermisos> Permisos)
        {
            string xml = this.PrepararXMLPermisos(Permisos);

            this.ConnectionStringTG = DataRepository.ConexionTG();
            return this.SeguridadRepository.SetPermisos(ConnectionStringTG, IdPerfil, NombrePerfil, SuperUser, AdminUser, PermiteConsultarUnaEstacion, PermiteConsultarMultiplesEstaciones, PermiteConsultarTodasEstaciones, xml);
        }


        /// <summary>
        /// Takes the same inputs and builds the same XML as SetPermisos. It differs only in the
        /// repository method called and the RespuestaPerfil result.
        /// </summary>
        public RespuestaPerfil SetPerfil(int IdPerfil, string NombrePerfil, bool SuperUser, bool AdminUser, bool PermiteConsultarUnaEstacion, bool PermiteConsultarMultiplesEstaciones, bool PermiteConsultarTodasEstaciones, List<MenuPermisos> Permisos)
        {
            string xml = this.PrepararXMLPermisos(Permisos);

            this.ConnectionStringTG = DataRepository.ConexionTG();
            return this.SeguridadRepository.SetPerfil(ConnectionStringTG, IdPerfil, NombrePerfil, SuperUser, AdminUser, PermiteConsultarUnaEstacion, PermiteConsultarMultiplesEstaciones, PermiteConsultarTodasEstaciones, xml);
        }

        #region Módulos, SubModulos y Vistas
        public List<Modulo> GetModulos(int IdPerfil, int? IdModulo)
        { 
            this.ConnectionStringTG = DataRepository.ConexionTG();
            return this.SeguridadRepository.GetModulos(this.ConnectionStringTG, IdPerfil, IdModulo);
        }

         public List<SubModulo> GetSubModulos(int IdPerfil, int? IdModulo, int? IdSubModulo)
        { 
            this.ConnectionStringTG = DataRepository.ConexionTG();
            return this.SeguridadRepository.GetSubModulos(this.ConnectionStringTG, IdPerfil, IdModulo, IdSubModulo);
        }

        public List<Vista> GetVistas(int IdPerfil, int? IdVista)
        {
            this.ConnectionStringTG = DataRepository.ConexionTG();
            return this.SeguridadRepository.GetVistas(this.ConnectionStringTG, IdPerfil, IdVista);
        }

        /// <summary>
        /// The repository takes Nombre before the id, the reverse of this signature, and a null
        /// IdModulo is forwarded as null.
        /// </summary>
        public RespuestaModulo SetModulo(int? IdModulo, string Nombre)
        {
            this.ConnectionStringTG = DataRepository.ConexionTG();
            return this.SeguridadRepository.SetModulo(this.ConnectionStringTG, Nombre, IdModulo);
        }

        /// <summary>
        /// The optional IdSubModulo goes last in the repository call, after RouteURL.
        /// </summary>
        public RespuestaSubModulo SetSubModulo(int? IdSubModulo, string Nombre, int IdModulo, string RouteURL)
        {
            this.ConnectionStringTG = DataRepository.ConexionTG();
            return this.SeguridadRepository.SetSubModulo(this.ConnectionStringTG, Nombre, IdModulo, RouteURL, IdSubModulo);
        }

        /// <summary>
        /// The optional IdVista goes last in the repository call, after RouteURL.
        /// </summary>
        public RespuestaVista SetVista(int? IdVista, string Nombre, int IdModulo, int IdSubModulo, string RouteURL)
        {
            this.ConnectionStringTG = DataRepository.ConexionTG();
            return this.SeguridadRepository.SetVista(this.ConnectionStringTG, Nombre, IdModulo, IdSubModulo, RouteURL, IdVista);
        }
        #endregion

        #region Private methods
        /// <summary>
        /// Builds a DSXMLPermisos root with one XMLPermisos child per entry, each holding idModulo,
        /// idSubModulo, idVista, isChecked and nivel in that order. For one entry 1, 2, 3, true, 1
        /// the output is DSXMLPermisos &gt; XMLPermisos &gt; idModulo 1, idSubModulo 2, idVista 3,
        /// isChecked true, nivel 1, indented by ToString. An empty list gives an empty
        /// DSXMLPermisos element, and a null property value yields an empty child element.
        /// </summary>
        private string PrepararXMLPermisos(List<MenuPermisos> Permisos) 
        {
            string xml = string.Empty;

            // Any exception, such as a null Permisos list or a null entry, is swallowed, and the
            // method returns the empty string set above.
            try
            {
                xml = new XElement("DSXMLPermisos", from p in Permisos
                                                    select new XElement("XMLPermisos",
                                                                        new XElement("idModulo", p.idModulo),
                                                                        new XElement("idSubModulo", p.idSubModulo),
                                                                        new XElement("idVista", p.idVista),
                                                                        new XElement("isChecked", p.isChecked),
                                                                        new XElement("nivel", p.nivel))).ToString();
            }
            catch (Exception)
            {
            }

            return xml;
        }

        #endregion
    }
}
