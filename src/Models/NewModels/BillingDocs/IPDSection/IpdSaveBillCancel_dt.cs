/*
 * Pairs a string inv_no with an int property named user.
 */
namespace belmedor.api.Belmedor.Models.NewModels.BillingDocs.IPDSection
{
    public class IpdSaveBillCancel_dt
    {
        public string inv_no { get; set; }
        public int user { get; set; }
    }
}
