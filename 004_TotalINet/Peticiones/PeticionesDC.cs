/*
 * Request shapes that callers fill to filter reports and to ask for dispatches, users, menu
 * permissions, logistics data and deposit slips. Several derive from DCBase, which supplies a
 * string date range and a station number, so one filter set is reused across report requests.
 * Dates travel as plain strings with no parsing here; only DCPeticionPapeleta also carries
 * nullable DateTime bounds.
 */
using System;
using Total.Models.Peticiones.Common;

namespace Total.Models.Peticiones
{
    /// <summary>
    /// Common filter inherited by the report requests below: FechaInicial and FechaFinal as strings
    /// plus a station code.
    /// </summary>
    public class DCBase
    {
        public string FechaInicial { get; set; }
        public string FechaFinal { get; set; }
        public int Gasolinera { get; set; }
    }

    public class DCPeticionDespacho
    {
        public int Gasolinera { get; set; }
        public int Bomba { get; set; }
    }

    public class DCPeticionEstimulo : DCBase
    {
        public double Estimulo87 { get; set; }
        public double Estimulo91 { get; set; }
    }

    public class DCPeticionJson
    {
        public int Cliente { get; set; }
        public int Gasolinera { get; set; }
        public int Despacho { get; set; }
    }

    public class DCPeticionUsuario
    {
        public string Usuario { get; set; }
        public string Password { get; set; }
        public string PasswordActual { get; set; }
        public int Id { get; set; }
        public int IdPerfil { get; set; }
        public string Nombre { get; set; }

        /// <summary>
        /// IdUsuarioLogeado is a separate field from Id, so one request can name both the logged-in
        /// user and the account it acts on.
        /// </summary>
        public int IdUsuarioLogeado { get; set; }
    }

    public class DCPeticionPermisosMenu
    {
        /// <summary>
        /// IdPerfil is nullable, so a permissions request can leave the profile unset; the two
        /// flags are independent booleans.
        /// </summary>
        public int? IdPerfil { get; set; }
        public bool Permisos { get; set; }
        public bool NuevoPerfil { get; set; }
    }

    public class DCPeticionVentasCredito : DCBase
    {
        public int tipo { get; set; }
    }

    /// <summary>
    /// Besides the inherited FechaInicial/FechaFinal, this class declares fechaInicial/fechaFinal
    /// and FechaIni/FechaFin. C# treats all six as distinct properties, so each must be filled
    /// under the exact name its consumer reads.
    /// </summary>
    public class DCPeticionVentasEstacionFecha : DCBase
    {
        public string fechaInicial { get; set; }
        public string fechaFinal { get; set; }

        public string FechaIni { get; set; }
        public string FechaFin { get; set; }

        public int Gasolinera { get; set; }
        public int Producto { get; set; }
        public int Turno { get; set; }
        public int Isla { get; set; }
        public string Unidad { get; set; }
        public int Valor { get; set; }
    }

    public class DCPeticionVentasEstacionFechaGeneral : DCBase
    {
        public int Gasolinera { get; set; }
        public int Tipo { get; set; }
    }

    public class DCPeticionLogistica : DCBase
    {
        public int Gasolinera { get; set; }
        public int Producto { get; set; }
        public int Turno { get; set; }
        public int Zona { get; set; }
        public int ZonaConso { get; set; }
    }

    /// <summary>
    /// Turno and FolioPapeleta are nullable, so a slip query can omit them. The date appears both
    /// as the string Fecha and as optional DateTime bounds.
    /// </summary>
    public class DCPeticionPapeleta
    {
        public string Fecha { get; set; }
        public int? Turno { get; set; }
        public int CodigoEstacion { get; set; }
        public int? FolioPapeleta { get; set; }
        public string NumeroRemision { get; set; }
        public string Notas { get; set; }
        public DateTime? FechaInicio { get; set; }
        public DateTime? FechaFin { get; set; }
    }
}
