using System.Collections.Generic;

namespace Total.Models.Respuestas.Common
{
    /// <summary>
    /// Establece el prototipo de objetos de respuesta genericos para controlar las respuestas de los procesos.
    /// </summary>
    /// <typeparam name="T">Define el tipo de objeto que se recibira por parte de la Libreria de Inventario</typeparam>
    public class RespuestaGenerica<T>
    {
        #region ATRIBUTOS
        public bool exito;
        public string mensaje;
        /// <summary>
        /// codigo defaults to NotFound, the member whose value is 0. exito defaults to false.
        /// </summary>
        public CodigoID codigo;
        /// <summary>
        /// Both lists start empty, so callers can add to them or iterate them without a null check.
        /// </summary>
        public List<string> lista_errores = new List<string>();
        public IList<T> respuesta = new List<T>();
        #endregion
    }

    public enum CodigoID
    {
        Error = -1,
        NotFound = 0,
        Ok = 1,
        /// <summary>
        /// Members after Ok number on from 1: ErrorSQL is 2, ConsultaFallida is 3, up to
        /// rspnStdIDGetInvalido at 9. Inserting a member shifts every later value. Error (-1) and
        /// ERROR (5) are distinct members.
        /// </summary>
        ErrorSQL,
        ConsultaFallida,
        WS_UPED_NOCON,
        ERROR,
        NoEspecificado,
        NoExiste,
        rspnStdIDGetInvalido,
    }
}
