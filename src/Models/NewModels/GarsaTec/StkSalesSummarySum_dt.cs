/*
 * A single result row with two double totals, totalstvalue and totalslvalue.
 */
using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    public class StkSalesSummarySum_dt
    {
        public double totalstvalue { get; set; }
        public double totalslvalue { get; set; }
    }
}
