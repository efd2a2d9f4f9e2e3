/*
 * Flat property bag of one claim record's values with no logic or checks, so each member holds
 * exactly what a caller or binder assigns. Unassigned members keep their type defaults: null for
 * strings, 0 for numbers, false for flags and DateTime.MinValue for the three DateTime members.
 */
using System;
using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.BillingDocs.OPDSection
{
    public class InsuranceClaimCodeSelect_dt
    {
        public int prefix { get; set; }
        /// <summary>
        /// claim_code is an integer here, while ssf_claim_code and ssf_claim_id below are strings,
        /// so leading zeros survive only in those two.
        /// </summary>
        public int claim_code { get; set; }
        public bool ssf { get; set; }
        public int hospid { get; set; }
        /// <summary>
        /// ddate is a DateTime, while exp_date and last_visit are strings whose text is kept in
        /// whatever format it arrives.
        /// </summary>
        public DateTime ddate { get; set; }
        public string inv_no { get; set; }
        public int userid { get; set; }
        public bool emergency { get; set; }
        public bool ipd { get; set; }
        public double insurance_balance { get; set; }
        public int ageday { get; set; }
        public string billtime { get; set; }
        public string exp_date { get; set; }
        public string last_visit { get; set; }
        public int scheme_id { get; set; }
        public string schemename { get; set; }
        public double ssf_pc { get; set; }
        public string ssf_claim_code { get; set; }
        public bool ssf_claim_post { get; set; }
        public string icdcode { get; set; }
        public string ssf_claim_id { get; set; }
        public bool fileupload { get; set; }
        public bool ssf_post { get; set; }
        public int scheme_product_id { get; set; }
        public string resultcontentstring { get; set; }
        public string outcome { get; set; }
        public int servid { get; set; }
        public int grpid { get; set; }
        public string error_code { get; set; }
        public string errormessage { get; set; }
        /// <summary>
        /// error_date and dischargedate are non-nullable, so a record with no error or discharge
        /// still carries DateTime.MinValue rather than null.
        /// </summary>
        public DateTime error_date { get; set; }
        public int refid { get; set; }
        public string jsontext { get; set; }
        public string employerid { get; set; }
        public string admitted { get; set; }
        public string woundcondition { get; set; }
        public string injuredbodypart { get; set; }
        public string isdisable { get; set; }
        public string isdead { get; set; }
        public string accidentdescription { get; set; }
        public string reasonofsickness { get; set; }
        public string dischargetype { get; set; }
        public string dischargesummary { get; set; }
        public DateTime dischargedate { get; set; }
        /// <summary>
        /// These condition members are strings rather than bools, so any text may appear and
        /// nothing is coerced to true or false.
        /// </summary>
        public string cancer { get; set; }
        public string hiv { get; set; }
        public string heartattack { get; set; }
        public string highbp { get; set; }
        public string diabetes { get; set; }
        public string reg_inv_no { get; set; }
        public double reg_amount { get; set; }
        public string nmcno { get; set; }
        public int dailynumber { get; set; }
        public string visit_type { get; set; }
        public string icdcode1 { get; set; }
        public string information_explanation { get; set; }
        public string registration_no { get; set; }
        public string new_icdcode { get; set; }
        public string groupname { get; set; }
        public string referer { get; set; }
        public string disease { get; set; }
        public string new_disease { get; set; }
    }
}
