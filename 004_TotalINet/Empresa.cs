/*
 * Holds a company's integer id and its name.
 */
using System;


namespace Total.Models
{
   public class Empresa
    {
        public Int32 EmpresaId { get; set; }
        public String EmpresaNombre { get; set; }
    }
}
