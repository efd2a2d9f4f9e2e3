using System;
using belmedor.api.Belmedor.Helpers;
namespace belmedor.api.Belmedor.Models.NewModels.HMIS.InfantAndChildHealth.ChildHealthcard
{
    /// <summary>
    /// One management visit of a child on the health card, recording the complaint, the treatment
    /// and the age on that date.
    /// </summary>
    public class ChildManagement_dt
    {
        /// <summary>
        /// This is HospID argument as Hospital ID
        /// </summary>
        public int hospid { get; set; }
        /// <summary>
        /// This is txt_Complain arugemnt as Complains by Parents
        /// </summary>
        public string complain { get; set; }
        /// <summary>
        /// This is dt_Date argument as a date to get Date 
        /// </summary>
        public DateTime ddate { get; set; }
        /// <summary>
        /// Argument of txt_treatment is used for treatment
        /// </summary>
        public string treatment { get; set; }
        /// <summary>
        /// argument for txt_Remarks is used for remarks
        /// </summary>
        public string remarks { get; set; }
        /// <summary>
        /// Argument of numeric_age as age in month 
        /// </summary>
        public int age_in_months { get; set; }
    }
}
