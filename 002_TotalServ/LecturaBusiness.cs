/*
 * Thin layer for meter readings: each call reads the connection string from DataRepository and
 * passes the Lectura unchanged to LecturaRepository.
 */
using System.Collections.Generic;
using Total.Models;
using Total.Data;
using Total.Models.Respuestas.Common;
using Total.Models.Respuestas.RespuestasProc;

namespace Total.Business
{
    public class LecturaBusiness
    {
        public DataRepository DataRepository { get; set; }
        public LecturaRepository LecturaRepository { get; set; }

        private string ConnectionStringTG;

        public LecturaBusiness()
        {
            DataRepository = new DataRepository();
            LecturaRepository = new LecturaRepository();
        }

        /// <summary>
        /// Returns whatever list the repository builds from the criteria in data; this method does
        /// no filtering of its own.
        /// </summary>
        public List<Lectura> getLecturas(Lectura data)
        {
            ConnectionStringTG = DataRepository.ConexionTG();
            return LecturaRepository.GetLecturas(ConnectionStringTG, data);
        }

        /// <summary>
        /// Stores a reading through the repository and passes back its generic response unchanged.
        /// </summary>
        public RespuestaGenerica<LecturaResponse> setLecturas (Lectura data)
        {
            ConnectionStringTG = DataRepository.ConexionTG();
            return LecturaRepository.SetLecturas(ConnectionStringTG, data);
        }        
    }
}
