using System;
using belmedor.api.Belmedor.Helpers;

namespace belmedor.api.Belmedor.Models.NewModels.HMIS.InfantAndChildHealth.ChildHealthcard
{
    /// <summary>
    /// One vaccine given to a child on a date, keyed by hospid.
    /// </summary>
    public class ChildVaccine_dt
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
        /// This is txt_VaccineName argument is used as name of vaccine
        /// </summary>
        public string vaccine_name { get; set; }
    }
}
