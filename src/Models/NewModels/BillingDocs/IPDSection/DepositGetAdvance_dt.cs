/*
 * Carries one advance amount, stored as a double with a public getter and setter.
 */
namespace belmedor.api.Belmedor.Models.NewModels.BillingDocs.IPDSection
{
    public class DepositGetAdvance_dt
    {
        public double advamt { get; set; }
    }
}
