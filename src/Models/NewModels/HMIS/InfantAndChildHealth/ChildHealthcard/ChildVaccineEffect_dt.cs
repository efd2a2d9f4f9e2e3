using System;
using belmedor.api.Belmedor.Helpers;

namespace belmedor.api.Belmedor.Models.NewModels.HMIS.InfantAndChildHealth.ChildHealthcard
{
    /// <summary>
    /// A reaction noted after a vaccine on a date, with its symptoms and remarks.
    /// </summary>
    public class ChildVaccineEffect_dt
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
        /// <summary>
        /// This is txt_Symptoms argument as a symptoms to STORE
        /// </summary>
        public string symptoms { get; set; }
        /// <summary>
        /// This is txt_Remarks as remarks
        /// </summary>
        public string remarks { get; set; }
    }
}
