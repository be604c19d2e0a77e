/*
 * Passes loyalty customer data to LealtadRepository, reading the connection string from
 * DataRepository on every call instead of once in the constructor.
 */
using Total.Models.Respuestas.Common;
using Total.Models.Respuestas.RespuestasProc;
using Total.Data;

namespace Total.Business
{
    public class LealtadBusiness
    {
        public DataRepository DataRepository { get; set; }
        public LealtadRepository LealtadRepository { get; set; }

        private string ConnectionStringCentral;
        private string ConnectionStringTG;

        public LealtadBusiness()
        {
            DataRepository = new DataRepository();
            LealtadRepository = new LealtadRepository();
        }

        /// <summary>
        /// All eleven arguments reach SetClientes unchanged and in the same order, and its response
        /// is returned as is.
        /// </summary>
        public RespuestaGenerica<LealtadResponse> InsertClientes
            (int cod, string den, string dom, string col, string del, string ciu, string est, int tel, string rfc, int codext, int CodVal)
        {
            ConnectionStringTG = DataRepository.ConexionTG();
            return LealtadRepository.SetClientes(ConnectionStringTG, cod, den, dom, col, del, ciu, est, tel, rfc,codext,  CodVal);
        }
    }
}
