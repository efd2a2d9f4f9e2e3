/*
 * A single flat data class for a medical abortion client card, holding hospid and no behaviour.
 * Many yes/no flags have a matching free-text field, such as medicine with medicine_name or
 * ectopic_preg with surgery_details. Nothing here requires the text when a flag is true or clears
 * it when the flag is false.
 */
using System;
using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.HMIS.MedicalAbortionClientCard
{
    public class AbortionDetails_dt
    {
        public int hospid { get; set; }
        /// <summary>
        /// Each condition is its own bool defaulting to false; others_complications flags extra
        /// conditions and others_problems holds their text.
        /// </summary>
        public bool asthma { get; set; }
        public bool porphyria { get; set; }
        public bool tb { get; set; }
        public bool diabetes { get; set; }
        public bool others_complications { get; set; }
        public string others_problems { get; set; }
        public bool medicine { get; set; }
        public string medicine_name { get; set; }
        public bool medicine_allergy { get; set; }
        public string allergic_medicine { get; set; }
        public bool ectopic_preg { get; set; }
        public bool cs_surgery { get; set; }
        /// <summary>
        /// cs_year is a string, so the year is stored unparsed.
        /// </summary>
        public string cs_year { get; set; }
        public bool others_surgery { get; set; }
        public string surgery_details { get; set; }
        public string complains { get; set; }
        public bool contraceptive { get; set; }
        public string contraceptive_name { get; set; }
        /// <summary>
        /// lmp_date is nullable and not tied to gestation_weeks here; the weeks value is stored as
        /// given, not worked out from the date.
        /// </summary>
        public DateTime? lmp_date { get; set; }
        public int gestation_weeks { get; set; }
        /// <summary>
        /// gravida, preterm, abortion and living are separate ints with no check between them.
        /// </summary>
        public int gravida { get; set; }
        public int preterm { get; set; }
        public int abortion { get; set; }
        public int living { get; set; }
        public string menstrual_cycle { get; set; }
        public bool preg_symptoms { get; set; }
        /// <summary>
        /// Vital signs are strings, so their format is set by the caller.
        /// </summary>
        public string bp { get; set; }
        public string pulse { get; set; }
        public string temperature { get; set; }
        public string resp_rate { get; set; }
        public bool jaundice { get; set; }
        public bool pallor { get; set; }
        public string lungs_sound { get; set; }
        public string heart_sound { get; set; }
        public bool abdominal_tender { get; set; }
        public bool abdominal_mass { get; set; }
        public bool uterus_palpable { get; set; }
        public string uterus_size { get; set; }
        public string urine_test { get; set; }
        public string hb_blood_group { get; set; }
        public string vulva { get; set; }
        public string vaginal_discharge { get; set; }
        public bool foul_smelling { get; set; }
        public string cervix { get; set; }
        public bool unhealthy_cervix { get; set; }
        public string uterine_size { get; set; }
        public string position { get; set; }
        public bool fornix_clear { get; set; }
        /// <summary>
        /// The contraceptive choices are independent bools, so several can be true at once, even
        /// together with no_contraceptive. Their text goes in others_contra_details and
        /// no_contraceptive_reason.
        /// </summary>
        public bool implant { get; set; }
        public bool depo_provera { get; set; }
        public bool pills { get; set; }
        public bool condom { get; set; }
        public bool minilap { get; set; }
        public bool nsv { get; set; }
        public bool iucd { get; set; }
        public bool no_contraceptive { get; set; }
        public bool others_contraceptive { get; set; }
        public string others_contra_details { get; set; }
        public string no_contraceptive_reason { get; set; }

        public string service_provider { get; set; }
        /// <summary>
        /// provider_listedno is an int and reads 0 when not supplied.
        /// </summary>
        public int provider_listedno { get; set; }
        public string assistant_name { get; set; }
    }
}
