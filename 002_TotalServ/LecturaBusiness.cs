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

        private string ConnectionSringTG;

        public LecturaBusiness()
        {
            DataRepository = new DataRepository();
            LecturaRepository = new LecturaRepository();
        }

        public List<Lectura> getLecturas(Lectura data)
        {
            ConnectionSringTG = DataRepository.ConexioTG();
            return LecturaRepository.GetLecturas(ConnectionSringTG, data);
        }

        public RespuestaGenerica<LecturaResponse> setLecturas (Lectura data)
        {
            ConnectionSringTG = DataRepository.ConexioTG();
            return LecturaRepository.SetLecturas(ConnectionSringTG, data);
        }        
    }
}
