/*
 * A single row of four float totals: ssamount, ffvalue, rramount and net.
 */
using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    public class StockMISCompanySum_dt
    {
        public float ssamount { get; set; }
        public float ffvalue { get; set; }
        public float rramount { get; set; }
        public float net { get; set; }
    }
}
