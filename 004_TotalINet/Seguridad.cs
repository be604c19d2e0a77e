/*
 * Security catalog and permission messages: Modulo, SubModulo and Vista form a hierarchy linked by
 * IdModulo and IdSubModulo, with routes on the lower two. Peticion classes carry a profile id plus
 * optional ids, and each Respuesta class extends RespuestaProcedimiento with one returned id.
 */
using Total.Models.Common;

namespace Total.Models
{
    /// <summary>
    /// Seguridad declares no members.
    /// </summary>
    public class Seguridad    {       
    }

    public class Modulo
    {
        public int Id { get; set; }
        public string Nombre { get; set; }
    }
    public class SubModulo
    {
        public int Id { get; set; }
        public string Nombre { get; set; }
        public int IdModulo { get; set; }
        public string RouteURL { get; set; }
    }
    public class Vista
    {
        public int Id { get; set; }
        public int IdModulo { get; set; }
        public int IdSubModulo { get; set; }
        public string Nombre { get; set; }
        public string RouteURL { get; set; }
        /// <summary>
        /// Vista also holds its submodule and module names as strings, next to their ids.
        /// </summary>
        public string SubModulo { get; set; }

        public string Modulo { get; set; }
    }

    #region peticiones-respuestas    

    public class PeticionModulo
    {
        public int IdPerfil { get; set; }
        /// <summary>
        /// IdModulo may be null; what a null means is decided by the code that reads the request.
        /// </summary>
        public int? IdModulo { get; set; }
    }

    public class PeticionSubModulo
    {
        public int IdPerfil { get; set; }
        public int? IdModulo { get; set; }
        public int? IdSubModulo { get; set; }
    }

    public class PeticionVista
    {
        public int IdPerfil { get; set; }
        /// <summary>
        /// IdVista is nullable in the same way, while IdPerfil is always present as an int.
        /// </summary>
        public int? IdVista { get; set; }
    }
    
    public class RespuestaPermisos : RespuestaProcedimiento
    {
        public int IdUsuarioLogeado { get; set; }
    }

    public class RespuestaModulo : RespuestaProcedimiento
    {
        public int IdModulo { get; set; }
    }

    public class RespuestaSubModulo : RespuestaProcedimiento
    {
        public int IdSubModulo { get; set; }
    }

    public class RespuestaVista : RespuestaProcedimiento
    {
        public int IdVista { get; set; }
    }
    
    public class RespuestaPerfil : RespuestaProcedimiento
    {
        public int IdPerfil { get; set; }
    }
    

    #endregion

}
