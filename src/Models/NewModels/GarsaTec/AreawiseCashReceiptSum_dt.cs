/*
 * Holds three double totals, amount, discount and net, with no logic or checks.
 */
namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    public class AreawiseCashReceiptSum_dt
    {
        public double amount { get; set; }
        public double discount { get; set; }
        public double net { get; set; }
    }
}
