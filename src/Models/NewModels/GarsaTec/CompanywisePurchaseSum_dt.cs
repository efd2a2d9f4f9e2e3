/*
 * Carries the one totals row that both the purchase-summary and the purchase-return sum procedures
 * return, so both fill the same seven double columns.
 */
namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    /// <summary>
    /// Totals row of sp_CompanywisePurchaseSummarySum and sp_CompanywisePurchaseReturnSum.
    /// </summary>
    public class CompanywisePurchaseSum_dt
    {
        public double amount { get; set; }
        public double discount { get; set; }
        public double vat { get; set; }
        public double cc_charge { get; set; }
        public double cc_free { get; set; }
        public double freight { get; set; }
        public double net { get; set; }
    }
}
