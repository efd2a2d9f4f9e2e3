/*
 * Combines inv_no, md_code, frequency, weeks and days with prodname and genericname; weeks is a
 * float and days an int, so fractional weeks fit but fractional days do not.
 */
namespace belmedor.api.Belmedor.Models.NewModels.BillingDocs.IPDSection
{
    public class MedicationOnDischargeSheetsSelect_dt
    {
        public int sn { get; set; }
        public string inv_no { get; set; }
        public int md_code { get; set; }
        public string frequency { get; set; }
        public float weeks { get; set; }
        public int days { get; set; }
        public string prodname { get; set; }
        public string genericname { get; set; }
    }
}
