/*
 * Each row repeats the note-level values, such as cr_no, DDATE, total, discount, Net and
 * TotalAmountInWords, beside its own line values. So every row of one note carries the same
 * totals, and only the line members differ from row to row.
 */
using System;
using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    /// <summary>
    /// A line of a credit note with the note's totals, as sp_SalesRetunInvoiceDetails returns
    /// it for printing.
    /// </summary>
    public class SalesRetunInvoiceDetails_dt
    {
        public DateTime DDATE { get; set; }
        public string cr_no { get; set; }
        public int hospid { get; set; }
        public string pname { get; set; }
        public string inv_no { get; set; }
        public int MD_CODE { get; set; }
        public string Prodname { get; set; }
        /// <summary>
        /// Month and Year are strings, not numbers or a DateTime, so they hold whatever text the
        /// procedure returns and no date arithmetic can be done on them without parsing.
        /// </summary>
        public string Month { get; set; }
        public string Year { get; set; }
        public string unit { get; set; }
        public string batch { get; set; }
        public double qty { get; set; }
        public double free { get; set; }
        public double rate { get; set; }
        public double cc { get; set; }
        public double amount { get; set; }
        public double total { get; set; }
        public double discount { get; set; }
        public double Net { get; set; }
        public string TotalAmountInWords { get; set; }
        public string orgname { get; set; }
        public string p_type { get; set; }
        public string billtime { get; set; }
        public string note { get; set; }
        public string USERNAME { get; set; }
        public string bs_date { get; set; }
        public string firmname { get; set; }
        public string regno { get; set; }
        public string groupname { get; set; }
        public string ref_no { get; set; }
    }
}
