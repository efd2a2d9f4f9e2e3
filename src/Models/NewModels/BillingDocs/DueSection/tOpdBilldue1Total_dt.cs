/*
 * Holds two doubles, invamt and due, and neither is derived from the other.
 */
using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.BillingDocs.DueSection
{
    public class tOpdBilldue1Total_dt
    {
        public double invamt { get; set; }
        public double due { get; set; }
    }
}
