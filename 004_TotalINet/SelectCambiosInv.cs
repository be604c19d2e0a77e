/*
 * Wraps a single SelectCambios object in a property named movimiento.
 */
namespace Total.Models
{
    public class SelectCambiosInv
    {
        public SelectCambios movimiento { get; set; }
    }
}
