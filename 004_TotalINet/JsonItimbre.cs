/*
 * Bundles one stamping request: id_transaccion, cuenta and credentials, a getPdf flag, a method
 * name, the conceptos list, the datos_factura header and a cliente.
 */
using System.Collections.Generic;

namespace Total.Models
{
    public class JsonItimbre
    {
        public int id_transaccion { get; set; }
        public string cuenta { get; set; }
        public string user { get; set; }
        public string password { get; set; }
        public bool getPdf { get; set; }
        public List<Conceptos> conceptos { get; set; }
        public Datos_factura datos_factura { get; set; }
        public string method { get; set; }
        public Cliente cliente { get; set; }
    }
}
