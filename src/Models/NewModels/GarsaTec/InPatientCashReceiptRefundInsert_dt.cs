/*
 * Collects the inputs for one in-patient cash refund, which sp_InPatientCashReceiptRefundInsert
 * records as an rbook receipt and two ledger lines in a single call. Every member except bank_date
 * is a string or a non-nullable value type, so each number and flag not set by the caller is sent
 * as its default.
 */
using System;

namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    /// <summary>
    /// Parameters of sp_InPatientCashReceiptRefundInsert, one property for each parameter of the
    /// procedure: the refund receipt (rbook) and the two ledger lines it posts.
    /// </summary>
    public class InPatientCashReceiptRefundInsert_dt
    {
        public DateTime ddate { get; set; }
        public string fy { get; set; }
        public string r_no { get; set; }
        public int pt_code { get; set; }
        public double amount { get; set; }
        public string vr_no { get; set; }
        public string naration { get; set; }
        public int user { get; set; }
        public int firm { get; set; }
        public string vr_type { get; set; }
        public string billtime { get; set; }
        public bool ipd { get; set; }
        public int ipdno { get; set; }
        public int hospid { get; set; }
        public bool opd { get; set; }
        public string r_type { get; set; }
        public double discount { get; set; }
        public string disc_naration { get; set; }
        public int ac_code { get; set; }
        public double paid { get; set; }
        public int comp_code { get; set; }
        public int sm_code { get; set; }
        public int rep_code { get; set; }
        /// <summary>
        /// bank_date is the only nullable member, so it alone can be sent empty; ddate always holds
        /// a date and reads DateTime.MinValue if never set.
        /// </summary>
        public DateTime? bank_date { get; set; }
        public string p_type { get; set; }
        public int card_code { get; set; }
        public bool ledger_posting { get; set; }
        public double tds { get; set; }
        public bool insurance { get; set; }
        public string bank_name { get; set; }
        public string cheque_no { get; set; }
        public int paytype { get; set; }
        public bool ssf { get; set; }
    }
}
