/*
 * Same two members as PrescriptionDrugTempInsert_dt: a prescription_no string and an integer
 * userid.
 */
using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.BillingDocs.OPDSection
{
    public class PrescriptionServiceInsert_dt
    {
        public string prescription_no { get; set; }
        public int userid { get; set; }
    }
}
