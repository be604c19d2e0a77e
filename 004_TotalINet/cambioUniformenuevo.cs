/*
 * Has the same two properties as cambioUniforme: a CamUnif record and an array of
 * RecepcionCambioUniforme rows.
 */
using System.Runtime.ConstrainedExecution;
using Total.Models.Common;


namespace Total.Models
{
    public class cambioUniformenuevo
    {
        public CamUnif DatosEmpleado { get; set; }

        public RecepcionCambioUniforme[] uniforme { get; set; }
    }
}
