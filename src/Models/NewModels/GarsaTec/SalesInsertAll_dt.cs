/*
 * Holds one sale's values as plain auto-properties with no logic, so each is sent as the caller
 * set it. An unset member keeps its C# default: 0 for numbers, false for flags, and null for
 * strings and the nullable dates. Money members are decimal, so sums such as amount, DISCOUNT and
 * roundoff carry no binary rounding. The last three members name the user session.
 */
using System;
using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    /// <summary>
    /// A whole sale as sp_SalesInsertFromtempSalrec takes it (one property per parameter): the
    /// bill's header and the user session whose cart lines (tempsalrec) become the bill's
    /// lines.
    /// </summary>
    public class SalesInsertAll_dt
    {
        public int firm { get; set; }
        /// <summary>
        /// A plain DateTime, unlike DUEDATE, ORD_DATE, CN_DATE, tran_date and challan_date, so it
        /// can never be null: left unset it holds DateTime.MinValue rather than an empty value.
        /// </summary>
        public DateTime ddate { get; set; }
        public string fy { get; set; }
        public string inv_no { get; set; }
        public string salestype { get; set; }
        public int rep_code { get; set; }
        public string billon { get; set; }
        public bool department { get; set; }
        public string sl_type { get; set; }
        public bool bulk { get; set; }
        public decimal truerate { get; set; }
        public int reserved_qty { get; set; }
        public int reserved_free { get; set; }
        public int hospid { get; set; }
        public int pt_code { get; set; }
        public decimal amount { get; set; }
        public int cases { get; set; }
        public int refid { get; set; }
        public int compcode { get; set; }
        public string TRANSPORT { get; set; }
        public string NOTE { get; set; }
        public string FRIGHT_TYPE { get; set; }
        public string BILLTIME { get; set; }
        public string SERIES { get; set; }
        public string BOOKED_BY { get; set; }
        public string DOC_THRU { get; set; }
        public string SHIP_VIA { get; set; }
        public string ORD_NO { get; set; }
        public string CN_NO { get; set; }
        /// <summary>
        /// Nullable so that a bill with no due date can send null instead of a date; the same holds
        /// for ORD_DATE, CN_DATE, tran_date and challan_date.
        /// </summary>
        public Nullable<DateTime> DUEDATE { get; set; }
        public Nullable<DateTime> ORD_DATE { get; set; }
        public Nullable<DateTime> CN_DATE { get; set; }
        /// <summary>
        /// DISCOUNT, FREIGHT, vat and the other money members here are decimal, whereas
        /// SalesReturnInsert_dt keeps amount, vat and discount as double, so copying a value
        /// between the two types needs an explicit cast in either direction.
        /// </summary>
        public decimal DISCOUNT { get; set; }
        public decimal FREIGHT { get; set; }
        public decimal vat { get; set; }
        public decimal TENDER { get; set; }
        public decimal CHANGE { get; set; }
        public bool MEMBER { get; set; }
        public bool POSTED { get; set; }
        public bool ipd { get; set; }
        public decimal scheme { get; set; }
        public int ipdno { get; set; }
        public int sm_code { get; set; }
        public int vat_type { get; set; }
        public bool opd { get; set; }
        public bool bulk_issue { get; set; }
        public int bulk_code { get; set; }
        public bool bulk_post { get; set; }
        public Nullable<DateTime> tran_date { get; set; }
        public decimal CLAIM { get; set; }
        public decimal rd { get; set; }
        public decimal extra { get; set; }
        public decimal paid { get; set; }
        public int dm_code { get; set; }
        public int dp_id { get; set; }
        public decimal cc_charge { get; set; }
        public decimal cc_free { get; set; }
        public string paymode { get; set; }
        public string ref_code { get; set; }
        public string ref_no { get; set; }
        public decimal cash { get; set; }
        public decimal card { get; set; }
        public int billingon { get; set; }
        public decimal disc_pc { get; set; }
        public string reqby { get; set; }
        public string appby { get; set; }
        public string tel_no { get; set; }
        public decimal roundoff { get; set; }
        public string naration { get; set; }
        public string prescription_no { get; set; }
        public decimal taxable_amount { get; set; }
        public string bedno { get; set; }
        public bool discount_print { get; set; }
        public bool insurance { get; set; }
        public bool safemohter { get; set; }
        public string challan_no { get; set; }
        public Nullable<DateTime> challan_date { get; set; }
        public int div_id { get; set; }
        public string CounterName { get; set; }
        public decimal vat_free { get; set; }
        public int tokennumber { get; set; }
        public int bank_code { get; set; }
        public string claim_code { get; set; }
        public int card_code { get; set; }
        public int discount_id { get; set; }
        public int freight_code { get; set; }
        public int reward_point { get; set; }
        public int prev_reward { get; set; }
        public int pay_reward { get; set; }
        public decimal redeem_amount { get; set; }
        public string trace_id { get; set; }
        public bool ssf { get; set; }
        public decimal insurance_amount { get; set; }
        public decimal ssf_pc { get; set; }
        public int scheme_id { get; set; }
        public int product_scheme_id { get; set; }
        public int branchcode { get; set; }
        /// <summary>
        /// userid, login_id and session_id together pick the session whose tempsalrec rows become
        /// the bill's lines. A wrong value in any one of them points at another session's rows, or
        /// at none.
        /// </summary>
        public int userid { get; set; }
        public int login_id { get; set; }
        public int session_id { get; set; }
    }
}
