/*
 * Puts a receipt's own columns and the inherited sum columns in one object, so a single list
 * carries both. The code columns come with their names (comp_code with compname, rep_code with
 * repname, div_id with division_name), so a row shows both.
 */
using System;

namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    /// <summary>
    /// One receipt of the cash receipt book (sp_CashReceiptBookSummary, read from tRbook), with the
    /// totals of the book's sum row for that receipt.
    /// </summary>
    public class CashReceiptBookSummary_dt : CashReceiptBookSum_dt
    {
        public int sn { get; set; }
        public int comp_code { get; set; }
        public string compname { get; set; }
        public string bs_bank_date { get; set; }
        /// <summary>
        /// DDATE is a DateTime, while bs_date and bs_bank_date are text, in the same way that
        /// ad2bs_dt keeps the second calendar.
        /// </summary>
        public DateTime DDATE { get; set; }
        public int age { get; set; }
        public string fy { get; set; }
        public string r_no { get; set; }
        public int pt_code { get; set; }
        public string vr_no { get; set; }
        public string naration { get; set; }
        public int user { get; set; }
        public int firm { get; set; }
        public string vr_type { get; set; }
        public string billtime { get; set; }
        public string docno { get; set; }
        public bool ipd { get; set; }
        public string bs_date { get; set; }
        public string username { get; set; }
        public string particular { get; set; }
        public string acname { get; set; }
        /// <summary>
        /// due is decimal, unlike the double amounts of CashReceiptEditUpdate_dt, so it holds money
        /// values exactly.
        /// </summary>
        public decimal due { get; set; }
        public int paytype { get; set; }
        public bool ledger_posting { get; set; }
        public string bank_name { get; set; }
        public string cheque_no { get; set; }
        public int rep_code { get; set; }
        public string repname { get; set; }
        public int div_id { get; set; }
        public string division_name { get; set; }
    }
}
