using System;
using belmedor.api.Belmedor.Helpers;

namespace belmedor.api.Belmedor.Models.NewModels.HMIS.InfantAndChildHealth.ChildHealthcard
{
    /// <summary>
    /// Full vaccine schedule of one child: fixed vaccines, two free-named other vaccines with their
    /// own dose dates, seven follow-up dates and the completion date. Every dose date is nullable
    /// and stays null until that dose is given.
    /// </summary>
    public class ChildVaccineDetails_dt
    {
        /// <summary>
        /// This is HospID argument as Hospital ID
        /// </summary>
        public int hospid { get; set; }
        /// <summary>
        /// This is dt_Date argument as a date to get Date 
        /// </summary>
        public DateTime ddate { get; set; }
        /// <summary>
        /// This is dt_BCG1Day argument as a BCG1Day vaccine date to store in database
        /// </summary>
        public DateTime? bcg { get; set; }
        /// <summary>
        /// This is dt_V1_6Weeks_ROTA argument as a ROTA 6Weeks vaccine date to store in database
        /// </summary>
        public DateTime? rota_6w { get; set; }
        /// <summary>
        /// This is dt_V1_10Weeks_ROTA argument as a ROTA V1_10Weeks date to store in database
        /// </summary>
        public DateTime? rota_10w { get; set; }
        /// <summary>
        /// This is dt_V1_6weeks argument as a OPV 6Weeks date to store in database
        /// </summary>
        public DateTime? opv_6w { get; set; }
        /// <summary>
        /// This is dt_V1_10Weeks argument as a OPV 10Weeks date to store in database
        /// </summary>
        public DateTime? opv_10w { get; set; }
        /// <summary>
        /// This is dt_V1_14weeks argument as a OPV 14Weeks date to store in database
        /// </summary>
        public DateTime? opv_14w { get; set; }
        /// <summary>
        /// This is dt_V1_6weeks_fIPV argument as a FIPV 6Weeks date to store in database
        /// </summary>
        public DateTime? fipv_6w { get; set; }
        /// <summary>
        /// This is dt_V1_14Weeks_fIPV argument as a fIPV 14Weeks date to store in database
        /// </summary>
        public DateTime? fipv_14w { get; set; }
        /// <summary>
        /// This is dt_V1_6Weeks_PCV argument as  a PCV 6Weeks date to store in database
        /// </summary>
        public DateTime? pcv_6w { get; set; }
        /// <summary>
        /// This is dt_V1_10Weeks_PCV argument as a PCV 10Weeks date to store in database
        /// </summary>
        public DateTime? pcv_10w { get; set; }
        /// <summary>
        /// This is dt_V2_9Month_PCV argument as a PCV 9month date to store in database
        /// </summary>
        public DateTime? pcv_9m { get; set; }
        /// <summary>
        /// This is dt_V1_6Weeks_DPTHepB_HB argument as a DPT_Hepatitis 6Weeks date to store in database
        /// </summary>
        public DateTime? dpt_hepatitis_6w { get; set; }
        /// <summary>
        /// This is dt_V1_10Weeks_DPTHepB_HB argument as a DPT_Hepatitis 10Weeks date to store in database
        /// </summary>
        public DateTime? dpt_hepatitis_10w { get; set; }
        /// <summary>
        /// This is dt_V1_14Weeks_DPTHepB_HB argument as a DPT_Hepatitis 14Weeks date to store in database
        /// </summary>
        public DateTime? dpt_hepatitis_14w { get; set; }
        /// <summary>
        /// This is dt_V1_9Month_Measles_Rubella argument as a Measles_Rubella 9Month date to store in database
        /// </summary>
        public DateTime? measles_9m { get; set; }
        /// <summary>
        /// This is dt_V2_15Month_Measles_Rubella argument as a Measles_Rubella 15Month date to store in database
        /// </summary>
        public DateTime? measles_15m { get; set; }
        /// <summary>
        /// This is dt_V1_12Month_JE argument as a JE 12Month date to store in database
        /// </summary>
        public DateTime? je { get; set; }
        /// <summary>
        /// This is dt_V2_15Month_Typhoid  argument as Typhoid 15Month date to store in database
        /// </summary>
        public DateTime? tcv { get; set; }
        /// <summary>
        /// This is Others_vaccine1 argument as other vaccine 1
        /// </summary>
        public string others_vaccine1 { get; set; }
        /// <summary>
        /// This is others_vaccine2 argument as other vaccine 2
        /// </summary>
        public string others_vaccine2 { get; set; }
        /// <summary>
        /// This is dt_others_vaccine1_1day argument as others vaccine1 1day date to store in database
        /// </summary>
        public DateTime? vaccine1_1day { get; set; }
        /// <summary>
        /// This is dt_others_vaccine1_6weeks argument as others vaccine1 6weeks date to store in database
        /// </summary>
        public DateTime? vaccine1_6w { get; set; }
        /// <summary>
        /// This is dt_others_vaccine1_10weeks argument as others vaccine1 10weeks date to store in database
        /// </summary>
        public DateTime? vaccine1_10w { get; set; }
        /// <summary>
        /// This is dt_others_vaccine1_14weeks argument as others vaccine1 14weeks date to store in database
        /// </summary>
        public DateTime? vaccine1_14w { get; set; }
        /// <summary>
        /// This is dt_others_vaccine1_9month argument as others vaccine1 9month date to store in database
        /// </summary>
        public DateTime? vaccine1_9m { get; set; }
        /// <summary>
        /// This is dt_others_vaccine1_12month argument as others vaccine1 12month date to store in database
        /// </summary>
        public DateTime? vaccine1_12m { get; set; }
        /// <summary>
        /// This is dt_others_vaccine1_15month argument as others vaccine1 15month date to store in database
        /// </summary>
        public DateTime? vaccine1_15m { get; set; }
        /// <summary>
        /// This is dt_others_vaccine2_1day argument as others vaccine2 1day date to store in database
        /// </summary>
        public DateTime? vaccine2_1day { get; set; }
        /// <summary>
        /// This is dt_others_vaccine2_6weeks argument as others vaccine2 6weeks date to store in database
        /// </summary>
        public DateTime? vaccine2_6w { get; set; }
        /// <summary>
        /// This is dt_others_vaccine2_10weeks argument as others vaccine2 10weeks date to store in database
        /// </summary>
        public DateTime? vaccine2_10w { get; set; }
        /// <summary>
        /// This is dt_others_vaccine2_14weeks argument as others vaccine2 14weeks date to store in database
        /// </summary>
        public DateTime? vaccine2_14w { get; set; }
        /// <summary>
        /// This is dt_others_vaccine2_9month argument as others vaccine2 9month date to store in database
        /// </summary>
        public DateTime? vaccine2_9m { get; set; }
        /// <summary>
        /// This is dt_others_vaccine2_12month argument as others vaccine2 12month date to store in database
        /// </summary>
        public DateTime? vaccine2_12m { get; set; }
        /// <summary>
        /// This is dt_others_vaccine2_15month argument as others vaccine2 15month date to store in database
        /// </summary>
        public DateTime? vaccine2_15m { get; set; }
        /// <summary>
        /// This is dt_followup1 argument as followup 1 date to store in database
        /// </summary>
        public DateTime? followup1 { get; set; }
        /// <summary>
        /// This is dt_followup2 argument as followup 2 date to store in database
        /// </summary>
        public DateTime? followup2 { get; set; }
        /// <summary>
        /// This is dt_followup3 argument as followup 3 date to store in database
        /// </summary>
        public DateTime? followup3 { get; set; }
        /// <summary>
        /// This is dt_followup4 argument as followup 4 date to store in database
        /// </summary>
        public DateTime? followup4 { get; set; }
        /// <summary>
        /// This is dt_followup5 argument as followup 5 date to store in database
        /// </summary>
        public DateTime? followup5 { get; set; }
        /// <summary>
        /// This is dt_followup6 argument as followup 6 date to store in database
        /// </summary>
        public DateTime? followup6 { get; set; }
        /// <summary>
        /// This is dt_followup7 argument as followup 7  date to store in database
        /// </summary>
        public DateTime? followup7 { get; set; }
        /// <summary>
        /// This is txt_DoctorName argument as doctor name
        /// </summary>
        public string doctor_name { get; set; }
        /// <summary>
        /// This is dt_CompletionDate argument completion date
        /// </summary>
        public DateTime? completion_date { get; set; }
    }
}
