/*
 * Holds one uniform detail row keyed by EmpleadoUniformesDetalleId, joining the employee's name,
 * area, company and cost center with the article, its quantity, state, date, description and
 * movement type, plus a state id; cambioUniforme and cambioUniformenuevo hold arrays of it.
 */
using System;
using System.Runtime.ConstrainedExecution;

namespace Total.Models
{
    public class RecepcionCambioUniforme
    {
        #region EmpleadoUniformesDetalle

        //EmpleadoUniformesDetalle

        public Int32 EmpleadoUniformesDetalleId { get; set; }
        public Int32 EmpleadoId { get; set; }
        public String EmpleadoNombreCompleto { get; set; }

        public Int32 AreaId { get; set; }
        public String Area { get; set; }

        public Int32 EmpresaId { get; set; }
        public String Empresa { get; set; }

        public Int32 CentroCostosId { get; set; }
        public String CentroCostos { get; set; }

        public Int32 ArticuloId { get; set; }
        public String ArticuloDescripcion { get; set; }

        public Int32 EmpleadoUniformesDetalleEstado { get; set; }
        public Int32 EmpleadoUniformesDetalleCantidad { get; set; }
        /// <summary>
        /// A DateTime here, while EliminarCambioUniformes keeps the same field as a String, so
        /// copying between them needs conversion.
        /// </summary>
        public DateTime EmpleadoUniformesDetalleFecha { get; set; }
        public String EmpleadoUniformesDetalleArticuloDescr { get; set; }

        public Int32 TipoMovimientoId { get; set; }
        public String EmpleadoUniformesDetalleArticuloTipoDescr { get; set; }


        public Int32 EstadoSolicitudId { get; set; }
        #endregion


    }
}
