using belmedor.api.Belmedor.Helpers;

namespace belmedor.api.Belmedor.Models.NewModels.HMIS.InfantAndChildHealth.ChildHealthcard
{
    /// <summary>
    /// Feeding state of a child at a given age in months. Each field holds an integer selection
    /// code from its drop-down.
    /// </summary>
    public class ChildNutrition_dt
    {
        /// <summary>
        /// This is HospID argument as Hospital ID
        /// </summary>
        public int hospid { get; set; }
        /// <summary>
        /// This is numeric_age as month age of child 
        /// </summary>
        public int age_in_months { get; set; }
        /// <summary>
        /// This is cbo_Breastfeeding as breast feed to get state true of breast milk
        /// </summary>
        public int breastfeed { get; set; }
        /// <summary>
        /// This is cbo_1Solid as food1 to get data of food
        /// </summary>
        public int food1 { get; set; }
        /// <summary>
        /// This is cbo_2Solid as food2 to get data of food
        /// </summary>
        public int food2 { get; set; }
        /// <summary>
        /// This is cbo_3Solid as food3 to get data of food
        /// </summary>
        public int food3 { get; set; }
        /// <summary>
        /// This is cbo_4Solid as food4 to get data of food
        /// </summary>
        public int food4 { get; set; }
    }
}
