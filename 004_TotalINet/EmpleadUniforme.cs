using System;

namespace Total.Models
{
    public class EmpleadUniforme
    {
        public Int32 EmpleadoId { get; set; }
    }
}
