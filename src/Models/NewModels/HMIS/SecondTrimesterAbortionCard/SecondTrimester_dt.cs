/*
 * Data classes for a second trimester abortion card. SecondTrimester_dt is one flat record for a
 * hospid. It holds screening flags, then two parallel procedure sections whose fields mostly carry
 * de_ and mi_ prefixes, then post-procedure vitals, discharge, follow-up and complication fields.
 * MisoprostolDoses_dt is a separate small record of a date, a dose time and findings, also
 * carrying hospid. Neither class has behaviour, so filling one section and leaving the other empty
 * is up to the calling code.
 */
using System;
using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.HMIS.SecondTrimesterAbortionCard
{
    public class SecondTrimester_dt
    {
        public int hospid { get; set; }
        public string diagnosis { get; set; }
        /// <summary>
        /// The screening questions are independent bools defaulting to false, so an unanswered
        /// question reads as no.
        /// </summary>
        public bool insomnia { get; set; }
        public bool sleepness { get; set; }
        public bool fatigue { get; set; }
        public bool guilty { get; set; }
        public bool indecisive { get; set; }
        public bool excited { get; set; }
        public bool withdrawn { get; set; }
        public bool useless { get; set; }
        public bool childcare { get; set; }
        public bool selfharm { get; set; }
        public bool another_person_baby { get; set; }
        public string history_taker { get; set; }
        public string rape_incest { get; set; }
        public string virus_diseases { get; set; }
        public bool iufd { get; set; }
        public bool anomaly { get; set; }
        public bool other_condition { get; set; }
        public string other_conditionname { get; set; }
        public string de_misoprostol { get; set; }
        /// <summary>
        /// first_dose and repeat_dose each pair with a findings string, and all four are free text.
        /// </summary>
        public string first_dose { get; set; }
        public string first_dose_finding { get; set; }
        public string repeat_dose { get; set; }
        public string repeat_dose_finding { get; set; }
        public bool med_induction { get; set; }
        public string med_induction_reason { get; set; }
        public bool ibuprofen { get; set; }
        public bool pethidine { get; set; }
        public bool diazepam { get; set; }
        public bool antibiotic { get; set; }
        public string other_medicine { get; set; }
        /// <summary>
        /// de_datetime is one string for date and time, unlike the later events that split a
        /// DateTime? date from a string time.
        /// </summary>
        public string de_datetime { get; set; }
        public bool para_block { get; set; }
        public string canula_size { get; set; }
        public string de_bloodloss_qty { get; set; }
        public string procedure_duration { get; set; }
        public bool placenta_checked { get; set; }
        public bool de_complete { get; set; }
        public string de_incomplete_reason { get; set; }
        public bool calvarium { get; set; }
        public bool spine { get; set; }
        public bool upper_limb { get; set; }
        public bool lower_limb { get; set; }
        /// <summary>
        /// de_fetal_foot_length is a double and de_consistentweeks an int, each stored as given; no
        /// weeks value is computed from the length here.
        /// </summary>
        public double de_fetal_foot_length { get; set; }
        public int de_consistentweeks { get; set; }
        public bool digoxin { get; set; }
        public string digoxin_dose { get; set; }
        /// <summary>
        /// Each event is a nullable DateTime? date with a separate string time, such as
        /// digoxin_date and digoxin_time. Null means no date, and the time string is not checked
        /// against it.
        /// </summary>
        public DateTime? digoxin_date { get; set; }
        public string digoxin_time { get; set; }
        public DateTime? mifepristone_date { get; set; }
        public string mifepristone_time { get; set; }
        /// <summary>
        /// mi_misoprostol is text while mi_misoprostol_count is an int, so the count is held apart
        /// from the description.
        /// </summary>
        public string mi_misoprostol { get; set; }
        public int mi_misoprostol_count { get; set; }
        /// <summary>
        /// de_from_mi records a bool and de_from_mi_reason its text, and nothing here requires the
        /// reason when the flag is true.
        /// </summary>
        public bool de_from_mi { get; set; }
        public string de_from_mi_reason { get; set; }
        public bool mi_pain_mgmt { get; set; }
        public bool repeat_ibuprofen { get; set; }
        public DateTime? fetus_expulsion_date { get; set; }
        public string fetus_expulsion_time { get; set; }
        public DateTime? placenta_expulsion_date { get; set; }
        public string placenta_expulsion_time { get; set; }
        public bool placenta_complete { get; set; }
        /// <summary>
        /// placenta_complete and placenta_reatined are independent bools, so both or neither may be
        /// true.
        /// </summary>
        public bool placenta_reatined { get; set; }
        public bool managed_by_mva { get; set; }
        public bool misoprostol { get; set; }
        public string mi_bloodloss_qty { get; set; }
        /// <summary>
        /// These mirror de_bloodloss_qty, de_fetal_foot_length and de_consistentweeks above, with
        /// the same types.
        /// </summary>
        public double mi_fetal_foot_length { get; set; }
        public int mi_consistentweeks { get; set; }
        public string post_bp { get; set; }
        public string post_pulse { get; set; }
        public string post_temperature { get; set; }
        public string post_resp_rate { get; set; }
        public bool abdomen_tender { get; set; }
        public bool abdomen_guarding { get; set; }
        public string vaginal_bleeding { get; set; }
        /// <summary>
        /// pad_soakage_no is an int that reads 0 when not given.
        /// </summary>
        public int pad_soakage_no { get; set; }
        public string referral_reason { get; set; }
        public DateTime? discharge_date { get; set; }
        public string discharge_time { get; set; }
        public DateTime? followup_date { get; set; }
        public string followup_time { get; set; }
        /// <summary>
        /// complication_date and complication_time follow the same split of nullable date and
        /// string time; heavy_bleeding through other_complication are separate flags.
        /// </summary>
        public DateTime? complication_date { get; set; }
        public string complication_time { get; set; }
        public bool heavy_bleeding { get; set; }
        public bool infection { get; set; }
        public bool uterine { get; set; }
        public bool other_complication { get; set; }
        public string other_complication_details { get; set; }
        public string complication_outcome { get; set; }
        public string referred_facility { get; set; }

    }
    /// <summary>
    /// Each dose is a row with a nullable ddate, a string dose_time and findings. Rows share only
    /// hospid and have no sequence field, so their order is whatever the caller keeps.
    /// </summary>
    public class MisoprostolDoses_dt
    {
        public int hospid { get; set; }
        public DateTime? ddate { get; set; }
        public string dose_time { get; set; }
        public string findings { get; set; }
    }
}
