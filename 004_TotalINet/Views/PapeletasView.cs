/*
 * Extends Papeleta with station and bank details, several amount-as-words strings and a
 * FechaValores date. One object therefore carries everything a slip view shows, on top of whatever
 * the base class holds.
 */
using System;
using Total.Models.Common;

namespace Total.Models.Views
{
    public class PapeletasView : Papeleta
    {
        public string DireccionEstacion { get; set; }
        public string NombreBanco { get; set; }
        public string NumeroCuenta { get; set; }
        public string DireccionBanco { get; set; }
        public string ImporteMNLetra { get; set; } 
        public string ImporteUSDLetra { get; set; }
        public string ImporteTotalLetra { get; set; }
        public string ImporteUSDaMNLetra { get; set; }
        public string NombreEstacion { get; set; }
        public string NumeroRemision { get; set; }
        public DateTime FechaValores { get; set; }
    }
}
