/*
 * Holds an employee's id and full name together with the id and text of their area, company and
 * cost center, plus one article id; unset ids stay at zero.
 */
using System;

namespace Total.Models
{
   public class CamUnif
    {
        public Int32 EmpleadoId { get; set; }
        public String EmpleadoNombreCompleto { get; set; }

        public Int32 AreaId { get; set; }
        public String Area { get; set; }

        public Int32 EmpresaId { get; set; }
        public String Empresa { get; set; }

        public Int32 CentroCostosId { get; set; }
        public String CentroCostos { get; set; }

        
        public Int32 ArticuloId { get; set; }
        
    }
}
