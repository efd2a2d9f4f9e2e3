/*
 * A single totals row with int ssqty, ssfree, rrqty and nqty and float ssamount, ffvalue, rramount
 * and net, without a userid.
 */
using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    public class StockMISproductSum_dt
    {
        public int ssqty { get; set; }
        public float ssamount { get; set; }
        public int ssfree { get; set; }
        public float ffvalue { get; set; }
        public int rrqty { get; set; }
        public int nqty { get; set; }
        public float rramount { get; set; }
        public float net { get; set; }
    }
}
