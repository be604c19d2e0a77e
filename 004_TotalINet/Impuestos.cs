/*
 * Tax containers: Impuestos lists Traslados for a line item, and ImpuestosTotal adds a string
 * total over TrasladosTotal entries.
 */
using System.Collections.Generic;

namespace Total.Models
{
    public class Impuestos
    {
        public List<Traslados> Traslados { get; set; }
    }

    public class ImpuestosTotal
    {
        public string TotalImpuestosTrasladados { get; set; }
        public List<TrasladosTotal> Traslados { get; set; }
    }
}
