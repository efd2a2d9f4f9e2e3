using System;
using belmedor.api.Belmedor.Helpers;

namespace belmedor.api.Belmedor.Models.NewModels.HMIS.InfantAndChildHealth.IMAMChildHealthCard
{
    /// <summary>
    /// This is a class of ChildAdmission
    /// </summary>
    public class ChildAdmission_dt
    {
        /// <summary>
        /// This is as Hospital ID
        /// </summary>
        public int hospid { get; set; }
        /// <summary>
        /// This is argument for ddate
        /// </summary>
        public DateTime ddate { get; set; }
        /// <summary>
        /// This is chk_swelling as checkbox for swelling
        /// </summary>
        public bool swelling_2leg { get; set; }
        /// <summary>
        /// This is muac
        /// </summary>
        public bool muac { get; set; }
        /// <summary>
        /// This is z score 
        /// </summary>
        public bool z_score { get; set; }
        /// <summary>
        /// This is height in cm
        /// </summary>
        public float height_in_cm { get; set; }
        /// <summary>
        /// THis is for weight
        /// </summary>
        public float weight_in_kg { get; set; }
        /// <summary>
        /// This is rutf
        /// </summary>
        public string rutf { get; set; }
    }
}
