/*
 * Repeats every property of tMedicationOnDischargeSheetsInsert_dt and adds sn, prodname and
 * genericname; next to MedicationOnDischargeSheetsSelect_dt it has userid where that class has
 * inv_no.
 */
namespace belmedor.api.Belmedor.Models.NewModels.BillingDocs.IPDSection
{
    public class tMedicationOnDischargeSheetsSelect_dt
    {
        public int sn { get; set; }
        public int md_code { get; set; }
        public string frequency { get; set; }
        public float weeks { get; set; }
        public int days { get; set; }
        public int userid { get; set; }
        public string prodname { get; set; }
        public string genericname { get; set; }
    }
}
