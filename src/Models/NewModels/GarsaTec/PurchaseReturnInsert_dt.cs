/*
 * Bundles the header of one purchase return for sp_PurchaseReturnInsertFromtempSalrec. The
 * returned lines are not part of this type; the procedure reads them from tempsalrec, so those
 * rows must be staged under the same userid, login_id and session_id before this call.
 */
using System;

namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    /// <summary>
    /// Parameters of sp_PurchaseReturnInsertFromtempSalrec, one property for each parameter: the
    /// purchase return header; the lines come from the user's tempsalrec rows (userid, login_id,
    /// session_id).
    /// </summary>
    public class PurchaseReturnInsert_dt
    {
        public DateTime ddate { get; set; }
        public string fy { get; set; }
        public int comp_code { get; set; }
        /// <summary>
        /// inv_no, mrn and bill_no are three separate document numbers, and this type sets none of
        /// them itself.
        /// </summary>
        public string inv_no { get; set; }
        public int firm { get; set; }
        public string mrn { get; set; }
        public string bill_no { get; set; }
        public DateTime bill_date { get; set; }
        public int pt_code { get; set; }
        public double amount { get; set; }
        public double discount { get; set; }
        public double vat { get; set; }
        public double freight { get; set; }
        public double excise { get; set; }
        public double cc_charge { get; set; }
        public double cc_free { get; set; }
        public string billtime { get; set; }
        public string remarks { get; set; }
        public bool posted { get; set; }
        public int bulk_code { get; set; }
        public bool bulk_issue { get; set; }
        public bool bulk_post { get; set; }
        public double scheme { get; set; }
        public double rd { get; set; }
        public double extra { get; set; }
        public double adjust { get; set; }
        public int vat_inc { get; set; }
        public int cc_inc { get; set; }
        public string salestype { get; set; }
        public double paid { get; set; }
        public int ac_code { get; set; }
        public string rebate_naration { get; set; }
        /// <summary>
        /// new is a C# keyword, so this flag takes a trailing underscore.
        /// </summary>
        public bool new_ { get; set; }
        public string cash { get; set; }
        public int div_id { get; set; }
        public bool bulk { get; set; }
        /// <summary>
        /// These three ids select the caller's tempsalrec rows, so they must match the values used
        /// when the lines were staged.
        /// </summary>
        public int userid { get; set; }
        public int login_id { get; set; }
        public int session_id { get; set; }
    }
}
