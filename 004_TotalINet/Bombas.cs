/*
 * Data holder for a pump number, its description and an island code.
 */
namespace Total.Models
{
    public class Bombas
    {
        public int NoBomba { get; set; }
        public string Descripcion { get; set; }

        public int CodigoIsla { get; set; }
    }
}
