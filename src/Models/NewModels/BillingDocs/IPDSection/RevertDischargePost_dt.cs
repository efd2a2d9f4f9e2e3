/*
 * Has the same three properties as RevertDepositRefundPost_dt, firm, ddate and vr_type, declared
 * in a different order.
 */
using System;
using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.BillingDocs.IPDSection
{
    public class RevertDischargePost_dt
    {
        public int firm { get; set; }
        public DateTime ddate { get; set; }
        public string vr_type { get; set; }
    }
}
