/*
 * Plain data-transfer classes with public get/set properties and no behaviour, shaped as result
 * rows for district details, invoice numbers, inpatient registration keys and inpatient listings.
 */
using belmedor.api.Belmedor.Helpers;
using System;

namespace belmedor.api.Belmedor.Models.NewModels.BillingDocs
{
    public class DistrictDetailSelect_dt
    {
        public int zone_id { get; set; }
        public int dis_id { get; set; }
        public string detail { get; set; }
        public string district_nepali { get; set; }

    }


    public class DueClearSelectInvno_dt
    {
        public string inv_no { get; set; }

    }

    public class IpdRegistrationHospidGet_dt
    {
        public int hospid { get; set; }
        public int ipdno { get; set; }

    }

    public class InpatientSelectByDateRange_dt
    {
        public DateTime ddate { get; set; }
        public int ipdno { get; set; }
        public int hospid { get; set; }
        public string pname { get; set; }
        /// <summary>
        /// DateTime is a non-nullable value type, so an unset date of birth reads as
        /// DateTime.MinValue rather than null.
        /// </summary>
        public DateTime dob { get; set; }
        public int age { get; set; }
        public string sex { get; set; }
        public string address { get; set; }
        public string telephone { get; set; }
        public int refid { get; set; }
        public string referer { get; set; }
        public string consultant { get; set; }
        public string patientage { get; set; }
    }
}
