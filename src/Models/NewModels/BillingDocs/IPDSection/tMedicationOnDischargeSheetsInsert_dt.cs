/*
 * Holds md_code, frequency, weeks, days and userid; unlike MedicationOnDischargeSheetsSelect_dt it
 * has neither inv_no nor sn.
 */
namespace belmedor.api.Belmedor.Models.NewModels.BillingDocs.IPDSection
{
    public class tMedicationOnDischargeSheetsInsert_dt
    {
        public int md_code { get; set; }
        public string frequency { get; set; }
        public float weeks { get; set; }
        public int days { get; set; }
        public int userid { get; set; }
    }
}
