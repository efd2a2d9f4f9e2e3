/*
 * Wraps a single int cnt, which is zero when unset.
 */
namespace belmedor.api.Belmedor.Models.NewModels.BillingDocs.IPDSection
{
    public class IpdRegistrationRegisterCountSelectByDateRange_dt
    {
        public int cnt { get; set; }
    }
}
