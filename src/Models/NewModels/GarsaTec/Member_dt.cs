/*
 * Describes one member record in both directions: its properties feed the parameters of
 * sp_Member_Insert and sp_Member_Update, and sp_Member_Select fills the same properties back.
 * Every value-type member is Nullable, so a caller can leave any field unset, and the strings can
 * likewise be null.
 */
using System;

namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    /// <summary>
    /// A member as sp_Member_Insert and sp_Member_Update take it (one property per parameter)
    /// and sp_Member_Select returns it.
    /// </summary>
    public class Member_dt
    {
        public Nullable<DateTime> ddate { get; set; }
        public Nullable<int> orgid { get; set; }
        public Nullable<int> hospid { get; set; }
        public Nullable<int> dptid { get; set; }
        public string pname { get; set; }
        public string contact { get; set; }
        public string address { get; set; }
        public string sex { get; set; }
        /// <summary>
        /// relation holds text while relation_id holds a number; they are separate members and
        /// neither is derived from the other here.
        /// </summary>
        public string relation { get; set; }
        public string telephone { get; set; }
        public Nullable<bool> credit { get; set; }
        public Nullable<bool> locked { get; set; }
        public Nullable<bool> withheld { get; set; }
        /// <summary>
        /// crlimit and rem_balance are decimal rather than double, so amounts keep exact base-10
        /// values; for example, 0.1 stays exactly 0.1.
        /// </summary>
        public Nullable<decimal> crlimit { get; set; }
        public string p_type { get; set; }
        public string m_type { get; set; }
        public Nullable<int> pid { get; set; }
        public Nullable<DateTime> dob { get; set; }
        public string remarks { get; set; }
        public Nullable<bool> member { get; set; }
        public Nullable<int> hospid1 { get; set; }
        public Nullable<int> firm { get; set; }
        public Nullable<int> ac_code { get; set; }
        public string payfrom { get; set; }
        public string martialstatus { get; set; }
        public string occupation { get; set; }
        public string email { get; set; }
        /// <summary>
        /// dis_id is a byte, so it can hold only 0 to 255, and a larger id does not fit.
        /// </summary>
        public Nullable<byte> dis_id { get; set; }
        public string regno { get; set; }
        public Nullable<int> discount_id { get; set; }
        public Nullable<int> nagar_vdc_id { get; set; }
        public Nullable<int> ethinic_code { get; set; }
        public string wardno { get; set; }
        public Nullable<int> member_name_id { get; set; }
        public Nullable<int> army_type_id { get; set; }
        public Nullable<int> rank_id { get; set; }
        public Nullable<int> pension_id { get; set; }
        public Nullable<int> units_id { get; set; }
        public Nullable<int> relation_id { get; set; }
        public string soilder { get; set; }
        public string policyid { get; set; }
        public string patient_type { get; set; }
        public string ref_code { get; set; }
        /// <summary>
        /// claim_code is an int here, while InsuraceSalesReport_dt carries claim_code as a string.
        /// </summary>
        public Nullable<int> claim_code { get; set; }
        public Nullable<bool> print_card { get; set; }
        public Nullable<decimal> rem_balance { get; set; }
        public Nullable<bool> baby { get; set; }
        public Nullable<bool> ssf { get; set; }
        public string pcode { get; set; }
        public string nid { get; set; }
        public string patient_source { get; set; }
        public string cont_phone { get; set; }
    }
}
