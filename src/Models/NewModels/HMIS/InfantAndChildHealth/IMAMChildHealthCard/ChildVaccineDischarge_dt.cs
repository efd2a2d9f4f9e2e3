using System;
using belmedor.api.Belmedor.Helpers;

namespace belmedor.api.Belmedor.Models.NewModels.HMIS.InfantAndChildHealth.IMAMChildHealthCard
{
    /// <summary>
    /// This is a ChildVaccineDischarge class
    /// </summary>
    public class ChildVaccineDischarge_dt
    {
        /// <summary>
        /// This is a hospital id
        /// </summary>
        public int hospid { get; set; }
        /// <summary>
        /// This is vaccine_refer
        /// </summary>
        public int vaccine_refer { get; set; }
        /// <summary>
        /// This is vaccine date
        /// </summary>
        public DateTime vaccine_date { get; set; }
        /// <summary>
        /// This is discharge result 
        /// </summary>
        public int discharge_result { get; set; }
        /// <summary>
        /// This is a discharge date
        /// </summary>
        public DateTime discharge_date { get; set; }
    }
}
