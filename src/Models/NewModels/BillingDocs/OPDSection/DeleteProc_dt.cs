/*
 * Carries one prescription_no string; it stays null unless set.
 */
using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.BillingDocs.OPDSection
{
    public class DeleteProc_dt
    {
        public string prescription_no { get; set; }
    }
}
