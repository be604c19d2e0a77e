/*
 * Shared outcome fields: a success flag plus an error message and an informational message.
 */
namespace Total.Models.Common
{
    public class RespuestaProcedimiento
    {
        public bool Exitoso { get; set; }
        public string ErrorMensaje { get; set; }
        public string Mensaje { get; set; }
    }
}
