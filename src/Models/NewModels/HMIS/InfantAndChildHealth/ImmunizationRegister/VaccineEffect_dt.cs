using System;
using belmedor.api.Belmedor.Helpers;

namespace belmedor.api.Belmedor.Models.NewModels.HMIS.InfantAndChildHealth.ImmunizationRegister
{
    /// <summary>
    /// This is VaccineEffect_dt class to add details of Vaccine Effect
    /// </summary>
    public class VaccineEffect_dt
    {
        /// <summary>
        /// This is HospID argument as Hospital ID
        /// </summary>
        public int hospid { get; set; }
        /// <summary>
        /// This is txt_CustomerName argument is used as customer name
        /// </summary>
        public string pname { get; set; }
        /// <summary>
        /// This is txt_MotherName argument as a contact name
        /// </summary>
        public string contact { get; set; }
        /// <summary>
        /// This is txt_Telephone argument as telephone pf patient
        /// </summary>
        public string telephone { get; set; }
        /// <summary>
        /// This is cmd_Sex is argument select gender
        /// </summary>
        public string sex { get; set; }
        /// <summary>
        /// numeric_Age argument as age
        /// </summary>
        public int age { get; set; }
        /// <summary>
        /// This is cbo_District argument as a district
        /// </summary>
        public string district { get; set; }
        /// <summary>
        /// This is cbo_NagarVDC argument as Nagar VDC id
        /// </summary>
        public int nagar_vdc_id { get; set; }
        /// <summary>
        /// This is txt_Address argument as a address of patient
        /// </summary>
        public string address { get; set; }
        /// <summary>
        /// This is txt_VaccineName argument as a name of vaccine
        /// </summary>
        public string vaccine_name { get; set; }
        /// <summary>
        /// This is dt_Date argument as a date to get Date 
        /// </summary>
        public DateTime? ddate { get; set; }
        /// <summary>
        /// This is txtSymptoms argument as a symptoms
        /// </summary>
        public string symptoms { get; set; }
    }
}
