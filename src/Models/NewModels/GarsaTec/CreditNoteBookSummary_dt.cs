/*
 * Holds one row of flat fields: int codes, a DateTime ddate with a separate string bs_date, double
 * money values, and user, login and session ints.
 */
using System;
using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    public class CreditNoteBookSummary_dt
    {
        public int sn { get; set; }
        public bool paid_checked { get; set; }
        public int rep_code { get; set; }
        public int comp_code { get; set; }
        /// <summary>
        /// ddate is a DateTime and bs_date is a separate string, and no code here keeps them in
        /// step.
        /// </summary>
        public DateTime ddate { get; set; }
        /// <summary>
        /// age is stored as given and is not derived from ddate.
        /// </summary>
        public int age { get; set; }
        public string cr_no { get; set; }
        public int pt_code { get; set; }
        public double amount { get; set; }
        public double discount { get; set; }
        public double vat { get; set; }
        public int ac_code { get; set; }
        public string salestype { get; set; }
        public string naration { get; set; }
        public string billtime { get; set; }
        public string bs_date { get; set; }
        /// <summary>
        /// net is a plain property and is not computed from amount, discount or vat here.
        /// </summary>
        public double net { get; set; }
        public string particular { get; set; }
        public string contra { get; set; }
        public string username { get; set; }
        public bool ipd { get; set; }
        public string ref_no { get; set; }
        public double cc_charge { get; set; }
        public double cc_free { get; set; }
        public int userid { get; set; }
        public int login_id { get; set; }
        public int session_id { get; set; }
        public double copay { get; set; }
    }
}
