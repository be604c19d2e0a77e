/*
 * Holds one employee: id, first name, both surnames, a separate full-name string, RFC, hire date,
 * the ids and texts of department, area, position and company, a Boolean status, and an
 * EstacionesId with its Nombre.
 */
using System;


namespace Total.Models
{
   public class Empleado
    {
        public Int32 EmpleadoId { get; set; }
        public String EmpleadoNombre { get; set; }

        /// <summary>
        /// Stored on its own; nothing here builds it from EmpleadoNombre, EmpleadoPaterno and
        /// EmpleadoMaterno, so it can differ from them.
        /// </summary>
        public String EmpleadoNombreCompleto { get; set; }

        public String EmpleadoRFC { get; set; }

        public String EmpleadoPaterno { get; set; }

        public String EmpleadoMaterno { get; set; }

        public DateTime EmpleadoFechaIngreso { get; set; }

        public Int32 DepartamentoId { get; set; }
        public String DepartamentoDescripcion { get; set; }

        public Int32 AreaId { get; set; }
        public String AreaDescripcion { get; set; }

        public Int32 PuestoId { get; set; }
        public String PuestoDescripcion { get; set; }

        public Int32 EmpresaId { get; set; }
        public String EmpresaNombre { get; set; }

        /// <summary>
        /// A Boolean, so it reads false when never set.
        /// </summary>
        public Boolean EmpleadoEstatus { get; set; }

        public Int32 EstacionesId { get; set; }
        public String Nombre { get; set; }
    }
}
