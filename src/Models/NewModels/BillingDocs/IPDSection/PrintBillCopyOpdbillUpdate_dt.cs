/*
 * Carries a single string inv_no, which is null until it is set.
 */
using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.BillingDocs.IPDSection
{
    public class PrintBillCopyOpdbillUpdate_dt
    {
        public string inv_no { get; set; }
    }
}
