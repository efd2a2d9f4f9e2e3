/*
 * One product row within a company, with the same int quantity and float amount columns as the
 * party totals row. It adds a float retu_per and a userid. retu_per is stored as given, not
 * computed from rrqty and ssqty.
 */
using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    public class StockMISPartyGet_dt
    {
        public int compcode { get; set; }
        public string compname { get; set; }
        public int md_code { get; set; }
        public string prodname { get; set; }
        public int ssqty { get; set; }
        public float ssamount { get; set; }
        public int ssfree { get; set; }
        public float ffvalue { get; set; }
        public int rrqty { get; set; }
        public int nqty { get; set; }
        public float rramount { get; set; }
        public float net { get; set; }
        public float retu_per { get; set; }
        public int userid { get; set; }
    }

}
