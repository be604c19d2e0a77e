/*
 * Describes a user account with its profile, active status, password forms and three station-query
 * permission flags. It also inherits the success flag and messages from RespuestaProcedimiento, so
 * one object can return both the account and the call outcome.
 */
using Total.Models.Common;

namespace Total.Models
{
    public class Empleado_usuario : RespuestaProcedimiento
    {
        public int Id { get; set; }
        public string Usuario { get; set; }
        public string Nombre { get; set; }
        /// <summary>
        /// The password is held here as raw bytes, while PasswordText keeps a separate string form;
        /// neither is derived from the other in this class.
        /// </summary>
        public byte[] Password { get; set; }
        public bool Estatus { get; set; }
        public int IdPerfil { get; set; }
        public string PerfilDesc { get; set; }
        public string PasswordText { get; set; }
        public bool SuperUser { get; set; }
        public bool PermiteConsultarUnaEstacion { get; set; }
        public bool PermiteConsultarMultiplesEstaciones { get; set; }
        public bool PermiteConsultarTodasEstaciones { get; set; }

    }
}
