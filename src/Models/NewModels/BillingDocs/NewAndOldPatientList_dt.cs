/*
 * using System brings in DateTime for ddate; the class holds one patient row with ty, hospid,
 * pname, sex, float age, address, telephone and patient_type.
 */
using System;


namespace belmedor.api.Belmedor.Models.NewModels.BillingDocs
{
    public class NewAndOldPatientList_dt
    {
        public string ty { get; set; }
        /// <summary>
        /// ddate is a DateTime and bs_date is plain text, and nothing here keeps the two in step.
        /// </summary>
        public DateTime ddate { get; set; }
        public string bs_date { get; set; }
        public int hospid { get; set; }
        public string pname { get; set; }
        public string sex { get; set; }
        public float age { get; set; }
        public string address { get; set; }
        public string telephone { get; set; }
        public string patient_type { get; set; }

    }
}
