/*
 * Carries the same eight properties as DischargeSheetDetailsInsert_dt plus a leading int sn; the
 * two classes share no base type, so a property added to one does not appear in the other.
 */
using System;

namespace belmedor.api.Belmedor.Models.NewModels.BillingDocs.IPDSection
{
    public class DischargeSheetDetailsSelect_dt
    {
        public int sn { get; set; }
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
