/*
 * Responsible person with an integer code, name and position.
 */
namespace Total.Models
{
    public class Responsable
    {
        public int Codigo { get; set; }
        public string Nombre { get; set; }
        public string Puesto { get; set; }
    }
}
