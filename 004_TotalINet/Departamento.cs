/*
 * Holds a department's integer id and its text description.
 */
using System;


namespace Total.Models
{
   public class Departamento
    {
        public Int32 DepartamentoId { get; set; }
        public String DepartamentoDescripcion { get; set; }
    }
}
