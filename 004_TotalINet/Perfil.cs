/*
 * Profile with super and admin flags and three station-query scopes; PerfilPermisos extends it
 * with a list of MenuPermisos, each naming a module and, optionally, a submodule and view.
 */
using System;
using System.Collections.Generic;

namespace Total.Models
{
    public class Perfil
    {
        public int Id { get; set; }
        public string Nombre { get; set; }
        public bool SuperUser { get; set; }
        public bool AdminUser { get; set; }
        public DateTime FechaRegistro { get; set; }
        public bool PermiteConsultarUnaEstacion { get; set; }
        public bool PermiteConsultarMultiplesEstaciones { get; set; }
        public bool PermiteConsultarTodasEstaciones { get; set; }
    }

    public class PerfilPermisos: Perfil
    {
        public List<MenuPermisos> Permisos { get; set; }
    }

    public class MenuPermisos
    {
        public int idModulo { get; set; }
        /// <summary>
        /// idSubModulo and idVista are nullable, so an entry can carry only a module id; nivel and
        /// isChecked sit beside them.
        /// </summary>
        public int? idSubModulo { get; set; }
        public int? idVista { get; set; }
        public bool isChecked { get; set; }
        public int nivel { get; set; }
    }
}
