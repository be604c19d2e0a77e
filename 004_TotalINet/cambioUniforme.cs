/*
 * Pairs one CamUnif employee record with an array of RecepcionCambioUniforme rows.
 */
namespace Total.Models
{
    public class cambioUniforme
    {
        public CamUnif DatosEmpleado { get; set; }
        public RecepcionCambioUniforme[] uniforme { get; set; }
    }
}
