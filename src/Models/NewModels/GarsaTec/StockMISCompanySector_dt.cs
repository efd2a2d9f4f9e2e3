/*
 * One row keyed by code and particular text. It has float sales, salretu, salretuexp and net
 * values and a userid.
 */
using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    public class StockMISCompanySector_dt
    {
        public int code { get; set; }
        public string particular { get; set; }
        public float sales { get; set; }
        public float salretu { get; set; }
        public float salretuexp { get; set; }
        public float net { get; set; }
        public int userid { get; set; }
    }
}
