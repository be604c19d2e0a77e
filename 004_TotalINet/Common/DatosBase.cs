/*
 * Base data shape that carries only a profile identifier, IdPerfil.
 */
namespace Total.Models.Common
{
    public class DatosBase
    {
        public int IdPerfil { get; set; }
        
    }
}
