/*
 * Groups four double totals, amount, discount, tds and net; none is computed from the others here.
 */
namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    public class CashReceiptBookSum_dt
    {
        public double amount { get; set; }
        public double discount { get; set; }
        public double tds { get; set; }
        public double net { get; set; }
    }
}
