/*
 * Carries only an integer userid, which reads 0 when not set.
 */
using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.BillingDocs.OPDSection
{
    public class TempDelete_dt
    {
        public int userid { get; set; }
    }
}
