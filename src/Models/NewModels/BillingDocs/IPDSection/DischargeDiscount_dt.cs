/*
 * Carries one discount amount as a double with a public getter and setter.
 */
namespace belmedor.api.Belmedor.Models.NewModels.BillingDocs.IPDSection
{
    public class DischargeDiscount_dt
    {
        public double discount { get; set; }
    }
}
