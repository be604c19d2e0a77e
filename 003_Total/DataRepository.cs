using System.Configuration;

namespace Total.Data
{
    public class DataRepository
    {
        public string connectionString;

        public string ConexionCentral()
        {
            connectionString = "SERVER=" + ConfigurationManager.AppSettings["ServidorBD"] + ";DATABASE=SG12;User id=operador; Password=PASSWORD_PLACEHOLDER;";

            return connectionString;
        }

        public string ConexionTG()
        {
            connectionString = "SERVER=" + ConfigurationManager.AppSettings["ServidorBD"] + ";DATABASE=TG;User id=operador; Password=PASSWORD_PLACEHOLDER;";

            return connectionString;
        }

        public string ConexionEstacion(string server, string bd)
        {
            connectionString = "SERVER=" + server + ";DATABASE=" + bd + ";User id=operador; Password=PASSWORD_PLACEHOLDER;";

            return connectionString;
        }
    }
}
