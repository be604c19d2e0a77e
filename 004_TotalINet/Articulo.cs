/*
 * Holds one article with its integer id, a text key and a text description.
 */
using System;


namespace Total.Models
{
   public class Articulo
    {
        public Int32 ArticuloId { get; set; }

        public String ArticuloClave { get; set; }

        public String ArticuloDescripcion { get; set; }

    }
}
