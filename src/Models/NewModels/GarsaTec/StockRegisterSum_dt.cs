/*
 * A single totals row of double nq_in, nq_out, nbal and nfree values.
 */
using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    public class StockRegisterSum_dt
    {
        public double nq_in { get; set; }
        public double nq_out { get; set; }
        public double nbal { get; set; }
        public double nfree { get; set; }
    }
}
