/*
 * One row per billtime text with an int cnt and four float totals: totalamount, totaldiscount,
 * totalvat and net.
 */
namespace belmedor.api.Belmedor.Models.NewModels.BillingDocs
{
    public class SalesSummaryTimeWiseReport_dt
    {
        public string billtime { get; set; }
        public int cnt { get; set; }
        public float totalamount { get; set; }
        public float totaldiscount { get; set; }
        public float totalvat { get; set; }
        public float net { get; set; }

    }
}
