/*
 * One row keyed by code and particular text. It has int ssqty, ssfree, rrqty and nqty and float
 * ssamount, ffvalue, rramount and net, and carries no userid.
 */
using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    public class StockMISProductSector_dt
    {
        public int code { get; set; }
        public string particular { get; set; }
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
