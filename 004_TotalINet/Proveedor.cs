/*
 * Holds a ProveedorId with its text key, name, RFC and status, the status stored as a String.
 */
using System;

namespace Total.Models
{
   public class Proveedor
    {
        public Int32 ProveedorId { get; set; }
        public String ProveedorClave { get; set; }
        public String ProveedorNombre { get; set; }
        public String ProveedorRFC { get; set; }
        public String ProveedorEstatus { get; set; }

    }
}
