/*
 * A single totals row that pairs int quantities (ssqty, ssfree, rrqty, nqty) with float amounts
 * (ssamount, ffvalue, rramount, net), plus a userid.
 */
using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    public class StockMISPartyGetSum_dt
    {
        public int ssqty { get; set; }
        public float ssamount { get; set; }
        public int ssfree { get; set; }
        public float ffvalue { get; set; }
        public int rrqty { get; set; }
        public int nqty { get; set; }
        public float rramount { get; set; }
        public float net { get; set; }
        public int userid { get; set; }
    }
}
