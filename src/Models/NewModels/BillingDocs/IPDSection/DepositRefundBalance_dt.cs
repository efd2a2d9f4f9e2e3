/*
 * Carries one remaining deposit amount as a double with a public getter and setter.
 */
namespace belmedor.api.Belmedor.Models.NewModels.BillingDocs.IPDSection
{
    public class DepositRefundBalance_dt
    {
        public double remainingdeposit { get; set; }
    }
}
