/*
 * Carries one total as a float, single precision unlike the double totals in the sibling models.
 */
namespace belmedor.api.Belmedor.Models.NewModels.BillingDocs.IPDSection
{
    public class DischargeRefund_dt
    {
        public float total { get; set; }
    }
}
