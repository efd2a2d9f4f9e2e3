/*
 * Holds every property of RegistrationPatientSelectByInv_dt under the same names and types, plus
 * ssf_pc, amount, insurance_amount, copay, scheme_id and scheme_name. It has no logic, so unset
 * values keep type defaults such as null, 0, false and DateTime.MinValue.
 */
using System;
using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.BillingDocs.OPDSection.OpdRegistration
{
    public class InsuranceRegistrationSelectById_dt
    {
        public string inv_no { get; set; }
        public string servname { get; set; }
        public string patientage { get; set; }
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
        /// insurance is a bool flag, while policyid is text and claim_code an integer.
        /// </summary>
        public bool insurance { get; set; }
        public int claim_code { get; set; }
        public string policyid { get; set; }
        public int dailynumber { get; set; }
        public string ethinics { get; set; }
        public int ethinic_code { get; set; }
        public bool ipd { get; set; }
        public double ssf_pc { get; set; }
        /// <summary>
        /// amount, insurance_amount and copay are separate doubles; nothing here ties them
        /// together, so any sum relation between them is up to whoever fills them.
        /// </summary>
        public double amount { get; set; }
        public double insurance_amount { get; set; }
        public double copay { get; set; }

        public bool er { get; set; }

        public int scheme_id { get; set; }
        public string scheme_name { get; set; }
    }
}
