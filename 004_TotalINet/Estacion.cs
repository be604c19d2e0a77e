/*
 * Station master record holding fiscal identity (RFC, regime, expedition place, address), stamping
 * account settings, a server and database name, the CRE permit, series and denomination.
 */
namespace Total.Models
{
    public class Estacion
    {
        public int Codigo { get; set; }
        public string RFC { get; set; }
        public string Nombre { get; set; }
        public string LugarExpedicion { get; set; }
        public string Domicilio { get; set; }
        public string RegimenFiscal { get; set; }
        public string NoEstacion { get; set; }
        /// <summary>
        /// The four Timbrado fields live on each station, so each Estacion can point at its own
        /// account, user and URL.
        /// </summary>
        public string CuentaTimbrado { get; set; }
        public string UsuarioTimbrado { get; set; }
        public string PasswordTimbrado { get; set; }
        public string UrlTimbrado { get; set; }
        public string Servidor { get; set; }
        public string BaseDatos { get; set; }
        public string PermisoCRE { get; set; }
        public string Serie { get; set; }
        public string Denominacion { get; set; }
    }
}
