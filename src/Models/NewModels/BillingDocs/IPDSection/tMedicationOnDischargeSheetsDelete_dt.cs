/*
 * Carries only an sn and a userid, both ints that default to zero.
 */
namespace belmedor.api.Belmedor.Models.NewModels.BillingDocs.IPDSection
{
    public class tMedicationOnDischargeSheetsDelete_dt
    {
        public int sn { get; set; }
        public int userid { get; set; }
    }
}
