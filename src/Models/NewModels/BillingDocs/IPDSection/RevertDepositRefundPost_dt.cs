/*
 * Holds a DateTime ddate, an integer firm and a string vr_type, with no validation.
 */
using System;
using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.BillingDocs.IPDSection
{
    public class RevertDepositRefundPost_dt
    {
        public DateTime ddate { get; set; }
        public int firm { get; set; }
        public string vr_type { get; set; }
    }
}
