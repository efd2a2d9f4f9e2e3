/*
 * Flat row of patient, visit and billing values with no logic or validation; unset strings stay
 * null, numbers 0, flags false and ddate DateTime.MinValue.
 */
using System;
using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.BillingDocs.OPDSection.OpdRegistration
{
    public class RegistrationPatientSelectByInv_dt
    {

        public string inv_no { get; set; }
        public string servname { get; set; }
        public string patientage { get; set; }
        /// <summary>
        /// ddate holds a DateTime, while bs_date and billtime are strings kept as supplied.
        /// </summary>
        public DateTime ddate { get; set; }
        public string bs_date { get; set; }
        public int hospid { get; set; }
        public string orgname { get; set; }
        public double net { get; set; }
        public string pname { get; set; }
        public string address { get; set; }
        public string sex { get; set; }
        public string speciality { get; set; }
        public int consid { get; set; }
        public string referer { get; set; }
        public int ageday { get; set; }
        public string groupname { get; set; }
        public string billtime { get; set; }
        public string telephone { get; set; }
        public string username { get; set; }
        public string referer1 { get; set; }
        /// <summary>
        /// insurance, ipd and er are independent bools; nothing here stops more than one being
        /// true.
        /// </summary>
        public bool insurance { get; set; }
        public int claim_code { get; set; }
        public string policyid { get; set; }
        public int dailynumber { get; set; }
        public string ethinics { get; set; }
        /// <summary>
        /// ethinic_code sits beside the ethinics text, and nothing checks that they agree.
        /// </summary>
        public int ethinic_code { get; set; }
        public bool ipd { get; set; }
        public bool er { get; set; }
    }
}
