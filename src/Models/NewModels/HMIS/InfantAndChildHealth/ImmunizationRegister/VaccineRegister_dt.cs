using System;
using belmedor.api.Belmedor.Helpers;

namespace belmedor.api.Belmedor.Models.NewModels.HMIS.InfantAndChildHealth.ImmunizationRegister
{
    /// <summary>
    /// This is a class to add vaccine register details
    /// </summary>
    public class VaccineRegister_dt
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
        /// This is txt_Name argument is used as name of patient
        /// </summary>
        public string pname { get; set; }
        /// <summary>
        /// This is cbo_Ethnicity argument is as ethinic code
        /// </summary>
        public int ethinic_code { get; set; }
        /// <summary>
        /// This is cmd_Sex is argument select gender
        /// </summary>
        public string sex { get; set; }
        /// <summary>
        /// This is txt_MotherName argument as a contact name
        /// </summary>
        public string contact { get; set; }
        /// <summary>
        /// This is cbo_District argument as a district
        /// </summary>
        public string address { get; set; }
        /// <summary>
        /// This is txt_Telephone argument as a telephone
        /// </summary>
        public string telephone { get; set; }
        /// <summary>
        /// This is dt_Birthday as a birthday
        /// </summary>
        public DateTime? dob { get; set; }
        /// <summary>
        /// This is dt_BCG1Day as a BCG date after 1 day
        /// </summary>
        public DateTime? bcg { get; set; }
        /// <summary>
        /// This is dt_V1_6Weeks_ROTA as a ROTA 6W date after 6 weeks
        /// </summary>
        public DateTime? rota_6w { get; set; }
        /// <summary>
        /// This is dt_V1_10Weeks_ROTA as a ROTA 10w date after 10 weeks
        /// </summary>
        public DateTime? rota_10w { get; set; }
        /// <summary>
        /// This is dt_V1_6weeks as a OPV 6w date after 6 weeks
        /// </summary>
        public DateTime? opv_6w { get; set; }
        /// <summary>
        /// This is dt_V1_10Weeks as a OPV 10 w date after 10 weeks
        /// </summary>
        public DateTime? opv_10w { get; set; }
        /// <summary>
        /// This is dt_V1_14weeks as a OPV 14W date after 14 weeks
        /// </summary>
        public DateTime? opv_14w { get; set; }
        /// <summary>
        /// This is dt_V1_6weeks_fIPV as a FIPV 6w date after 6 weeks
        /// </summary>
        public DateTime? fipv_6w { get; set; }
        /// <summary>
        /// This is dt_V1_14Weeks_fIPV as a FIPV 14W date after 14 weeks
        /// </summary>
        public DateTime? fipv_14w { get; set; }
        /// <summary>
        /// This is dt_V1_6Weeks_PCV as a PCV 6W date after 6 weeks
        /// </summary>
        public DateTime? pcv_6w { get; set; }
        /// <summary>
        /// This is dt_V1_10Weeks_PCV as a PCV 10W date after 10 weeks
        /// </summary>
        public DateTime? pcv_10w { get; set; }
        /// <summary>
        /// This is dt_V2_9Month_PCV as a PCV 9M date after 9 Months
        /// </summary>
        public DateTime? pcv_9m { get; set; }
        /// <summary>
        /// This is dt_V1_6Weeks_DPTHepB_HB as a date of vaccine date after 6 weeks
        /// </summary>
        public DateTime? dpt_hepatitis_6w { get; set; }
        /// <summary>
        /// This is dt_V1_10Weeks_DPTHepB_HB as a date of vaccine date 10W
        /// </summary>
        public DateTime? dpt_hepatitis_10w { get; set; }
        /// <summary>
        /// This is dt_V1_14Weeks_DPTHepB_HB as a date of vaccine date 14W
        /// </summary>
        public DateTime? dpt_hepatitis_14w { get; set; }
        /// <summary>
        /// This is dt_V1_9Month_Measles_Rubella as a date of vaccine date 9M
        /// </summary>
        public DateTime? measles_9m { get; set; }
        /// <summary>
        /// This is dt_V2_15Month_Measles_Rubella as a date of vaccine date 15M
        /// </summary>
        public DateTime? measles_15m { get; set; }
        /// <summary>
        /// This is dt_V1_12Month_JE as a date of vaccine date 12M
        /// </summary>
        public DateTime? je { get; set; }
        /// <summary>
        /// This is dt_V2_15Month_Typhoid as a date of vaccine date V2_15M
        /// </summary>
        public DateTime? tcv { get; set; }
        /// <summary>
        /// This is dt_completion_date as a completion date of vaccination
        /// </summary>
        public DateTime? completion_date { get; set; }
    }
}
