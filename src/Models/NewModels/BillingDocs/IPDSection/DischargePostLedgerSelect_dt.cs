/*
 * Carries five values together: a DateTime date, a date held as a string, an integer count, a
 * posted flag, and the fy string.
 */
using System;

namespace belmedor.api.Belmedor.Models.NewModels.BillingDocs.IPDSection
{
    public class DischargePostLedgerSelect_dt
    {
        public DateTime ddate { get; set; }
        public string bs_date { get; set; }
        public int cnt { get; set; }
        public bool posted { get; set; }
        public string fy { get; set; }
    }
}
