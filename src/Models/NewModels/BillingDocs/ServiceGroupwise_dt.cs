/*
 * Declares two single-value holders, one with a double duepaid and one with an int cnt, each
 * reading zero when unset.
 */
using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.BillingDocs
{
    public class ServiceGroupwiseSalesDue_dt
    {
        public double duepaid { get; set; }
    }
    public class ServiceGroupwisePatientCount_dt
    {
        public int cnt { get; set; }
    }
}
