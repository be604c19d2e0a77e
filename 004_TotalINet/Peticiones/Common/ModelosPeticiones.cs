/*
 * Generic request envelope that wraps a single payload of type T in Datos.
 */
namespace Total.Models.Peticiones.Common
{
    public class PeticionGenerica<T>
    {
        public T Datos { get; set; }
    }
}
