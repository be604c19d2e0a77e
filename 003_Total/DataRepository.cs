/*
 * Builds SQL Server connection strings with a fixed login. Two of them take the server from the
 * ServidorBD app setting, for the SG12 and TG databases, and the third takes both server and
 * database from the caller.
 */
using System.Configuration;

namespace Total.Data
{
    public class DataRepository
    {
        public string ConexionCentral()
        {
            // If ServidorBD is missing, AppSettings yields null and the concatenation leaves
            // SERVER empty.
            return "SERVER=" + ConfigurationManager.AppSettings["ServidorBD"] + ";DATABASE=SG12;User id=operador; Password=PASSWORD_PLACEHOLDER;";
        }

        public string ConexionTG()
        {
            return "SERVER=" + ConfigurationManager.AppSettings["ServidorBD"] + ";DATABASE=TG;User id=operador; Password=PASSWORD_PLACEHOLDER;";
        }

        public string ConexionEstacion(string server, string bd)
        {
            return "SERVER=" + server + ";DATABASE=" + bd + ";User id=operador; Password=PASSWORD_PLACEHOLDER;";
        }
    }
}
