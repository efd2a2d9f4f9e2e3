using System;
using belmedor.api.Belmedor.Helpers;

namespace belmedor.api.Belmedor.Models.NewModels.HMIS.InfantAndChildHealth.ChildHealthcard
{
    /// <summary>
    /// Vitamin intake dates, breastfeeding months and balbitta card dates for one child. Each date
    /// is nullable and stays null until that dose or card is recorded.
    /// </summary>
    public class ChildIntakeInfo_dt
    {
        /// <summary>
        /// This is HospID argument as Hospital ID
        /// </summary>
        public int hospid { get; set; }
        /// <summary>
        /// This is vitamin_date1 as stored data for date to select vitamin
        /// </summary>
        public DateTime? vitamin_date1 { get; set; }
        /// <summary>
        /// This is dt_Vit_Month12 as a date of vitamin intake date
        /// </summary>
        public DateTime? vitamin_date2 { get; set; }
        /// <summary>
        /// This is dt_Vit_Month18 as a date of vitamin intake date
        /// </summary>
        public DateTime? vitamin_date3 { get; set; }
        /// <summary>
        /// This is dt_Vit_Month24 as a date of vitamin intake date
        /// </summary>
        public DateTime? vitamin_date4 { get; set; }
        /// <summary>
        /// This is dt_Vit_Month30 as a  dataof vitamin intake date
        /// </summary>
        public DateTime? vitamin_date5 { get; set; }
        /// <summary>
        /// This is dt_Vit_Month36 as a  date of vitamin intake date
        /// </summary>
        public DateTime? vitamin_date6 { get; set; }
        /// <summary>
        /// This is dt_Vit_Month42 as a  date of vitamin intake date
        /// </summary>
        public DateTime? vitamin_date7 { get; set; }
        /// <summary>
        /// This is dt_Vit_Month48 as a  date of vitamin intake date
        /// </summary>
        public DateTime? vitamin_date8 { get; set; }
        /// <summary>
        /// This is dt_Vit_Month54 as a  date of vitamin intake date
        /// </summary>
        public DateTime? vitamin_date9 { get; set; }
        /// <summary>
        /// This is dt_Vit_Month60 as a  date of vitamin intake date
        /// </summary>
        public DateTime? vitamin_date10 { get; set; }
        /// <summary>
        /// This is breastfeed_within_hr as a checkbox
        /// </summary>
        public bool brstfeed_within_hr { get; set; }
        /// <summary>
        /// This is breastfeed_1month as a checkbox 
        /// </summary>
        public bool breastfeed_1month { get; set; }
        /// <summary>
        /// This is breastfeed_2month as a checkbox
        /// </summary>
        public bool breastfeed_2month { get; set; }
        /// <summary>
        /// This is breastfeed_3month as a checkbox
        /// </summary>
        public bool breastfeed_3month { get; set; }
        /// <summary>
        /// This is breastfeed_4month as a checkbox
        /// </summary>
        public bool breastfeed_4month { get; set; }
        /// <summary>
        /// This is breastfeed_5month as a checkbox
        /// </summary>
        public bool breastfeed_5month { get; set; }
        /// <summary>
        /// This is breastfeed_6month as a checkbox
        /// </summary>
        public bool breastfeed_6month { get; set; }
        /// <summary>
        /// This is cbo_6M_BreastNutri as state of breast milk
        /// </summary>
        public int breastfeed_and_nutritions { get; set; }
        /// <summary>
        /// This is date of balbitta card of 6-12 month received
        /// </summary>
        public DateTime? balbitta_date1 { get; set; }
        /// <summary>
        /// This is date of balbitta card of 12-24 month received
        /// </summary>
        public DateTime? balbitta_date2 { get; set; }
        /// <summary>
        /// This is date of balbitta card of 24-59 month received
        /// </summary>
        public DateTime? balbitta_date3 { get; set; }
    }
}
