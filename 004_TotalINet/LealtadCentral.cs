/*
 * Plain record of short lowercase text fields plus four int fields (cod, tel, codext, CodVal). It
 * has no checks; unset fields stay zero or null.
 */
namespace Total.Models
{
    public class LealtadCentral
    {
        public int cod { get; set; }
        public string den { get; set; }
        public string dom { get; set; }
        public string col { get; set; }
        public string del { get; set; }
        public string ciu { get; set; }
        public string est { get; set; }
        public int tel { get; set; }
        public string rfc { get; set; }
        public int codext { get; set; }
        public int CodVal { get; set; }
    }
}
