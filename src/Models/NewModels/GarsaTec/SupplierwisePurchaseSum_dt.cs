/*
 * Seven double totals with no logic. SupplierwisePurchaseDetailSum_dt extends this class with
 * freight, so a member added or renamed here changes the detail totals row too.
 */
namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    /// <summary>
    /// Totals row of sp_SupplierwisePurchaseSummarySum and sp_SupplierwisePurchaseReturnSum.
    /// </summary>
    public class SupplierwisePurchaseSum_dt
    {
        public double amount { get; set; }
        public double discount { get; set; }
        public double vat { get; set; }
        public double adjust { get; set; }
        public double cc_charge { get; set; }
        public double cc_free { get; set; }
        public double net { get; set; }
    }
}
