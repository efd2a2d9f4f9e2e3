/*
 * Holds a single text value, particular, in a settable property with no logic.
 */
namespace belmedor.api.Belmedor.Models.NewModels.BillingDocs.IPDSection
{
    public class BedTransferSelectBedRackParticular_dt
    {
        public string particular { get; set; }
    }
}
