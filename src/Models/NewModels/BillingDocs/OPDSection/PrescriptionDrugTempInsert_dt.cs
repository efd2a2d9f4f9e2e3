/*
 * Pairs a prescription_no string with an integer userid, which reads 0 when unset.
 */
using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.BillingDocs.OPDSection
{
    public class PrescriptionDrugTempInsert_dt
    {
        public string prescription_no { get; set; }
        public int userid { get; set; }
    }
}
