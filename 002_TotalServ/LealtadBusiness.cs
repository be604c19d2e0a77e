using Total.Models.Respuestas.Common;
using Total.Models.Respuestas.RespuestasProc;
using Total.Data;

namespace Total.Business
{
    public class LealtadBusiness
    {
        public DataRepository DataRepository { get; set; }
        public LealtadReporitory LealtadReporitory { get; set; }

        private string ConnectionSringCentral;
        private string ConnectionSringTG;

        public LealtadBusiness()
        {
            DataRepository = new DataRepository();
            LealtadReporitory = new LealtadReporitory();
        }

        public RespuestaGenerica<LealtadResponse> InsertCli
            (int cod, string den, string dom, string col, string del, string ciu, string est, int tel, string rfc, int codext, int CodVal)
        {
            ConnectionSringTG = DataRepository.ConexioTG();
            return LealtadReporitory.SetClientes(ConnectionSringTG, cod, den, dom, col, del, ciu, est, tel, rfc,codext,  CodVal);
        }
    }
}
