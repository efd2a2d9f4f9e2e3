/*
 * Holds one past eye history record as a flat property bag: a DateTime, two ints and a long run of
 * strings, with no logic, validation or conversion of its own. Most fields come in repeated
 * groups, usually a tick and a time, sometimes with a type, name, number, medicine, medication,
 * disease or specify value. Many groups are declared once with an _od suffix and again with an _os
 * suffix. The class enforces no link between a tick and its time, or between the two sides, so any
 * such pairing is up to the code that fills and reads it.
 */
using System;
using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.EyeDocs.PivotTitle
{
    /// <summary>
    /// Has only the implicit parameterless constructor and public get/set auto-properties. A new
    /// instance therefore starts with ddate at DateTime.MinValue, clusterno and kesid at 0, and
    /// every string null, and fields can be set in any order.
    /// </summary>
    public class PastEyeHistoryPivot_dt
    {

        /// <summary>
        /// A plain DateTime whose Kind is whatever the assigned value carries, since nothing here
        /// converts it. If it is never set, it stays DateTime.MinValue rather than null.
        /// </summary>
        public DateTime ddate { get; set; }

        /// <summary>
        /// Kept as a string, not a number, so leading zeros or letters survive exactly as assigned,
        /// and it can be null, unlike the two int fields that follow.
        /// </summary>
        public string mrdno { get; set; }

        /// <summary>
        /// A non-nullable int, so a value that was never set reads as 0 and cannot be told apart
        /// from an explicit 0. No range check is made, so negative values are accepted.
        /// </summary>
        public int clusterno { get; set; }

        /// <summary>
        /// Same rules as clusterno: defaults to 0, is never null and takes any int, including
        /// negatives.
        /// </summary>
        public int kesid { get; set; }

        /// <summary>
        /// Side-level past-problem values. The per-condition tick fields below are separate
        /// strings, and nothing keeps them consistent with these.
        /// </summary>
        public string pastprob_od { get; set; }

        public string pastprob_os { get; set; }

        /// <summary>
        /// Each past condition follows a tick-then-time pattern per side: glaucoma_od_tick with
        /// glaucoma_od_time, then the same pair for _os. Both are free text, so a time can be
        /// stored without its tick, or a tick without its time.
        /// </summary>
        public string glaucoma_od_tick { get; set; }

        public string glaucoma_od_time { get; set; }

        public string glaucoma_os_tick { get; set; }

        public string glaucoma_os_time { get; set; }

        public string cataract_od_tick { get; set; }

        public string cataract_od_time { get; set; }

        public string cataract_os_tick { get; set; }

        public string cataract_os_time { get; set; }

        public string retina_od_tick { get; set; }

        public string retina_od_time { get; set; }

        /// <summary>
        /// Only the _od side of retina has a type field; the retina_os fields below are tick and
        /// time only. Code that walks both sides by one name pattern must allow for this gap.
        /// </summary>
        public string retina_od_type { get; set; }

        public string retina_os_tick { get; set; }

        public string retina_os_time { get; set; }

        public string squint_od_tick { get; set; }

        public string squint_od_time { get; set; }

        public string squint_os_tick { get; set; }

        public string squint_os_time { get; set; }

        public string corneal_od_tick { get; set; }

        public string corneal_od_time { get; set; }

        public string corneal_os_tick { get; set; }

        public string corneal_os_time { get; set; }

        public string opal_od_tick { get; set; }

        public string opal_od_time { get; set; }

        public string opal_os_tick { get; set; }

        public string opal_os_time { get; set; }

        /// <summary>
        /// Here the type field exists only for the _os side. For opal, the _od side has just tick
        /// and time, the reverse of the retina layout above.
        /// </summary>
        public string opal_os_type { get; set; }

        public string uveal_od_tick { get; set; }

        public string uveal_od_time { get; set; }

        public string uveal_os_tick { get; set; }

        public string uveal_os_time { get; set; }

        public string ophthalmic_od_tick { get; set; }

        public string ophthalmic_od_time { get; set; }

        public string ophthalmic_os_tick { get; set; }

        public string ophthalmic_os_time { get; set; }

        /// <summary>
        /// Again only the _os side carries a type. Of the three type fields among past conditions,
        /// retina has one on _od, while opal and ophthalmic have one on _os.
        /// </summary>
        public string ophthalmic_os_type { get; set; }

        /// <summary>
        /// The other-problem group adds a specify string per side beside the usual tick and time.
        /// This gives three fields per side here instead of two.
        /// </summary>
        public string otherpastprob_od_tick { get; set; }

        public string otherpastprob_od_time { get; set; }

        public string otherpastprob_od_specify { get; set; }

        public string otherpastprob_os_tick { get; set; }

        public string otherpastprob_os_time { get; set; }

        public string otherpastprob_os_specify { get; set; }

        /// <summary>
        /// Free-text remarks per side for the past-problem section, with no length or content
        /// limits applied by this class.
        /// </summary>
        public string pastprob_remarks_od { get; set; }
        public string pastprob_remarks_os { get; set; }
        /// <summary>
        /// Trauma summary fields: a side-level ocu_trauma value, per-kind blunt, penetrating and
        /// others values, and an others specify text. These are declared first for _od, then
        /// repeated in the same order for _os.
        /// </summary>
        public string ocu_trauma_od { get; set; }
        public string ocu_trauma_blunt_od { get; set; }
        public string ocu_trauma_penetrating_od { get; set; }
        public string ocu_trauma_others_od { get; set; }
        public string ocu_trauma_others_specify_od { get; set; }
        public string ocu_trauma_os { get; set; }
        public string ocu_trauma_blunt_os { get; set; }
        public string ocu_trauma_penetrating_os { get; set; }
        public string ocu_trauma_others_os { get; set; }
        public string ocu_trauma_others_specify_os { get; set; }
        /// <summary>
        /// Each trauma kind and side gets a detail block: a time, three ticks (medi, surg, dk) and
        /// a visual_loss value. This block spells blunt in full, matching the summary fields above.
        /// </summary>
        public string ocu_trauma_blunt_od_time { get; set; }
        public string ocu_trauma_blunt_medi_od_tick { get; set; }
        public string ocu_trauma_blunt_surg_od_tick { get; set; }
        public string ocu_trauma_blunt_dk_od_tick { get; set; }
        public string ocu_trauma_blunt_visual_loss_od { get; set; }
        public string ocu_trauma_blunt_os_time { get; set; }
        public string ocu_trauma_blunt_medi_os_tick { get; set; }
        public string ocu_trauma_blunt_surg_os_tick { get; set; }
        public string ocu_trauma_blunt_dk_os_tick { get; set; }
        public string ocu_trauma_blunt_visual_loss_os { get; set; }
        /// <summary>
        /// These names use pent, not penetrating, so building detail field names from the summary
        /// names above by string pattern will not find them.
        /// </summary>
        public string ocu_trauma_pent_od_time { get; set; }
        public string ocu_trauma_pent_medi_od_tick { get; set; }
        public string ocu_trauma_pent_surg_od_tick { get; set; }
        public string ocu_trauma_pent_dk_od_tick { get; set; }
        public string ocu_trauma_pent_visual_loss_od { get; set; }
        public string ocu_trauma_pent_os_time { get; set; }
        public string ocu_trauma_pent_medi_os_tick { get; set; }
        public string ocu_trauma_pent_surg_os_tick { get; set; }
        public string ocu_trauma_pent_dk_os_tick { get; set; }
        public string ocu_trauma_pent_visual_loss_os { get; set; }
        /// <summary>
        /// Unlike ocu_trauma_others_specify_od and _os above, this specify field has no side suffix
        /// and uses other rather than others. A single value is therefore shared by both sides'
        /// other-trauma detail blocks that follow.
        /// </summary>
        public string ocu_trauma_other_specify { get; set; }
        public string ocu_trauma_other_od_time { get; set; }
        public string ocu_trauma_other_medi_od_tick { get; set; }
        public string ocu_trauma_other_surg_od_tick { get; set; }
        public string ocu_trauma_other_dk_od_tick { get; set; }
        public string ocu_trauma_other_visual_loss_od { get; set; }
        public string ocu_trauma_other_os_time { get; set; }
        public string ocu_trauma_other_medi_os_tick { get; set; }
        public string ocu_trauma_other_surg_os_tick { get; set; }
        public string ocu_trauma_other_dk_os_tick { get; set; }
        public string ocu_trauma_other_visual_loss_os { get; set; }
        /// <summary>
        /// Side-level surgery or laser values. The per-procedure groups below are independent
        /// strings, and nothing here keeps them consistent with these.
        /// </summary>
        public string surglaser_od { get; set; }
        public string surglaser_os { get; set; }
        /// <summary>
        /// Each surgery group holds tick, name, number and time per side. number is a string, so
        /// any text is stored and nothing parses or counts it.
        /// </summary>
        public string glaucoma_surg_od_tick { get; set; }
        public string glaucoma_surg_od_name { get; set; }
        public string glaucoma_surg_od_number { get; set; }
        public string glaucoma_surg_od_time { get; set; }
        public string glaucoma_surg_os_tick { get; set; }
        public string glaucoma_surg_os_name { get; set; }
        public string glaucoma_surg_os_number { get; set; }
        public string glaucoma_surg_os_time { get; set; }
        public string cataract_surg_od_tick { get; set; }
        public string cataract_surg_od_name { get; set; }
        public string cataract_surg_od_number { get; set; }
        public string cataract_surg_od_time { get; set; }
        public string cataract_surg_os_tick { get; set; }
        public string cataract_surg_os_name { get; set; }
        public string cataract_surg_os_number { get; set; }
        public string cataract_surg_os_time { get; set; }
        public string retina_surg_od_tick { get; set; }
        public string retina_surg_od_name { get; set; }
        public string retina_surg_od_number { get; set; }
        public string retina_surg_od_time { get; set; }
        public string retina_surg_os_tick { get; set; }
        public string retina_surg_os_name { get; set; }
        public string retina_surg_os_number { get; set; }
        public string retina_surg_os_time { get; set; }
        public string squint_surg_od_tick { get; set; }
        public string squint_surg_od_name { get; set; }
        public string squint_surg_od_number { get; set; }
        public string squint_surg_od_time { get; set; }
        public string squint_surg_os_tick { get; set; }
        public string squint_surg_os_name { get; set; }
        public string squint_surg_os_number { get; set; }
        public string squint_surg_os_time { get; set; }
        public string corneal_surg_od_tick { get; set; }
        public string corneal_surg_od_name { get; set; }
        public string corneal_surg_od_number { get; set; }
        public string corneal_surg_od_time { get; set; }
        public string corneal_surg_os_tick { get; set; }
        public string corneal_surg_os_name { get; set; }
        public string corneal_surg_os_number { get; set; }
        public string corneal_surg_os_time { get; set; }
        public string related_surg_od_tick { get; set; }
        public string related_surg_od_name { get; set; }
        public string related_surg_od_number { get; set; }
        public string related_surg_od_time { get; set; }
        public string related_surg_os_tick { get; set; }
        public string related_surg_os_name { get; set; }
        public string related_surg_os_number { get; set; }
        public string related_surg_os_time { get; set; }
        public string uveal_surg_od_tick { get; set; }
        public string uveal_surg_od_name { get; set; }
        public string uveal_surg_od_number { get; set; }
        public string uveal_surg_od_time { get; set; }
        public string uveal_surg_os_tick { get; set; }
        public string uveal_surg_os_name { get; set; }
        public string uveal_surg_os_number { get; set; }
        public string uveal_surg_os_time { get; set; }
        public string ophthalmic_surg_od_tick { get; set; }
        public string ophthalmic_surg_od_name { get; set; }
        public string ophthalmic_surg_od_number { get; set; }
        public string ophthalmic_surg_od_time { get; set; }
        public string ophthalmic_surg_os_tick { get; set; }
        public string ophthalmic_surg_os_name { get; set; }
        public string ophthalmic_surg_os_number { get; set; }
        public string ophthalmic_surg_os_time { get; set; }
        /// <summary>
        /// The others surgery group adds a specify field per side, making five fields per side
        /// instead of the four used by the named groups above.
        /// </summary>
        public string others_surg_od_tick { get; set; }
        public string others_surg_od_name { get; set; }
        public string others_surg_od_number { get; set; }
        public string others_surg_od_time { get; set; }
        public string others_surg_od_specify { get; set; }
        public string others_surg_os_tick { get; set; }
        public string others_surg_os_name { get; set; }
        public string others_surg_os_number { get; set; }
        public string others_surg_os_time { get; set; }
        public string others_surg_os_specify { get; set; }
        /// <summary>
        /// Free-text surgery remarks, one field per side.
        /// </summary>
        public string surg_remarks_od { get; set; }
        public string surg_remarks_os { get; set; }
        /// <summary>
        /// A single systemic-illness value with no side suffix, standing apart from the per-illness
        /// tick fields that follow.
        /// </summary>
        public string systematicillness { get; set; }
        /// <summary>
        /// Illness entries are tick, time and medicine. Most carry only an _od suffix with no _os
        /// partner, while hiv, syphillis and tubercolosis carry no side suffix at all, so a name
        /// pattern cannot assume _od exists.
        /// </summary>
        public string hypertension_od_tick { get; set; }
        public string hypertension_od_time { get; set; }
        public string hypertension_od_medicine { get; set; }
        public string diabetic_od_tick { get; set; }
        /// <summary>
        /// Sits between the diabetic tick and time and is spelled diabetes, not diabetic, so it
        /// does not fit the tick/time/medicine name pattern of its neighbours.
        /// </summary>
        public string diabetes_type { get; set; }
        public string diabetic_od_time { get; set; }
        public string diabetic_od_medicine { get; set; }
        public string asthma_od_tick { get; set; }
        public string asthma_od_time { get; set; }
        public string asthma_od_medicine { get; set; }
        public string cardiac_od_tick { get; set; }
        public string cardiac_od_time { get; set; }
        public string cardiac_od_medicine { get; set; }
        public string thyroid_od_tick { get; set; }
        public string thyroid_od_time { get; set; }
        public string thyroid_od_medicine { get; set; }
        public string accident_od_tick { get; set; }
        public string accident_od_time { get; set; }
        public string accident_od_medicine { get; set; }
        public string hiv_tick { get; set; }
        public string hiv_time { get; set; }
        public string hiv_medicine { get; set; }
        public string syphillis_tick { get; set; }
        public string syphillis_time { get; set; }
        public string syphillis_medicine { get; set; }
        public string hyperlipidemia_od_tick { get; set; }
        public string hyperlipidemia_od_time { get; set; }
        public string hyperlipidemia_od_medicine { get; set; }
        public string kiddiseases_od_tick { get; set; }
        public string kiddiseases_od_time { get; set; }
        public string kiddiseases_od_medicine { get; set; }
        public string anemia_od_tick { get; set; }
        public string anemia_od_time { get; set; }
        public string anemia_od_medicine { get; set; }
        public string eyeprobpregnancy_od_tick { get; set; }
        public string eyeprobpregnancy_od_time { get; set; }
        public string eyeprobpregnancy_od_medicine { get; set; }
        public string rheumatological_od_tick { get; set; }
        public string rheumatological_od_time { get; set; }
        public string rheumatological_od_medicine { get; set; }
        public string infectiousdisease_od_tick { get; set; }
        public string infectiousdisease_od_time { get; set; }
        public string infectiousdisease_od_medicine { get; set; }
        public string tubercolosis_tick { get; set; }
        public string tubercolosis_time { get; set; }
        public string tubercolosis_medicine { get; set; }
        /// <summary>
        /// The others illness group adds a disease field beside tick, time and medicine, making
        /// four fields where the other illnesses have three.
        /// </summary>
        public string others_illness_od_tick { get; set; }
        public string others_illness_od_time { get; set; }
        public string others_illness_od_medicine { get; set; }
        public string others_illness_od_disease { get; set; }
        public string sys_illness_remarks { get; set; }
        /// <summary>
        /// A single steroid-use value heading the route groups below. Each route has tick, time and
        /// medication, using medication where the illness groups above use medicine.
        /// </summary>
        public string sterioduse { get; set; }
        public string oral_od_tick { get; set; }
        public string oral_od_time { get; set; }
        public string oral_od_medication { get; set; }
        public string inj_sys_od_tick { get; set; }
        public string inj_sys_od_time { get; set; }
        public string inj_sys_od_medication { get; set; }
        public string inj_peri_od_tick { get; set; }
        public string inj_peri_od_time { get; set; }
        public string inj_peri_od_medication { get; set; }
        public string inhaler_od_tick { get; set; }
        public string inhaler_od_time { get; set; }
        public string inhaler_od_medication { get; set; }
        public string eye_drop_od_tick { get; set; }
        public string eye_drop_od_time { get; set; }
        public string eye_drop_od_medication { get; set; }
        public string skin_cream_od_tick { get; set; }
        public string skin_cream_od_time { get; set; }
        public string skin_cream_od_medication { get; set; }
        /// <summary>
        /// The steroid others route adds a specify field, like the other-problem and others-surgery
        /// groups, so it holds four fields instead of three.
        /// </summary>
        public string steroid_others_od_tick { get; set; }
        public string steroid_others_od_time { get; set; }
        public string steroid_others_od_medication { get; set; }
        public string steroid_others_od_specify { get; set; }
        /// <summary>
        /// One side-level family history value. The family ticks below have no side suffix at all.
        /// </summary>
        public string fam_his_od { get; set; }
        public string fam_his_glaucoma_tick { get; set; }
        public string fam_his_cataract_tick { get; set; }
        public string fam_his_retina_tick { get; set; }
        public string fam_his_squint_tick { get; set; }
        /// <summary>
        /// The tick uses other while the paired specify field uses others, so deriving one name
        /// from the other by pattern fails.
        /// </summary>
        public string fam_his_other_tick { get; set; }
        public string fam_his_others_specify { get; set; }
        /// <summary>
        /// These four ticks come after the specify field, so declaration order does not keep the
        /// family ticks together. Reflection's GetProperties does not guarantee declaration order
        /// in any case, so code should not rely on field order.
        /// </summary>
        public string fam_his_corneal_tick { get; set; }
        public string fam_his_opal_tick { get; set; }
        public string fam_his_uveal_tick { get; set; }
        public string fam_his_neuro_tick { get; set; }
    }
}
