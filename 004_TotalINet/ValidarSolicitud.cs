/*
 * Carries a single employee id and nothing else.
 */
using System;

namespace Total.Models
{
    public class ValidarSolicitud
    {
        public Int32 EmpleadoId { get; set; }
    }
}
