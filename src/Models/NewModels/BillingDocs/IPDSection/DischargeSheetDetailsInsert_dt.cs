/*
 * Holds eight settable values (one DateTime, two ints, five strings) as one mutable object; until
 * assigned, strings stay null, ints zero and ddate DateTime.MinValue.
 */
using System;

namespace belmedor.api.Belmedor.Models.NewModels.BillingDocs.IPDSection
{
    public class DischargeSheetDetailsInsert_dt
    {
        public DateTime ddate { get; set; }
        public string inv_no { get; set; }
        public int ipdno { get; set; }
        public string title { get; set; }
        public string result { get; set; }
        public string form_type { get; set; }
        public string form_group { get; set; }
        public int userid { get; set; }
    }
}
