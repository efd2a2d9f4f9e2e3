using System;
using belmedor.api.Belmedor.Helpers;

namespace belmedor.api.Belmedor.Models.NewModels.HMIS.InfantAndChildHealth.ImmunizationRegister
{
    /// <summary>
    /// This is TDRegister_dt class to add TD REgister
    /// </summary>
    public class TdRegister_dt
    {
        /// <summary>
        /// This is HospID argument as Hospital ID
        /// </summary>
        public int hospid { get; set; }
        /// <summary>
        /// This is ddate argument as a date to get Date 
        /// </summary>
        public DateTime ddate { get; set; }
        /// <summary>
        /// This is txt_Address argument as a address of patient
        /// </summary>
        public string address { get; set; }
        /// <summary>
        /// This is txt_mother_name argument is used as name of mother
        /// </summary>
        public string pname { get; set; }
        /// <summary>
        /// This is cbo_Ethnicity argument is as ethinic code
        /// </summary>
        public int ethinic_code { get; set; }
        /// <summary>
        /// This is txt_Telephone arugment as telephone pf patient
        /// </summary>
        public string telephone { get; set; }
        /// <summary>
        /// This is numeric_Age argument as age
        /// </summary>
        public int age { get; set; }
        /// <summary>
        /// This is txt_Pregnancy_Count arugment as pregnancy count
        /// </summary>
        public int preg_count { get; set; }
        /// <summary>
        /// This is txt_PreviousTD_Count argument as a previous count of td 
        /// </summary>
        public int previous_td_count { get; set; }
        /// <summary>
        /// This is dt_TD_FirstDate arugment as a date of TD1 dose
        /// </summary>
        public DateTime? td_firstdate { get; set; }
        /// <summary>
        /// This is dt_TD_SecondDate arugment as a date of TD2 dose
        /// </summary>
        public DateTime? td_seconddate { get; set; }
        /// <summary>
        /// This is dt_TD_ThirdDate arugment as a date of TD3 dose
        /// </summary>
        public DateTime? td_thirddate { get; set; }
    }
}
