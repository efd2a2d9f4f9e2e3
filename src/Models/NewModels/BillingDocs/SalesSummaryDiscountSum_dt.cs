/*
 * Holds a single double, discount, as its only member.
 */
namespace belmedor.api.Belmedor.Models.NewModels.BillingDocs
{
    public class SalesSummaryDiscountSum_dt
    {
        public double discount { get; set; }
    }
}
