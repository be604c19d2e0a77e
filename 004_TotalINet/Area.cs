/*
 * Holds one area record: an integer id, its description and a status stored as text.
 */
using System;


namespace Total.Models
{
   public class Area
    {
        public Int32 AreaId { get; set; }
        public String AreaDescripcion { get; set; }
        public String AreaEstatus { get; set; }
    }
}
