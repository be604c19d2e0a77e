/*
 * Request shapes for assigning a responsible person to a station, date, shift and island, and for
 * saving the counted denominations of a collection. DCPeticionTabuladorDenominaciones holds a list
 * of DCDenominacion pairs, each a face value with the number of pieces counted.
 */
using System.Collections.Generic;

namespace Total.Models.Peticiones
{
    public class DCPeticionAsignar
    {
        public int Gasolinera { get; set; }
        public string Fecha { get; set; }
        public int Turno { get; set; }
        public int Isla { get; set; }
        public int Responsable { get; set; }
        public string Nombre { get; set; }
    }

    public class DCPeticionTabuladorDenominaciones
    {
        public int Id { get; set; }
        public int IdRecolecta { get; set; }
        public double TipoCambio { get; set; }
        public bool Nuevo { get; set; }
        public List<DCDenominacion> Denominaciones { get; set; }
        public int CodigoValor { get; set; }
    }

    public class DCDenominacion
    {
        public int Denominacion { get; set; }
        public int Cantidad { get; set; }
    }
}
