/*
 * Plain auto-properties with no logic, so unset members keep their C# defaults, and ddate, which
 * is not nullable, is DateTime.MinValue when unset. Unlike SalesInsertAll_dt, it mixes types:
 * amount, vat, discount, cc_charge, cc_free and scheme are double, while paid, rd, claim, extra
 * and the later totals are decimal. Moving a value between the two groups therefore needs an
 * explicit cast.
 */
using System;
using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    /// <summary>
    /// A sales return as sp_SalesReturnInsert takes it (one property per parameter): the credit
    /// note's header and the user session whose staged lines (tsalretuDet) become its lines;
    /// api/SalesReturnInsertInvoicewise and api/SalesReturnInsertBoth pass it to
    /// sp_SalesReturnInsertInvoicewise.
    /// </summary>
    public class SalesReturnInsert_dt
    {
        public DateTime ddate { get; set; }
        public string fy { get; set; }
        public string inv_no { get; set; }
        public int firm { get; set; }
        public int hospid { get; set; }
        public int pt_code { get; set; }
        public double amount { get; set; }
        public double vat { get; set; }
        public double discount { get; set; }
        public double cc_charge { get; set; }
        public double cc_free { get; set; }
        public int ac_code { get; set; }
        public string naration { get; set; }
        public int rep_code { get; set; }
        public int userid { get; set; }
        public string note { get; set; }
        public string billtime { get; set; }
        public string salestype { get; set; }
        public int comp_code { get; set; }
        public string series { get; set; }
        public bool member { get; set; }
        public bool posted { get; set; }
        public bool ipd { get; set; }
        public int ipdno { get; set; }
        public double scheme { get; set; }
        public int vat_type { get; set; }
        public int sm_code { get; set; }
        public bool opd { get; set; }
        public decimal paid { get; set; }
        public decimal rd { get; set; }
        public decimal claim { get; set; }
        public decimal extra { get; set; }
        public int dp_id { get; set; }
        public int dm_code { get; set; }
        public bool department { get; set; }
        public decimal taxable_amount { get; set; }
        public decimal roundoff { get; set; }
        public string bedno { get; set; }
        public string prev_no { get; set; }
        public bool new_ { get; set; }
        public int div_id { get; set; }
        public decimal prev_amount { get; set; }
        public decimal freight { get; set; }
        public decimal vat_free { get; set; }
        public bool insurance { get; set; }
        /// <summary>
        /// A branch code; the procedure declares @branchcode datetime, and SQL Server converts the
        /// number.
        /// </summary>
        public int branchcode { get; set; }
        public string ref_no { get; set; }
        public decimal sales_rate { get; set; }
        /// <summary>
        /// bulk is an int here but a bool in SalesInsertAll_dt, so a value can't be assigned from
        /// one type to the other without a conversion.
        /// </summary>
        public int bulk { get; set; }
        public int ncommitted { get; set; }
        public bool locked { get; set; }
        public bool reserved { get; set; }
        public int salrec_sn { get; set; }
        /// <summary>
        /// userid, login_id and session_id must match the values the lines were staged with through
        /// TempsalretuInsert_dt, which carries the same three members; otherwise another session's
        /// lines, or none, are picked.
        /// </summary>
        public int login_id { get; set; }
        public int session_id { get; set; }
    }
}
