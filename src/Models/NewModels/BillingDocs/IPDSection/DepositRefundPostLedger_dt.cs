/*
 * Carries three values together: a DateTime date, a date held as a string, and a posted flag that
 * defaults to false.
 */
using System;

namespace belmedor.api.Belmedor.Models.NewModels.BillingDocs.IPDSection
{
    public class DepositRefundPostLedger_dt
    {
        public DateTime ad_date { get; set; }
        public string bs_date { get; set; }
        public bool posted { get; set; }
    }
}
